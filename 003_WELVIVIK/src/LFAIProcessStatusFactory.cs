/// <summary>
/// Gives each AI-controlled player the wake-up process; a player whose controller is not an
/// LFAIController is left unchanged.
/// </summary>
public class LFAIProcessStatusFactory {
	public LFAIProcessStatusFactory()
	{
	}

	public static void RegistProcess(LFPlayer player) {
		LFAIController aiControl = player.Controller as LFAIController;
		if (aiControl == null) {
			return;
		}
		
		aiControl.RegistAIProcess(new LFAIProcess_WakeUp());
	}
}
