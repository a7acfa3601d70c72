/// <summary>
/// Rebuilds the owner's ally and enemy lists on each call from the actor manager, skipping the
/// owner and dead actors. Players are split by the rule's team check. Every living NPC, and the
/// boss player when present, counts as an enemy. The later attack and flag thinks read otherteams.
/// </summary>
public class LFAIThinkData_MakeTargetList : LFAIThinkBase {
	public LFAIThinkData_MakeTargetList()
	{
	}

	public override bool UpdateLogic(float delta) {
		mAIData.ourteams.Clear();
		mAIData.otherteams.Clear();
		
		System.Collections.Generic.List<LFPlayer> playerlist = LFGameManager.Instance.ActorManager.GetPlayerList();		
		for (int i = 0; i < playerlist.Count; ++i) {
			if (playerlist[i] == mOwner || playerlist[i].statusEffectManager.CurrentDie()) {
				continue;
			}
			
			if (LFGameManager.Instance.Rule.IsMyTeam(mOwner, playerlist[i])) {
				mAIData.ourteams.Add(playerlist[i]);
			} else {
				mAIData.otherteams.Add(playerlist[i]);
			}
		}
		
		System.Collections.Generic.List<LFNpc> npclist = LFGameManager.Instance.ActorManager.GetNpcList();
		for (int i = 0; i < npclist.Count; ++i) {
			if (npclist[i].statusEffectManager.CurrentDie()) {
				continue;
			}
			
			mAIData.otherteams.Add(npclist[i]);
		}
		
		if (LFGameManager.Instance.ActorManager.BossPlayer != null) {
			mAIData.otherteams.Add(LFGameManager.Instance.ActorManager.BossPlayer);
		}
		
		// It always returns false; its only job is to fill the lists.
		return false;
	}
}
