/// <summary>
/// Chases an enemy flag carrier. It does nothing when there is no carrier, the owner is the
/// carrier, or the carrier is an ally or not attackable. When the carrier is beyond view plus 5 or
/// behind a navmesh edge, it moves toward them; otherwise it sets ATTACK on them.
/// </summary>
public class LFAIThinkRuleTeamBattle_AttackFlag : LFAIThinkBase {
	public LFAIThinkRuleTeamBattle_AttackFlag()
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
		
		if (ruleTeamBattle.IsMyTeam(mOwner, hasFlagPlayer)) {
			return false;
		}
		
		if (LFGameManager.Instance.Rule.IsAttackableTarget(mOwner, hasFlagPlayer) == false) {
			return false;
		}
		
		// While the carrier is out of view, any enemy within attackRadius makes this think return
		// false. For example, with viewRadius 10 and attackRadius 4, a carrier at 14 and an enemy
		// at 3 give false.
		if (getOtherPlayerDist(hasFlagPlayer) > mAIData.viewRadius) {
			for (int i = 0; i < mAIData.otherteams.Count; ++i) {
				float dist = getOtherPlayerDist(mAIData.otherteams[i]);
				if (dist > mAIData.attackRadius) {
					continue;
				}
				
				return false;
			}
		}
		
		// Between viewRadius and viewRadius plus 5 (10 to 15 in that example), it falls through to
		// the line check and can attack directly.
		if (getOtherPlayerDist(hasFlagPlayer) > mAIData.viewRadius + 5f) {
			mAIData.status = AIPlayerStatus.MOVE;
			mAIData.targetPlayer = null;
			mAIData.targetPosition = CalculateNextPos(hasFlagPlayer.transform.position);
			return true;
		}
		
		UnityEngine.AI.NavMeshHit hit;
		bool blocking = UnityEngine.AI.NavMesh.Raycast(mOwner.transform.position, hasFlagPlayer.transform.position, out hit, UnityEngine.AI.NavMesh.AllAreas);
		if (blocking) {
			mAIData.status = AIPlayerStatus.MOVE;
			mAIData.targetPlayer = null;
			mAIData.targetPosition = CalculateNextPos(hasFlagPlayer.transform.position);
			return true;
		}
		
		mAIData.status = AIPlayerStatus.ATTACK;
		mAIData.targetPlayer = hasFlagPlayer;
		mAIData.targetPosition = UnityEngine.Vector3.zero;
		
		return true;
	}
}
