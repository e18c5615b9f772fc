//班级同学状态切换事件
public enum Transition
{
    /// <summary>
    /// Zero means no transition; classmate state changes take values 1 to 4.
    /// </summary>
    NullTransition = 0,
    Classmate_Normal2Fast = 1,
    Classmate_Rand_Normal2Sleep = 2,
    Classmate_FastTimeOut = 3,
    Classmate_SleepInterupt = 4,
}
