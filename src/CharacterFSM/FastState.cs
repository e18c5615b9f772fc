/*
 * Holds a classmate in the fast style while the class committee patrol flag is set. On entry it
 * switches the ClassmateNode to the Fast style. Each Reason call requests the return to Normal
 * once the flag is cleared. Act does nothing.
 */
using DataCenter;
using UnityEngine;

namespace CharacterFSM
{
    //班长巡逻时从正常状态进入的状态
    public class FastState : FSMState
    {
        private ClassmateNode classmate;
        public FastState(GameObject linkGo) : base(linkGo, StateID.Classmate_Fast)
        {
            classmate = linkGo.GetComponent<ClassmateNode>();
        }

        public override void DoBeforeEntering()
        {
            base.DoBeforeEntering();
            // If the GameObject has no ClassmateNode, entering leaves the style unchanged.
            if (null == classmate)
            {
                return;
            }
            classmate.SwitchStudentStyle(StudentStyle.Fast);
        }

        public override void DoBeforeLeaving()
        {
            base.DoBeforeLeaving();
        }

        public override void Act(GameObject player)
        {
        }

        //班长巡逻结束时切回正常状态
        public override void Reason(GameObject player)
        {
            // The controller maps Classmate_FastTimeOut to Classmate_Normal.
            if (!Singleton<GameDataManager>.Instance.m_IsClassCommitteePatroling)
            {
                classmate._FSM.SetTransition(Transition.Classmate_FastTimeOut);
                return;
            }
        }
    }
}
