// ReSharper disable once CheckNamespace

public class ToyUserInfoListener : ToyListenerBase, WELVIVIK.INPListener
{
    public void OnResult(WELVIVIK.NPResult npResult)
    {
        int errorCode = npResult.resultJson["errorCode"].AsInt;
        switch (npResult.requestTag)
        {
            case WELVIVIK.NPRequestTypeTag.NPRequestTypeGetUserInfo:
                if (errorCode == 0)
                {
                    // npsn is read as a long and passed to CyletixLogin as its decimal string,
                    // together with npToken.
                    long npsn = npResult.resultJson["result"]["npsn"].AsLong;
                    string npToken = npResult.resultJson["result"]["npToken"].Value;
                    UnityEngine.Debug.Log(string.Format("npsn : {0} // npToken : {1}", npsn, npToken));
                    // Push setup and the welvivik code are stored before the game login starts.
                    toyManager.PushInit();
                    LFGameManager.Instance.welvivik = npResult.resultJson["result"]["welvivikCode"].Value;
                    LFGameManager.Instance.CyletixLogin(npsn.ToString(), npToken);
                    LFGameManager.Instance.SendFunnel("Early_07_ToyUserInfo");
                }
                else if (toyManager.account.isAuthCrashError(errorCode))
                {
                    toyManager.Logout();
                }
                else if (errorCode == -9)
                {
                    // Both error popups pass Quit as their callback, with the maintenance text
                    // here coming from master data.
                    SingletonMonoBehaviour<LFPopupManager>.Instance.Popup(
						LFMasterData.GetString("maintenance"), Popup.Type_Popup.Popup_Error, Popup.Type_Select.OK_Popup, Quit);
                }
                else
                {
					string txt = npResult.resultJson["errorText"].ToString();
					SingletonMonoBehaviour<LFPopupManager>.Instance.Popup(
						txt, Popup.Type_Popup.Popup_Error, Popup.Type_Select.OK_Popup, Quit);
                }
                break;
        }
    }

    /// <summary>
    /// Callback signature required by the popup; args are ignored and the application quits.
    /// </summary>
    void Quit(object[] args)
    {
        UnityEngine.Application.Quit();
    }
}
