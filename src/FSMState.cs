/*
 * Base for one state of a finite state machine: each state owns a table from transitions to target
 * state ids, filled with AddTransition and queried with GetOutputState, plus the object it is
 * attached to. Subclasses implement Reason and Act, and the default enter and leave hooks log
 * using the linked object's name.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 状态基类：保存本状态的转移表(Transition -> StateID)，由FSMSystem切换
/// Reason decides transitions and Act does the state's work; both take the object being driven.
/// </summary>
public abstract class FSMState
{
    protected Dictionary<Transition, StateID> map = new Dictionary<Transition, StateID>();
    protected StateID stateID;
    public StateID ID { get { return stateID; } }

    /// <summary>
    /// 状态所属的对象
    /// </summary>
    protected GameObject linkGo;

    /// <summary>
    /// linkGo must be non-null whenever the default enter or leave hooks run, since they read its
    /// name.
    /// </summary>
    public FSMState(GameObject linkGo, StateID id)
    {
        this.linkGo = linkGo;
        stateID = id;
    }

    /// <summary>
    /// 添加转移：NullTransition、NullStateID与重复的转移会被记录并忽略
    /// </summary>
    public void AddTransition(Transition trans, StateID id)
    {
        if (trans == Transition.NullTransition)
        {
            Debug.LogError("FSMState ERROR: NullTransition is not allowed for a real transition");
            return;
        }

        if (id == StateID.NullStateID)
        {
            Debug.LogError("FSMState ERROR: NullStateID is not allowed for a real ID");
            return;
        }

        // Duplicates are refused rather than overwritten, so the first target added for a
        // transition stays.
        if (map.ContainsKey(trans))
        {
            Debug.LogError("FSMState ERROR: State " + stateID.ToString() + " already has transition " + trans.ToString() +
                           ". Impossible to assign to another state");
            return;
        }

        map.Add(trans, id);
    }

    /// <summary>
    /// 转移后的状态，没有该转移时返回NullStateID
    /// </summary>
    public StateID GetOutputState(Transition trans)
    {
        StateID id;
        if (map.TryGetValue(trans, out id))
        {
            return id;
        }
        // NullStateID doubles as "no such transition"; it cannot be mistaken for a stored target,
        // because AddTransition refuses NullStateID as one.
        return StateID.NullStateID;
    }

    /// <summary>
    /// 进入本状态前调用
    /// </summary>
    public virtual void DoBeforeEntering()
    {
        DebugTools.LogNormal(string.Format("{0} enter {1}", linkGo.name, stateID));
    }

    /// <summary>
    /// 离开本状态前调用
    /// </summary>
    public virtual void DoBeforeLeaving()
    {
        DebugTools.LogNormal(string.Format("{0} leave {1}", linkGo.name, stateID));
    }

    /// <summary>
    /// 判断是否需要转移到其他状态
    /// </summary>
    public abstract void Reason(GameObject player);

    /// <summary>
    /// 本状态的行为
    /// </summary>
    public abstract void Act(GameObject player);
}
