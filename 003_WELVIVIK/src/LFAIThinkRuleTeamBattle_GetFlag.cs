/// <summary>
/// Heads for a flag that nobody carries. Inside viewRadius it returns false if any enemy is also in
/// view. Within 2 units it switches to RULE_WORKING with no target, which the idle process turns
/// into standing still.
/// </summary>
public class LFAIThinkRuleTeamBattle_GetFlag : LFAIThinkBase {
	public LFAIThinkRuleTeamBattle_GetFlag()
	{
	}

	public override bool UpdateLogic(float delta) {
		LFTeamBattleRule ruleTeamBattle = LFGameManager.Instance.Rule as LFTeamBattleRule;
		if (ruleTeamBattle == null) {
			return false;
		}
		
		if (mOwner.navMeshAgent == null) {
			return false;
		}
		
		LFTeamBattleFlag flag = ruleTeamBattle.GetTeamBattleFlag();
		if (flag == null) {
			return false;
		}
		
		if (flag.ownerPlayer != null) {
			return false;
		}
		
		if (getPosDist(flag.transform.position) <= mAIData.viewRadius) {
			
			bool enemyCheck = false;
			for (int i = 0; i < mAIData.otherteams.Count; ++i) {
				float dist = getOtherPlayerDist(mAIData.otherteams[i]);
				if (dist > mAIData.viewRadius) {
					continue;
				}
				
				enemyCheck = true;
				break;
			}
			
			if (enemyCheck) {
				return false;
			}
			
			if (getPosDist(flag.transform.position) <= 2f) {
				mAIData.status = AIPlayerStatus.RULE_WORKING;
				mAIData.targetPlayer = null;
				mAIData.targetPosition = UnityEngine.Vector3.zero;
				return true;
			}
			
		}
		
		// Outside viewRadius, enemies are not checked and the flag is approached regardless of
		// them.
		mAIData.status = AIPlayerStatus.MOVE;
		mAIData.targetPlayer = null;
		mAIData.targetPosition = CalculateNextPos(flag.transform.position);
		return true;
	}
}
