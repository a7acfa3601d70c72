/// <summary>
/// Enum values run from DIAMOND at 0 to TIERMAX at 5, next to a constant count of 3.
/// </summary>
public class Tier
{
    public enum Name
    {
        DIAMOND,
        PLATINUM,
        GOLD,
        SILVER,
        BRONZE,
        TIERMAX
    }

    public const int subTierCount = 3;
}
