using UnityEngine;

/// <summary>
/// Settings and test switches of the client. Every test switch is off; the language is kept in
/// PlayerPrefs, and a negative stored value means none has been chosen yet.
/// </summary>
public class LFSystemInfo
{
	public enum TypeLanguage
	{
		KR,
		EN,
		TW,
		TH,
		VN,
		ID,
		MY
	}

	const string KEY_LANGUAGE = "language";

	public bool useAssetBundles = false;
	public bool useStreamingAssets = false;
	public string npsn = string.Empty;
	public TypeLanguage typeLanguage = TypeLanguage.EN;
	public int controltype = 0;
	public int mychartypeindex = 0;
	public bool isPortrait = true;
	public bool orientationLock = false;

	public bool TestMode = false;
	public bool inputtest = false;
	public bool controlTest = false;
	public bool photonDebug = false;
	public bool invincible = false;
	public bool timeStop = false;
	public bool skillOn = false;
	public bool enableInverse = false;
	public bool movingshotTest = false;
	public bool attackcancelTest = false;
	public bool enableAttackCancel = false;
	public bool attacktypeA = false;
	public bool autoaim = false;
	public bool AutoTarget = false;
	public bool MoveController = false;

	public int GetLanguage()
	{
		return PlayerPrefs.GetInt(KEY_LANGUAGE, -1);
	}

	public void SetLanguage(TypeLanguage language)
	{
		typeLanguage = language;
		PlayerPrefs.SetInt(KEY_LANGUAGE, (int)language);
		PlayerPrefs.Save();
	}
}
