/*
 * Message templates for the NXPatcher code, read through string.Format where a '{0}' placeholder
 * is present. FileNotFound and LoadAssetBundleFail take the file path as that argument, and the
 * remaining strings carry no placeholder.
 */
namespace Cyletix.Pub
{
	public static class CommonStrings
	{
		/// <summary>
		/// These are public static fields, not const or readonly, so any code can reassign a
		/// message at runtime, and later uses pick up the new text.
		/// </summary>
		public static string FileNotFound = "NXPatcher: Error, '{0}' file not found!";
		public static string LoadAssetBundleFail = "NXPatcher: Error, Failed to load '{0}' AssetBundle!";
		public static string SDKInitFirst = "NXPatcher: Error, SDK will be initialize first.";
		public static string SDKAlreadyStarted = "NXPatcher: Error, SDK already started.";
		public static string MissingConfig = "NXPatcher: Error, missing config to start.";
		public static string NotSupportedPlatform = "NXPatcher: Error, SDK can only be used in Android, iOS.";
		/// <summary>
		/// The delegate-null messages name setter methods in lower camel case, while the setters in
		/// NXPatcherConfig begin with a capital letter.
		/// </summary>
		public static string CheckVersionResultOnResultDelegateIsNull = "NXPatcher: Error, Please setCheckVersionResultOnResultDelegate() first.";
		public static string CheckVersionResultOnErrorDelegateIsNull = "NXPatcher: Error, Please setCheckVersionResultOnErrorDelegate() first.";
		public static string DownloadResultOnProgressDelegateIsNull = "NXPatcher: Error, Please setDownloadResultOnProgressDelegate() first.";
		public static string DownloadResultOnCompleteDelegateIsNull = "NXPatcher: Error, Please setDownloadResultOnCompleteDelegate() first.";
		public static string DownloadResultOnStopDelegateIsNull = "NXPatcher: Error, Please setDownloadResultOnStopDelegate() first.";
		public static string DownloadResultOnErrorDelegateIsNull = "NXPatcher: Error, Please setDownloadResultOnErrorDelegate() first.";
	}
}
