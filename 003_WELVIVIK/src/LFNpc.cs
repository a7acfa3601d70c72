using UnityEngine;

public class LFNpc : LFActor
{
    public enum ENPCFSMSTATE
    {
        IDLE = FSMSTATE.FSMSTATE_IDLE,
        CHASE = FSMSTATE.FSMSTATE_CHASE,
        ATTACK = FSMSTATE.FSMSTATE_ATTACK,
    }
}
