/// <summary>
/// Holds two string codes as compile-time constants shared by callers.
/// </summary>
public class LFGameStringDefine
{
	public const string DEFAULT_CHARTYPE = "gi_train";

	public const string TUTORIAL_CHAR = "lu_train";
}
