/*
 * Registers this boss's AI think and attack process on its controller, and runs the attack step.
 * The process factory adds the process only when the boss attack test flag is off, and the think
 * factory picks the test think or the normal think by that flag. In ATTACK status, the process
 * turns the boss toward the target, stores it as the fire target and fires the pattern number that
 * the think step left in customLogic.
 */
using UnityEngine;
using System.Runtime.Remoting;

public class LFBossAIProcessDV2Factory
{
	public static void RegistProcess(LFBossPlayer bossPlayer)
    {
        LFBossController bc = bossPlayer.Controller as LFBossController;

        if (bc == null)
            return;

		if(!LFGLOBETestFlag.GetFlag(LFGLOGETESTDEFINE.BOSSATTACKTEST))
		{
			bc.RegistAIProcess(new LFBossAIProcessDV2());
		}
    }
}


public class LFBossAIProcessDV2 : LFBossAIProcessBase
{
	public LFBossAIProcessDV2()
    {
	}

    public override bool UpdateLogic(float delta)
    {
		if(mAIData.status != AIPlayerStatus.ATTACK)
		{
			return false;
		}
		

		// If the target is missing, dead, invisible or no longer attackable, the process asks for
		// an immediate rethink and reopens pattern checking. It then returns true without
		// attacking.
		if ((null == mAIData.targetPlayer)
			|| mAIData.targetPlayer.statusEffectManager.CurrentDie()
			|| mAIData.targetPlayer.statusEffectManager.IsInvisible()
			|| (LFGameManager.Instance.Rule.IsAttackableTarget(mOwner, mAIData.targetPlayer) == false)
			)
		{
			mAIData.immediateThink = true;
			bossPlayer.aiPatternCheck = true;
			return true;
		}

		float degree = Util.GetDegreeFromVectors(bossPlayer.transform.position, mAIData.targetPlayer.transform.position);
		bossPlayer.CurrentRotation = degree;

		bossPlayer.currentFireTarget = mAIData.targetPlayer;

		bossPlayer.OnAttackByTarget(bossPlayer.customLogic.bossPatternNumber, mAIData.targetPlayer);
		return true;
	}

}

public class LFBossAIThinkDV2Factory
{
	public static void RegistThink(LFBossPlayer bossPlayer)
	{
		LFBossController bc = bossPlayer.Controller as LFBossController;

		if(null == bc)
			return;

		if(LFGLOBETestFlag.GetFlag(LFGLOGETESTDEFINE.BOSSATTACKTEST))
		{
			bc.RegistAIThink(new LFBossAIThinkDV2_Test());
		}
		else
		{
			bc.RegistAIThink(new LFBossAIThinkDV2());
		}
	}
}
