/*
 * The factory registers no process. The attack process only attacks in range with a 1-second
 * cooldown and never moves toward the target.
 */
using UnityEngine;

public class LFAIProcessNPCTestFactory
{
    //T : 팩토리 객체
    public static void RegistProcess(LFPlayer player)
    {
        LFAIController controller = player.Controller as LFAIController;
        if (controller == null)
            return;
    }

}

public class LFAIProcessNPCTest_NormalAttack : LFAIProcessBase
{
    float lastAttackTime;
    const float ATTACKDELAY = 1f;

    public LFAIProcessNPCTest_NormalAttack()
        : base()
    {
    }

    public override bool UpdateLogic(float delta)
    {
        if (mAIData.status != AIPlayerStatus.ATTACK)
            return false;

        if (mAIData.targetPlayer == null)
            return false;

        // A dead, invisible or unattackable target forces a new decision.
        if (mAIData.targetPlayer.statusEffectManager.CurrentDie() || mAIData.targetPlayer.statusEffectManager.IsInvisible()
            || !LFGameManager.Instance.Rule.IsAttackableTarget(mOwner, mAIData.targetPlayer))
        {
            mAIData.immediateThink = true;
            return true;
        }

        if (this.getOtherPlayerDist(mAIData.targetPlayer) <= mOwner.GetAttackDistance())
        {
            if (mOwner.statusEffectManager.AbleAttack() && (Time.time - lastAttackTime) >= ATTACKDELAY)
            {
                if (AttackToPlayer(mAIData.targetPlayer))
                {
                    lastAttackTime = Time.time;
                }
                return true;
            }
        }

        // Out of range it still reports the tick as handled without moving.
        return true;
    }
}
