/*
 * Copies a string to the system clipboard, using Android's ClipboardManager on Android and Unity's
 * copy buffer on platforms other than Android and iOS.
 */
using UnityEngine;

public class Clipboard
{
	public static void copyTextToClipboard(string str)
	{
		if (Application.platform != RuntimePlatform.Android)
		{
			if (Application.platform != RuntimePlatform.IPhonePlayer)
			{
				GUIUtility.systemCopyBuffer = str;
			}
			return;
		}
		// The clipboard system service is fetched through the current activity, which comes from
		// UnityPlayer's static field.
		AndroidJavaObject activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject clipboardManager = activity.Call<AndroidJavaObject>("getSystemService", new object[1]
		{
			"clipboard"
		});
		AndroidJavaObject clipData = new AndroidJavaClass("android.content.ClipData").CallStatic<AndroidJavaObject>("newPlainText", new object[2]
		{
			"label",
			str
		});
		clipboardManager.Call("setPrimaryClip", clipData);
	}
}
