/// <summary>
/// Timed status effect that adds no behaviour beyond the base class.
/// </summary>
public class LFPlayerStatusEffectWinning : LFPlayerStatusEffectBase
{
	public LFPlayerStatusEffectWinning()
	{
	}
}
