/// <summary>
/// STORY_MAXPLAYER and OCCUPATION_MAXPLAYER both equal 8, so as enum values they compare equal.
/// </summary>
public enum LFNETWORKDEFINE
{
    STORY_MAXPLAYER = 8,
    OCCUPATION_MAXPLAYER = 8,
}
