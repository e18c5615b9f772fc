/*
 * Acts as the default classmate state. On entry it resets the sleep timer and sets the Normal
 * style. On each Reason call, a set patrol flag requests Fast. Otherwise time builds up, and after
 * SleepLimit[0] seconds a random roll is made every frame that may request Sleep.
 */
using UnityEngine;

namespace CharacterFSM
{
    /// <summary>
    /// 正常状态
    /// </summary>
    public class NormalState : FSMState
    {
        private ClassmateNode classmate;
        //角色进入正常状态后打瞌睡时间下限定时器
        private float sleepLimitMin;
        //角色进入正常状态后打瞌睡时间累加计时器
        private float sleepTimer;

        public NormalState(GameObject linkGo) : base(linkGo, StateID.Classmate_Normal)
        {
            classmate = linkGo.GetComponent<ClassmateNode>();
            // SleepLimit[0] is copied once at construction, so later changes to the config do not
            // reach this instance.
            sleepLimitMin = Singleton<GameDataManager>.Instance._GameConfig.SleepLimit[0];
        }
        public override void DoBeforeEntering()
        {
            base.DoBeforeEntering();
            if (null == classmate)
            {
                return;
            }
            // The minimum wait restarts on every entry, for example after waking up or after a
            // patrol ends.
            sleepTimer = 0;
            classmate.SwitchStudentStyle(StudentStyle.Normal);
        }

        public override void Act(GameObject player)
        {
        }

        //班长巡逻时切换到Fast状态
        //否则超过打瞌睡时间下限后，按概率进入打瞌睡状态
        public override void Reason(GameObject player)
        {
            if (Singleton<GameDataManager>.Instance.m_IsClassCommitteePatroling)
            {
                classmate._FSM.SetTransition(Transition.Classmate_Normal2Fast);
                return;
            }
            AutoSleepSimulate();
        }

        private void AutoSleepSimulate()
        {
            sleepTimer += Time.deltaTime;
            if (sleepTimer < sleepLimitMin)
            {
                return;
            }
            // The argument scales with frame time; at 60 fps it is 0.05 × 1/60 ≈ 0.00083 each
            // frame.
            if (ProbabilityTool.Simulation(0.05f*Time.deltaTime))
            {
                classmate._FSM.SetTransition(Transition.Classmate_Rand_Normal2Sleep);
            }
        }
    }
}
