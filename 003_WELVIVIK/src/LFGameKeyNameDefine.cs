/// <summary>
/// Collects string key names as compile-time constants so that every caller uses the same spelling.
/// Const values are copied into callers at compile time, so changing one means rebuilding the code
/// that uses it.
/// </summary>
public class LFGameKeyNameDefine
{
	public const string KEY_SLOTINDEX = "slotindex";

	public const string KEY_PLAYERNICKNAME = "rplayername";

	public const string KEY_COSTUMECODE = "costumecode";

	public const string KEY_PLAYERCOUNT = "playercount";

	public const string KEY_SLEEPMODE = "sleepmode";

	public const string KEY_TOTALATTACK = "totalattack";

	public const string KEY_TOTALHEAL = "totaldheal";

	public const string KEY_TOTALDAMAGE = "totaldamage";

	public const string KEY_TOTALRUN = "totalrun";

	public const string KEY_SHIELDITEM = "shielditem";

	public const string KEY_LIFEITEM = "lifeitem";
}
