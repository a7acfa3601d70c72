/// <summary>
/// Registers the thinks that rebuild the ally and enemy lists and recompute the attack and view
/// radii for AI players.
/// </summary>
public class LFAIThinkDataFactory {
	public LFAIThinkDataFactory()
	{
	}

	public static void RegistThink(LFPlayer player) {
		LFAIController aiControl = player.Controller as LFAIController;
		if (aiControl == null) {
			return;
		}
		
		aiControl.RegistAIThink(new LFAIThinkData_MakeTargetList());
		aiControl.RegistAIThink(new LFAIThinkData_SetPlayerRadius());
	}
}
