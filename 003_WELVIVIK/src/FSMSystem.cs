using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// States are keyed by int ID, and the first state added becomes current. A transition is resolved
/// by the current state into a target state ID.
/// </summary>
public class FSMSystem
{
    private List<FSMState> states;

    // The only way one can change the state of the FSM is by performing a transition
    // Don't change the CurrentState directly
    private int currentStateID;

    public int CurrentStateID { get { return currentStateID; } }
    private FSMState currentState;
    public FSMState CurrentState { get { return currentState; } }

    public FSMSystem()
    {
        states = new List<FSMState>();
    }

    /// <summary>
    /// This method places new states inside the FSM,
    /// or prints an ERROR message if the state was already inside the List.
    /// First state added is also the initial state.
    /// </summary>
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
            states.Add(s);
            currentState = s;
            currentStateID = s.ID;
            return;
        }

        // Add the state to the List if it's not inside it
        foreach (FSMState state in states)
        {
            // IDs must be unique. A duplicate is logged and dropped, and the existing state stays.
            if (state.ID == s.ID)
            {
                Debug.LogError("FSM ERROR: Impossible to add state " + s.ID.ToString() +
                               " because state has already been added");
                return;
            }
        }

        states.Add(s);
    }

    /// <summary>
    /// This method delete a state from the FSM List if it exists, 
    ///   or prints an ERROR message if it was not on the List.
    /// </summary>
    public void DeleteState(int id)
    {
        // Check for NullState before deleting
        if (id == FSMState.s_NullStateID)
        {
            Debug.LogError("FSM ERROR: NullStateID is not allowed for a real state");
            return;
        }

        // Search the List and delete the state if it's inside it
        foreach (FSMState state in states)
        {
            // Removing inside foreach only works because the method returns immediately. Deleting
            // the current state leaves currentState unchanged.
            if (state.ID == id)
            {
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
    /// an ERROR message is printed.
    /// </summary>
    public void PerformTransition(int transition)
    {
        // Check for NullTransition before changing the current state
        if (transition == FSMState.s_NullTransition)
        {
            Debug.LogError("FSM ERROR: NullTransition is not allowed for a real transition");
            return;
        }

        // Check if the currentState has the transition passed as argument
        int id = currentState.GetOutputState(transition);
        // currentState is null until a state is added, so a transition on an empty machine throws
        // at GetOutputState.
        if (id == FSMState.s_NullStateID)
        {
            Debug.LogError("FSM ERROR: State " + currentStateID.ToString() + " does not have a target state "
                           + " for transition " + transition.ToString());
            return;
        }

        // Update the currentStateID and currentState		
        currentStateID = id;
        // A linear search is enough because AddState refuses duplicate IDs, so at most one state
        // matches.
        for (int i = 0; i < states.Count; ++i)
        {
            if (states[i].ID == currentStateID)
            {
                // Do the post processing of the state before setting the new one
                currentState.DoBeforeLeaving();

                // The swap sits between the two hooks so that the leaving hook runs on the old
                // state. A transition into the same state still runs both hooks.
                currentState = states[i];

                // Reset the state to its desired condition before it can reason or act
                currentState.DoBeforeEntering();

                break;
            }
        }
    } // PerformTransition()
}
