// ReSharper disable once CheckNamespace

public class ToyLoginListener : ToyListenerBase, WELVIVIK.INPListener
{
    /// <summary>
    /// All six login tags share one handler: success requests user info and records tracking
    /// events, codes 1301 and 1202 go to account methods, and any other code logs the response and
    /// logs in again.
    /// </summary>
    public void OnResult(WELVIVIK.NPResult npResult)
    {
        int errorCode = npResult.resultJson["errorCode"].AsInt;
        switch (npResult.requestTag)
        {
            case WELVIVIK.NPRequestTypeTag.NPRequestTypeLoginWithGPlus:
            case WELVIVIK.NPRequestTypeTag.NPRequestTypeLoginWithFB:
            case WELVIVIK.NPRequestTypeTag.NPRequestTypeLoginWithGuest:
            case WELVIVIK.NPRequestTypeTag.NPRequestTypeLogin:
            case WELVIVIK.NPRequestTypeTag.NPRequestTypeLoginWithGameCenter:
            case WELVIVIK.NPRequestTypeTag.NPRequestTypeLoginWithTwitter:
                if (errorCode == 0)
                {
					// User info is requested first; the ads tracking event is sent only when an
					// NXAds instance exists, while the funnel event is always sent.
					toyManager.GetUserInfo();
                    UnityEngine.Debug.Log("login success");
                    if (com.cyletix.mpub.NXAds.instance != null)
                    {
                        com.cyletix.mpub.NXAds.instance.trackingEvent("03_NPSNComplete");
                    }
			LFGameManager.Instance.SendFunnel("Early_06_ToyLoginEnd");
                }
                else if (errorCode == 1301)
                {
                    // Codes 1301 and 1202 each pass this same listener to an account method, so
                    // the result those methods report comes back through this OnResult.
                    toyManager.account.RecoverUser(this);
                }
                else if (errorCode == 1202)
                {
                    toyManager.account.ResolveAlreadyLoginedUser(this);
                }
                
                else
                {
                    UnityEngine.Debug.Log("FAILED " + npResult.resultJson);
                    // The full response JSON is logged before Login is called again.
                    toyManager.Login();
                }
                break;
            case WELVIVIK.NPRequestTypeTag.NPRequestTypeRecoverUser:
                if (errorCode == 0)
                {
                }
                break;
        }
    }
}
