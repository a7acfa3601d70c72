/// <summary>
/// Registers the normal wandering move think for every AI-controlled player.
/// </summary>
public class LFAIThinkMoveFactory {
	public LFAIThinkMoveFactory()
	{
	}

	public static void RegistThink(LFPlayer player) {
		LFAIController aiControl = player.Controller as LFAIController;
		if (aiControl == null) {
			return;
		}
		
		aiControl.RegistAIThink(new LFAIThinkMove_NormalMove());
	}
}
