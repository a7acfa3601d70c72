/*
 * Chase state of the NPC state machine. Think goes to IDLE when the target is gone or dead and to
 * ATTACK when the target is inside the attack band. Every 0.5 seconds it flags a re-path, and
 * Process then issues one forced move. Leaving the state stops forced movement.
 */
using UnityEngine;

public class LFFSMNpcChase : LFFSMGenericState<LFNpc>
{

    bool moveTarget;
    float maxAttackDistanceSqr;
    float minAttackDistanceSqr;

    public LFFSMNpcChase(LFNpc owner) : base(owner)
    {
        m_nStateID = (int)LFNpc.ENPCFSMSTATE.CHASE;
        // Squared ranges are taken once at construction, so later attack distance changes are not
        // seen here.
        maxAttackDistanceSqr = mOwner.GetAttackDistance() * mOwner.GetAttackDistance();
        minAttackDistanceSqr = mOwner.GetMinAttackDistance() * mOwner.GetMinAttackDistance();
    }

    public override void DoBeforeEntering()
    {
        base.DoBeforeEntering();
        updateTime = 0f;
        moveTarget = false;
    }

    public override void DoBeforeLeaving()
    {
        base.DoBeforeLeaving();

        mOwner.Controller.StopForceMove();
    }

    public override void Think()
    {
        //타겟이 사라졌다면 idle 상태로 간다.
        if (mOwner.currentFireTarget == null || mOwner.currentFireTarget.statusEffectManager.CurrentDie())
        {
            SetTransition((int)LFNpc.ENPCFSMSTATE.IDLE);
        }
        else
        {
            Vector3 otheroffset = mOwner.currentFireTarget.transform.position - mOwner.transform.position;
            otheroffset.y = 0f;
            float dist = otheroffset.sqrMagnitude;

            //범위에 타겟이 들어왔다면 attack스테이트로 전환
            if (dist < maxAttackDistanceSqr && dist > minAttackDistanceSqr)
            {
                SetTransition((int)LFNpc.ENPCFSMSTATE.ATTACK);
            }
        }

        updateTime += Time.smoothDeltaTime;
        if (updateTime >= 0.5f)
        {
            moveTarget = true;
            updateTime = 0f;
        }
    }

    public override void Process()
    {
        if (moveTarget)
        {
            // An NPC with no movement stat stays put, and moveTarget remains set.
            if (mOwner.npcData.stat_mov <= 0f)
            {
                return;
            }
            if (mOwner.currentFireTarget != null)
            {
                Vector3 movepos = mOwner.currentFireTarget.transform.position;
                Vector3 npcpos = mOwner.transform.position;
                Vector3 targetoffset = movepos - npcpos;
                targetoffset.y = 0f;
                // A target inside the minimum range makes the NPC back off to that range on the
                // opposite side; with a minimum of 2, NPC at the origin and target at (1, 0, 0),
                // it moves to (-2, 0, 0).
                if (targetoffset.sqrMagnitude < minAttackDistanceSqr)
                {
                    targetoffset.Normalize();
                    movepos = npcpos - targetoffset * mOwner.GetMinAttackDistance();
                }
                mOwner.Controller.ForceMove(movepos, true);

                moveTarget = false;
            }
        }
    }
}
