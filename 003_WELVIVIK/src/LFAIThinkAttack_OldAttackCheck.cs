/// <summary>
/// Keeps attacking last tick's target when the previous status was ATTACK and that target still
/// exists and is alive, standing, attackable and within viewRadius.
/// </summary>
public class LFAIThinkAttack_OldAttackCheck : LFAIThinkBase {
	public LFAIThinkAttack_OldAttackCheck()
	{
	}

	public override bool UpdateLogic(float delta) {
		if (mAIData.status > AIPlayerStatus.ATTACK) {
			return false;
		}
		
		if (mOwner.statusEffectManager.totalEffectData.noAttackInput) {
			return false;
		}
		
		if (mAIData.oldstatus != AIPlayerStatus.ATTACK) {
			return false;
		}
		
		if (mAIData.oldTargetPlayer == null || mAIData.oldTargetPlayer.statusEffectManager.CurrentDie() || mAIData.oldTargetPlayer.statusEffectManager.IsDown() || mAIData.oldTargetPlayer.statusEffectManager.IsAir()) {
			return false;
		}
		
		if (LFGameManager.Instance.Rule.IsAttackableTarget(mOwner, mAIData.oldTargetPlayer) == false) {
			return false;
		}
		
		if (getOtherPlayerDist(mAIData.oldTargetPlayer) > mAIData.viewRadius) {
			return false;
		}
		
		UnityEngine.AI.NavMeshHit hit;
		// A clear navmesh line is required only when the owner is not mid-attack, so an attack
		// already in progress keeps its target even behind an edge.
		if (mOwner.statusEffectManager.IsAttacking() == false && UnityEngine.AI.NavMesh.Raycast(mOwner.transform.position, mAIData.oldTargetPlayer.transform.position, out hit, UnityEngine.AI.NavMesh.AllAreas)) {
			return false;
		}
		
		mAIData.status = AIPlayerStatus.ATTACK;
		mAIData.targetPlayer = mAIData.oldTargetPlayer;
		// A zero position with path finding off means a direct chase of targetPlayer, as in the
		// new-target think.
		mAIData.targetPosition = UnityEngine.Vector3.zero;
		mAIData.isAttackPathFinding = false;
		
		return true;
	}
}
