/*
 * Handles the SDK's enter result. Success fetches user info, an auth-crash error falls back to
 * AutoLogin, and maintenance or any other error shows a popup whose OK quits the app.
 */
using WELVIVIK;
using UnityEngine;

public class ToyEnterListener : ToyListenerBase, INPListener, INPListenerType
{
	public void OnResult(NPResult npResult)
	{
		Debug.Log("enter result : " + npResult.requestTag);
		int errorCode = npResult.resultJson["errorCode"].AsInt;
		NPRequestTypeTag requestTag = npResult.requestTag;
		// Results of any other request type are ignored.
		if (requestTag != NPRequestTypeTag.NPRequestTypeEnterToy)
		{
			return;
		}
		if (errorCode == 0)
		{
			Debug.Log(errorCode);
			toyManager.GetUserInfo();
			return;
		}
		if (toyManager.account.isAuthCrashError(errorCode))
		{
			Debug.Log(npResult.resultJson.ToString());
			toyManager.AutoLogin();
			return;
		}
		// Code -9 shows the localized maintenance text, while other codes show the SDK's
		// errorText.
		if (errorCode == -9)
		{
			Debug.Log(errorCode);
			SingletonMonoBehaviour<LFPopupManager>.Instance.Popup(LFMasterData.GetString("maintenance"), Popup.Type_Popup.Popup_Error, Popup.Type_Select.OK_Popup, Quit);
			return;
		}
		Debug.Log(errorCode);
		string content = npResult.resultJson["errorText"].ToString();
		SingletonMonoBehaviour<LFPopupManager>.Instance.Popup(content, Popup.Type_Popup.Popup_Error, Popup.Type_Select.OK_Popup, Quit);
	}

	/// <summary>
	/// Matches the popup callback signature and ignores its args.
	/// </summary>
	private void Quit(params object[] args)
	{
		Application.Quit();
	}
}
