/// <summary>
/// Gives an AI-controlled player the idle process that stops it during flag or base work. This
/// happens only in TeamBattle or Squad mode.
/// </summary>
public class LFAIProcessRuleTeamBattleFactory {
	public LFAIProcessRuleTeamBattleFactory()
	{
	}

	public static void RegistProcess(LFPlayer player) {
		LFAIController aiControl = player.Controller as LFAIController;
		if (aiControl == null) {
			return;
		}
		
		if (LFGameManager.Instance.gameMode != LFGameManager.GameMode.TeamBattle && LFGameManager.Instance.gameMode != LFGameManager.GameMode.Squad) {
			return;
		}
		
		aiControl.RegistAIProcess(new LFAIProcess_TeamBattleFlagAndBaseIdle());
	}
}
