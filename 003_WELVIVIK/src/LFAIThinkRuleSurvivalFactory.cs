/// <summary>
/// In Survival mode only, registers the thinks that flag the warning area and then escape it. Other
/// modes and non-AI controllers get none.
/// </summary>
public class LFAIThinkRuleSurvivalFactory {
	public LFAIThinkRuleSurvivalFactory()
	{
	}

	public static void RegistThink(LFPlayer player) {
		LFAIController aiControl = player.Controller as LFAIController;
		if (aiControl == null) {
			return;
		}
		
		if (LFGameManager.Instance.gameMode != LFGameManager.GameMode.Survival) {
			return;
		}
		
		aiControl.RegistAIThink(new LFAIThinkRuleSurvival_CheckWarning());
		aiControl.RegistAIThink(new LFAIThinkRuleSurvival_AvoidWarning());
	}
}
