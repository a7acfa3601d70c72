/// <summary>
/// Targets only the local player. Status resets to None, then becomes ATTACK on that player when
/// they are alive, visible, attackable, within attack distance and standing. It returns true in
/// every case.
/// </summary>
public class LFAIThinkNPCTest_AttackTarget : LFAIThinkBase {
	public LFAIThinkNPCTest_AttackTarget()
	{
	}

	public override bool UpdateLogic(float delta) {
		mAIData.status = AIPlayerStatus.None;
		
		LFPlayer myplayer = LFGameManager.Instance.ActorManager.GetMyPlayer();
		if (myplayer == null || myplayer.statusEffectManager.CurrentDie() || myplayer.statusEffectManager.IsInvisible()) {
			return true;
		}
		
		if (LFGameManager.Instance.Rule.IsAttackableTarget(mOwner, myplayer) == false) {
			return true;
		}
		
		if (getOtherPlayerDist(myplayer) > mOwner.GetAttackDistance()) {
			return true;
		}
		
		if (myplayer.statusEffectManager.IsDown() || myplayer.statusEffectManager.IsAir()) {
			return true;
		}
		
		mAIData.status = AIPlayerStatus.ATTACK;
		mAIData.targetPlayer = myplayer;
		
		return true;
	}
}
