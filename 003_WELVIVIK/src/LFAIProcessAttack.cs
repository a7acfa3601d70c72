/*
 * Registers two attack processes on an LFAIController, path-following first and then direct. Each
 * returns false when it does not apply (status not ATTACK, attack input blocked, no target) and
 * true when it handled the tick. A dead, invisible or unattackable target sets immediateThink so
 * the AI picks again. Each instance keeps its own 1-second attack cooldown.
 */
using UnityEngine;

public class LFAIProcessAttackFactory
{
    //T : 팩토리 객체
    public static void RegistProcess(LFPlayer player)
    {
        // Players without an LFAIController get no processes.
        LFAIController controller = player.Controller as LFAIController;
        if (controller == null)
            return;

        controller.RegistAIProcess(new LFAIProcessAttack_PathMove());
        controller.RegistAIProcess(new LFAIProcessAttack_NormalAttack());
    }
}

public class LFAIProcessAttack_PathMove : LFAIProcessBase
{
    float lastAttackTime;
    const float ATTACKDELAY = 1f;

    public LFAIProcessAttack_PathMove()
        : base()
    {
    }

    public override bool UpdateLogic(float delta)
    {
        if (mAIData.status != AIPlayerStatus.ATTACK)
            return false;

        if (mOwner.statusEffectManager.totalEffectData.noAttackInput)
            return false;

        if (mAIData.targetPlayer == null)
            return false;

        // This process only runs while the AI chose path-finding for the attack.
        if (!mAIData.isAttackPathFinding)
            return false;

        if (mAIData.targetPlayer.statusEffectManager.CurrentDie() || mAIData.targetPlayer.statusEffectManager.IsInvisible()
            || !LFGameManager.Instance.Rule.IsAttackableTarget(mOwner, mAIData.targetPlayer))
        {
            mAIData.immediateThink = true;
            return true;
        }

        // Cooldown example: last attack at 10.0 and now 10.6 gives 0.6, below 1, so it keeps
        // moving instead.
        if (mOwner.statusEffectManager.AbleAttack() && (Time.time - lastAttackTime) >= ATTACKDELAY)
        {
            if (this.getOtherPlayerDist(mAIData.targetPlayer) <= mOwner.GetAttackDistance())
            {
                if (AttackToPlayer(mAIData.targetPlayer))
                {
                    lastAttackTime = Time.time;
                    return true;
                }
            }
        }


        if (mOwner.statusEffectManager.AbleMove())
        {
            // MoveToPosition returning true triggers a fresh decision.
            if(MoveToPosition(mAIData.targetPosition))
                mAIData.immediateThink = true;

            return true;
        }

        return true;
    }
}

public class LFAIProcessAttack_NormalAttack : LFAIProcessBase
{
    float lastAttackTime;
    const float ATTACKDELAY =1f;

    public LFAIProcessAttack_NormalAttack()
        :base()
    {
    }

    public override bool UpdateLogic(float delta)
    {
        if (mAIData.status != AIPlayerStatus.ATTACK)
            return false;

        if (mOwner.statusEffectManager.totalEffectData.noAttackInput)
            return false;

        if (mAIData.targetPlayer == null)
            return false;

        if (mAIData.targetPlayer.statusEffectManager.CurrentDie() || mAIData.targetPlayer.statusEffectManager.IsInvisible()
            || !LFGameManager.Instance.Rule.IsAttackableTarget(mOwner, mAIData.targetPlayer))
        {
            mAIData.immediateThink = true;
            return true;
        }

        // Out of range it chases the target directly instead of following targetPosition.
        if (this.getOtherPlayerDist(mAIData.targetPlayer) <= mOwner.GetAttackDistance())
        {
            if (mOwner.statusEffectManager.AbleAttack() && (Time.time - lastAttackTime) >= ATTACKDELAY)
            {
                if (AttackToPlayer(mAIData.targetPlayer))
                {
                    lastAttackTime = Time.time;
                }
                // Returns true in range even when the attack call fails, so the cooldown stays
                // unchanged and the next tick retries.
                return true;
            }
        }
        else
        {
            if (mOwner.statusEffectManager.AbleMove())
            {
                MoveToPlayer(mAIData.targetPlayer);
                return true;
            }
        }

        return true;
    }
}
