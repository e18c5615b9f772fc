/*
 * Runs a finite state machine for one classmate GameObject with three states: normal, fast and
 * sleep. Init must run first; until then Update does nothing and SetTransition returns false. Each
 * Update asks the current state to Reason, which may request a transition, and then to Act. The
 * states request transitions through classmate._FSM.SetTransition.
 */
using UnityEngine;

namespace CharacterFSM
{
    public class ClassmateStateController
    {
        private FSMSystem characterFsm;
        private GameObject character;

        /// <summary>
        /// Stays false until Init has built the machine.
        /// </summary>
        public bool inited { get; private set; }

        public ClassmateStateController(GameObject _character)
        {
            character = _character;
            inited = false;
        }


        /// <summary>
        /// 获取当前状态ID
        /// </summary>
        /// <returns></returns>
        public StateID GetCurrentStateID()
        {
            // Before Init, characterFsm is still null, so reading it here throws.
            return characterFsm.CurrentStateID;
        }

        public void Init()
        {
            ConstructFSM();
            inited = true;
        }

        public void Update()
        {
            if (!inited)
            {
                return;
            }
            // CurrentState is read again for Act, so if Reason caused a transition, Act runs on
            // the new state in the same frame.
            characterFsm.CurrentState.Reason(character);
            characterFsm.CurrentState.Act(character);
        }

        /// <summary>
        /// 状态转移
        /// </summary>
        /// <param name="t"></param>
        public bool SetTransition(Transition t)
        {
            if (!inited)
            {
                return false;
            }
            // Returns false when the machine is not ready; otherwise returns PerformTransition's
            // result.
            return characterFsm != null && characterFsm.PerformTransition(t);
        }


        /// <summary>
        /// 构造状态转移机
        /// </summary>
        private void ConstructFSM()
        {
            //正常状态
            NormalState normalState = new NormalState(this.character);
            // Normal can move to Fast or Sleep, while Fast and Sleep can each move only back to
            // Normal.
            normalState.AddTransition(Transition.Classmate_Normal2Fast, StateID.Classmate_Fast);
            normalState.AddTransition(Transition.Classmate_Rand_Normal2Sleep, StateID.Classmate_Sleep);
            //Fast状态
            FastState fastState = new FastState(this.character);
            fastState.AddTransition(Transition.Classmate_FastTimeOut, StateID.Classmate_Normal);

            //睡觉状态
            SleepState sleepState = new SleepState(this.character);
            sleepState.AddTransition(Transition.Classmate_SleepInterupt, StateID.Classmate_Normal);

            // Normal is given as the starting state and is then added along with the other two
            // states.
            characterFsm = new FSMSystem(StateID.Classmate_Normal, normalState);//初始化为常态
            characterFsm.AddState(normalState);
            characterFsm.AddState(fastState);
            characterFsm.AddState(sleepState);
        }
    }
}
