/// <summary>
/// Registers the flag thinks for AI players in TeamBattle mode, which excludes Squad. The thinks
/// cover going to the center before spawn, picking up the flag, carrying it home, guarding an
/// allied carrier and chasing an enemy carrier.
/// </summary>
public class LFAIThinkRuleTeamBattleFactory {
	public LFAIThinkRuleTeamBattleFactory()
	{
	}

	public static void RegistThink(LFPlayer player) {
		LFAIController aiControl = player.Controller as LFAIController;
		if (aiControl == null) {
			return;
		}
		
		if (LFGameManager.Instance.gameMode != LFGameManager.GameMode.TeamBattle) {
			return;
		}
		
		aiControl.RegistAIThink(new LFAIThinkRuleTeamBattle_PreFlagSpawn());
		aiControl.RegistAIThink(new LFAIThinkRuleTeamBattle_GetFlag());
		aiControl.RegistAIThink(new LFAIThinkRuleTeamBattle_HasFlag());
		aiControl.RegistAIThink(new LFAIThinkRuleTeamBattle_DefenceFlag());
		aiControl.RegistAIThink(new LFAIThinkRuleTeamBattle_AttackFlag());
	}
}
