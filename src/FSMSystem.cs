using System.Collections.Generic;
using UnityEngine;

public class FSMSystem
{
    //状态列表
    private List<FSMState> states;

    // 当前状态ID
    private StateID currentStateID;
    public StateID CurrentStateID { get { return currentStateID; } }

    // 当前状态
    private FSMState currentState;
    public FSMState CurrentState { get { return currentState; } }

    public FSMSystem(StateID  defaultID, FSMState defaultState)
    {
        states = new List<FSMState>();

        currentStateID = defaultID;
        currentState = defaultState;

        // The default state is entered here but not stored in the list; the first AddState
        // replaces it as current without calling DoBeforeEntering on the added state.
        currentState.DoBeforeEntering();
    }

    /// <summary>
    /// This method places new states inside the FSM,
    /// or prints an ERROR message if the state was already inside the List.
    /// First state added is also the initial state.
    /// </summary>
    /// <param name="s">FSMState type</param>
    public void AddState(FSMState s)
    {
        // Check for Null reference before adding
        if (s == null)
        {
            Debug.LogError("FSM ERROR: Null reference is not allowed");
            return;
        }

        // First State inserted is also the Initial state,
        //   the state the machine is in when the simulation begins
        if (states.Count == 0)
        {
            // The first state added becomes current without any entering or leaving hooks running.
            states.Add(s);
            currentState = s;
            currentStateID = s.ID;
            return;
        }

        // Add the state to the List if it's not inside it
        foreach (FSMState state in states)
        {
            // IDs must be unique; a duplicate is logged and ignored, and the existing state is
            // kept.
            if (state.ID == s.ID)
            {
                Debug.Log("FSM:state " + s.ID.ToString() + " has already been added");
                return;
            }
        }

        states.Add(s);
    }

    /// <summary>
    /// This method delete a state from the FSM list if it exists, 
    ///   or prints an ERROR message if the state was not on the list.
    /// </summary>
    /// <param name="id">FSMStateID type</param>
    public void DeleteState(StateID id)
    {
        // Check for NullState before deleting
        if (id == StateID.NullStateID)
        {
            Debug.LogError("FSM ERROR: NullStateID is not allowed for a real state");
            return;
        }

        // Search the List and delete the state if it's inside it
        foreach (FSMState state in states)
        {
            if (state.ID == id)
            {
                // Returning right after Remove keeps the foreach from continuing over a modified
                // list.
                states.Remove(state);
                return;
            }
        }
        Debug.LogError("FSM ERROR: Impossible to delete state " + id.ToString() +
                       ". It was not on the list of states");
    }

    /// <summary>
    /// This method tries to change the state the FSM is in based on
    /// the current state and the transition passed. If current state
    ///  doesn't have a target state for the transition passed, 
    /// false is returned.
    /// </summary>
    /// <param name="trans">Transition type</param>
    public bool PerformTransition(Transition trans)
    {
        // Check for NullTransition before changing the current state
        if (trans == Transition.NullTransition)
        {
            Debug.LogError("FSM ERROR: NullTransition is not allowed for a real transition");
            return false;
        }

        // Check if the currentState has the transition passed as argument
        StateID id = currentState.GetOutputState(trans);
        if (id == StateID.NullStateID)
        {
            return false;
        }

        // Update the currentStateID and currentState		
        foreach (FSMState state in states)
        {
            if (state.ID == id)
            {
                // Do the post processing of the state before setting the new one
                currentState.DoBeforeLeaving();

                currentStateID = id;
                currentState = state;

                // Reset the state to its desired condition before it can reason or act
                currentState.DoBeforeEntering();
                return true;
            }
        }
        return false;
    }


} 
