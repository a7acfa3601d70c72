/// <summary>
/// Picks an enemy from otherteams that is within viewRadius, not down or airborne, and attackable
/// under the current rule. An enemy reachable in a straight line is preferred. Only when there is
/// none does it chase the nearest enemy behind an obstacle, heading for a path point and setting
/// isAttackPathFinding. It does nothing when status is ranked past ATTACK or attack input is
/// disabled.
/// </summary>
public class LFAIThinkAttack_NewAttackTarget : LFAIThinkBase {
	public LFAIThinkAttack_NewAttackTarget()
	{
	}

	public override bool UpdateLogic(float delta) {
		if (mAIData.status > AIPlayerStatus.ATTACK) {
			return false;
		}
		
		if (mOwner.statusEffectManager.totalEffectData.noAttackInput) {
			return false;
		}
		
		LFActor nearTarget = null;
		// 100 is the starting best distance, so an enemy 100 or more units away is never picked
		// even if viewRadius is larger.
		float nearTargetDist = 100;
		
		LFActor nearTargetPath = null;
		float nearTargetDistPath = 100;
		
		for (int i = 0; i < mAIData.otherteams.Count; ++i) {
			float dist = getOtherPlayerDist(mAIData.otherteams[i]);
			if (dist > mAIData.viewRadius) {
				continue;
			}
			
			if (mAIData.otherteams[i].statusEffectManager.IsDown() || mAIData.otherteams[i].statusEffectManager.IsAir()) {
				continue;
			}
			
			// An unattackable enemy in view is skipped; the search goes on with the others.
			if (LFGameManager.Instance.Rule.IsAttackableTarget(mOwner, mAIData.otherteams[i]) == false) {
				continue;
			}
			
			UnityEngine.AI.NavMeshHit hit;
			// NavMesh.Raycast returns true when the straight line meets a navmesh edge, so
			// blocking means there is no direct walkable line.
			bool blocking = UnityEngine.AI.NavMesh.Raycast(mOwner.transform.position, mAIData.otherteams[i].transform.position, out hit, UnityEngine.AI.NavMesh.AllAreas);
			if (blocking) {
				if (nearTargetDistPath > dist) {
					nearTargetPath = mAIData.otherteams[i];
					nearTargetDistPath = dist;
				}
			} else {
				if (blocking == false && nearTargetDist > dist) {
					nearTarget = mAIData.otherteams[i];
					nearTargetDist = dist;
				}
			}
		}
		
		// A directly reachable enemy wins even over a closer blocked one; for example, a clear
		// enemy at 7 beats a blocked one at 3.
		if (nearTarget != null) {
			mAIData.status = AIPlayerStatus.ATTACK;
			mAIData.targetPlayer = nearTarget;
			mAIData.targetPosition = UnityEngine.Vector3.zero;
			mAIData.isAttackPathFinding = false;
			return true;
		}
		
		if (nearTargetPath != null) {
			mAIData.status = AIPlayerStatus.ATTACK;
			mAIData.targetPlayer = nearTargetPath;
			mAIData.targetPosition = CalculateNextPos(nearTargetPath.transform.position);
			mAIData.isAttackPathFinding = true;
			return true;
		}
		
		return false;
	}
}
