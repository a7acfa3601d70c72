/// <summary>
/// Registers the attack thinks for AI-controlled players in this order: re-checking the previous
/// target, then searching for a new nearest target.
/// </summary>
public class LFAIThinkAttackFactory {
	public LFAIThinkAttackFactory()
	{
	}

	public static void RegistThink(LFPlayer player) {
		LFAIController aiControl = player.Controller as LFAIController;
		if (aiControl == null) {
			return;
		}
		
		aiControl.RegistAIThink(new LFAIThinkAttack_OldAttackCheck());
		aiControl.RegistAIThink(new LFAIThinkAttack_NewAttackTarget());
	}
}
