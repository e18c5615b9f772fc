/*
 * Dozing state. On entry it resets its timer and sets the Sleep style. Each Reason call adds the
 * frame time and calls WakeUpStudent once the time passes SleepLimit[1] seconds or the patrol flag
 * is set. This state never calls SetTransition itself, and Act is empty.
 */
using DataCenter;
using UnityEngine;

namespace CharacterFSM
{
    /// <summary>
    /// 以一定概率进入打瞌睡状态
    /// </summary>
    public class SleepState : FSMState
    {
        private ClassmateNode classmate;
        //角色在打瞌睡状态停留的时间累计计数器
        private float sleepTimer;
        //角色在打瞌睡状态停留的时间上限定时器
        private float sleepLimitMax;
        
        //打瞌睡状态
        public SleepState(GameObject linkGo) : base(linkGo, StateID.Classmate_Sleep)
        {
            classmate = linkGo.GetComponent<ClassmateNode>();
            sleepTimer = 0;
            // SleepLimit[1] is read once here as the upper bound, while NormalState uses
            // SleepLimit[0] as its lower bound.
            sleepLimitMax = Singleton<GameDataManager>.Instance._GameConfig.SleepLimit[1];
        }
        public override void DoBeforeEntering()
        {
            base.DoBeforeEntering();
            if (null == classmate)
            {
                return;
            }
            sleepTimer = 0;
            classmate.SwitchStudentStyle(StudentStyle.Sleep);
        }
        public override void DoBeforeLeaving()
        {
            base.DoBeforeLeaving();

        }
        public override void Act(GameObject player)
        {
        }

        //角色在打瞌睡状态时计时
        //大于指定时间，角色自动回到正常状态
        //OR
        //班长的巡察
        public override void Reason(GameObject player)
        {
            sleepTimer += Time.deltaTime;
            // The comparison is strict, and WakeUpStudent is called on every Reason call for as
            // long as either condition holds.
            if (sleepTimer > sleepLimitMax || Singleton<GameDataManager>.Instance.m_IsClassCommitteePatroling)
            {
                classmate.WakeUpStudent();
            }
        }
    }
}
