/// <summary>
/// Escorts an allied flag carrier. When no enemy is within viewRadius and the owner is more than 8
/// units from the carrier, it moves toward the carrier. Enemies in view, being the carrier oneself,
/// or standing within 8 units make it return false.
/// </summary>
public class LFAIThinkRuleTeamBattle_DefenceFlag : LFAIThinkBase {
	public LFAIThinkRuleTeamBattle_DefenceFlag()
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
		
		LFPlayer hasFlagPlayer = ruleTeamBattle.GetHasFlagPlayer();
		if (hasFlagPlayer == null) {
			return false;
		}
		
		if (hasFlagPlayer.photonView.viewID == mOwner.photonView.viewID) {
			return false;
		}
		
		if (ruleTeamBattle.IsMyTeam(mOwner, hasFlagPlayer) == false) {
			return false;
		}
		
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
		
		// At 8 units or closer the escort has arrived, so it does not set a move.
		if (getOtherPlayerDist(hasFlagPlayer) <= 8f) {
			return false;
		}
		
		mAIData.status = AIPlayerStatus.MOVE;
		mAIData.targetPlayer = null;
		mAIData.targetPosition = CalculateNextPos(hasFlagPlayer.transform.position);
		
		return true;
	}
}
