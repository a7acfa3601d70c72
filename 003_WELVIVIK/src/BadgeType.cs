/// <summary>
/// Badge categories with lower-case names, valued 0 to 3: giftbox, friend, building and mission.
/// </summary>
public enum BadgeType
{
    giftbox,
    friend,
    building,
    mission,
}
