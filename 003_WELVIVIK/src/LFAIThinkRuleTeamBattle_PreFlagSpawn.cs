/// <summary>
/// Before the flag exists, it walks the player toward the world origin until within 3 units.
/// </summary>
public class LFAIThinkRuleTeamBattle_PreFlagSpawn : LFAIThinkBase {
	protected System.Collections.Generic.List<UnityEngine.Vector3> centerPaths;
	
	public LFAIThinkRuleTeamBattle_PreFlagSpawn()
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
		
		// Once the flag exists, it clears centerPaths and returns false on every call.
		if (ruleTeamBattle.GetTeamBattleFlag() != null) {
			centerPaths = null;
			return false;
		}
		
		// Within 3 units of the origin it returns false and sets no move.
		if (getPosDist(UnityEngine.Vector3.zero) <= 3f) {
			return false;
		}
		
		mAIData.status = AIPlayerStatus.MOVE;
		mAIData.targetPlayer = null;
		mAIData.targetPosition = CalculateNextPos(UnityEngine.Vector3.zero);
		
		return true;
	}
}
