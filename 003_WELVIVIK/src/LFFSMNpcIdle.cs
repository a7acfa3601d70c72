/*
 * Idle state of the NPC state machine. Think switches to CHASE for the top aggro actor, or for the
 * first living actor from OurTeamList within sight, which also gets zero aggro. Otherwise the NPC
 * wanders: after a random wait of 2 to 5 seconds it picks a point near its spawn position. Process
 * sends one forced move, and Think stops it once the remaining path is within 0.1 units.
 */
using UnityEngine;
using System.Collections.Generic;

public class LFFSMNpcIdle : LFFSMGenericState<LFNpc>
{
    const float randMoveWaitTimeMin = 2f;
    const float randMoveWaitTimeMax = 5f;

    bool moveRand = false;
    bool checkMove = false;
    Vector3 startPos;
    Vector3 movePos;
    public LFFSMNpcIdle(LFNpc owner):base(owner)
    {
        m_nStateID = (int)LFNpc.ENPCFSMSTATE.IDLE;
        // The wander centre is fixed to where the NPC stood when the state was built.
        startPos = mOwner.transform.position;

        // processTime is not reset on entering, so the wait carries over when the state is
        // re-entered.
        processTime = UnityEngine.Random.Range(randMoveWaitTimeMin, randMoveWaitTimeMax);
    }

    public override void DoBeforeEntering()
    {
        base.DoBeforeEntering();
        moveRand = false;
        checkMove = false;
    }

    public override void DoBeforeLeaving()
    {
        base.DoBeforeLeaving();
    }

    public override void Think()
    {
        LFActor aggroTarget = mOwner.aggroManager.GetMostAggroActor();

        if(aggroTarget != null)
        {
            mOwner.currentFireTarget = aggroTarget;
            SetTransition((int)LFNpc.ENPCFSMSTATE.CHASE);
            return;
        }
        else
        {
            //우리팀목록에서 범위에 들어온 사람이 있음 트리거
            List<LFActor> teams = LFGameManager.Instance.Rule.OurTeamList;
            for (int i = 0; i < teams.Count; i++)
            {
                if (teams[i].statusEffectManager.CurrentDie())
                    continue;

                Vector3 offsetSqr = mOwner.transform.position - teams[i].transform.position;
                offsetSqr.y = 0f;

                if(offsetSqr.sqrMagnitude < mOwner.sightSqr)
                {
                    mOwner.currentFireTarget = teams[i] as LFActor;
                    mOwner.aggroManager.AddAggro(teams[i], 0);
                    SetTransition((int)LFNpc.ENPCFSMSTATE.CHASE);
                    return;
                }
            }
        }

        if(checkMove)
        {
            if(mOwner.navMeshAgent.remainingDistance <= 0.1f)
            {
                mOwner.Controller.StopForceMove();

                checkMove = false;
            }
        }
        else
        {
            // The wait only counts down while no wander move is in progress.
            processTime -= Time.smoothDeltaTime;
            if(processTime <= 0f)
            {
                movePos = GetRandMovePos();
                processTime = UnityEngine.Random.Range(randMoveWaitTimeMin, randMoveWaitTimeMax);
                moveRand = true;
            }
        }
    }

    public override void Process()
    {
        if(moveRand)
        {
            mOwner.Controller.ForceMove(movePos, true);
            moveRand = false;
            checkMove = true;
        }
    }

    /// <summary>
    /// Picks a point in a square, not a circle, around startPos with half the trigger's action
    /// radius; with actionRadius 10 and startPos (3, 1, 4), x falls in -2 to 8 and z in -1 to 9,
    /// with y set to 0.
    /// </summary>
    public Vector3 GetRandMovePos()
    {
        Vector3 pos = startPos;

        float radius = mOwner.spawnTrigger.actionRadius * 0.5f;

        float xrand = UnityEngine.Random.Range(-radius, radius);
        float zrand = UnityEngine.Random.Range(-radius, radius);

        pos.x += xrand;
        pos.y = 0;
        pos.z += zrand;
        return pos;
    }


}
