//班级同学状态
public enum StateID
{    
    /// <summary>
    /// Zero means no state; the classmate states take values 1 to 3.
    /// </summary>
    NullStateID = 0,
    Classmate_Normal = 1,
    Classmate_Fast = 2,
    Classmate_Sleep = 3,
}
