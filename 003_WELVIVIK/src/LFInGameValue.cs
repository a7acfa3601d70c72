/// <summary>
/// Holds fixed integer limits as constants that are compiled into each caller.
/// </summary>
public class LFInGameValue
{
	public const int MAX_CHAR_SLOT = 6;

	public const int TEAM_MAX_CHAR_SLOT = 3;

	public const int SURVIVAL_LIFE_COUNT = 3;

	public const int STORY_LIFE_COUNT = 1;
}
