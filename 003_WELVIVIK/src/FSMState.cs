using System.Collections.Generic;

/// <summary>
/// One state of an FSMSystem: keyed by int ID, it maps each transition it accepts to the ID of the
/// state that transition leads to.
/// </summary>
public abstract class FSMState
{
    public const int s_NullStateID = (int)LFFSMNpcStateID.Null;
    public const int s_NullTransition = (int)LFFSMNpcTransition.Null;

    protected Dictionary<int, int> map = new Dictionary<int, int>();
    protected int m_nStateID = s_NullStateID;

    public int ID { get { return m_nStateID; } }

    public void AddTransition(int trans, int id)
    {
        if (trans == s_NullTransition)
        {
            UnityEngine.Debug.LogError("FSMState ERROR: NullTransition is not allowed for a real transition");
            return;
        }

        if (id == s_NullStateID)
        {
            UnityEngine.Debug.LogError("FSMState ERROR: NullStateID is not allowed for a real ID");
            return;
        }

        if (map.ContainsKey(trans))
        {
            UnityEngine.Debug.LogError("FSMState ERROR: State " + m_nStateID.ToString() + " already has transition " + trans.ToString());
            return;
        }

        map.Add(trans, id);
    }

    /// <summary>
    /// The state the FSM goes to when this state receives the transition, or s_NullStateID.
    /// </summary>
    public int GetOutputState(int trans)
    {
        int id;
        if (map.TryGetValue(trans, out id))
            return id;

        return s_NullStateID;
    }

    public virtual void DoBeforeEntering() { }

    public virtual void DoBeforeLeaving() { }

    public abstract void Think();

    public abstract void Process();
}
/// <summary>
/// NPC state ids as ints for FSMSystem. A transition into a state uses that state's id, so the
/// same constant names both; the values are those of LFFSMNpcStateID and LFFSMNpcTransition.
/// </summary>
public static class FSMSTATE
{
    public const int FSMSTATE_IDLE = (int)LFFSMNpcStateID.Idle;
    public const int FSMSTATE_CHASE = (int)LFFSMNpcStateID.Chase;
    public const int FSMSTATE_ATTACK = (int)LFFSMNpcStateID.Attack;
}
