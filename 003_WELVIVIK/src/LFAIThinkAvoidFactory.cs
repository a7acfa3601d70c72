/// <summary>
/// Checks for an AI controller but registers no avoid thinks.
/// </summary>
public class LFAIThinkAvoidFactory {
	public LFAIThinkAvoidFactory()
	{
	}

	public static void RegistThink(LFPlayer player) {
		LFAIController aiControl = player.Controller as LFAIController;
		if (aiControl == null) {
			return;
		}
	}
}
