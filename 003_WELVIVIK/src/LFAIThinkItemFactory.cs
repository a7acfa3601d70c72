/// <summary>
/// Registers the item thinks for AI players in this order: the bomb proximity check, the bomb
/// escape that reads its result, and seeking HP recovery items.
/// </summary>
public class LFAIThinkItemFactory {
	public LFAIThinkItemFactory()
	{
	}

	public static void RegistThink(LFPlayer player) {
		LFAIController aiControl = player.Controller as LFAIController;
		if (aiControl == null) {
			return;
		}
		
		aiControl.RegistAIThink(new LFAIThinkItem_CheckBomb());
		aiControl.RegistAIThink(new LFAIThinkItem_AvoidBomb());
		aiControl.RegistAIThink(new LFAIThinkItem_GetHPRecoverItem());
	}
}
