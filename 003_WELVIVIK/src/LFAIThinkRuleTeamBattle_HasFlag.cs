/// <summary>
/// When the owner carries the flag, it heads for its own team's base. Within 4 units it switches to
/// RULE_WORKING, keeping the base position as the target; farther out it moves toward a path point
/// to the base.
/// </summary>
public class LFAIThinkRuleTeamBattle_HasFlag : LFAIThinkBase {
	public LFAIThinkRuleTeamBattle_HasFlag()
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
		
		
		if (ruleTeamBattle.HasFlagPlayer(mOwner) == false) {
			return false;
		}
		
		LFTeamBattleBaseTrigger basetrigger = ruleTeamBattle.GetBase(mOwner.team);
		if (basetrigger == null) {
			return false;
		}
		
		if (getPosDist(basetrigger.transform.position) <= 4f) {
			mAIData.status = AIPlayerStatus.RULE_WORKING;
			mAIData.targetPlayer = null;
			mAIData.targetPosition = basetrigger.transform.position;
			return true;
		}
		
		mAIData.status = AIPlayerStatus.MOVE;
		mAIData.targetPlayer = null;
		mAIData.targetPosition = CalculateNextPos(basetrigger.transform.position);;
		return true;
	}
}
