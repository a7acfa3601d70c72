// ReSharper disable once CheckNamespace

public class ToyUnregisterListener : ToyListenerBase, WELVIVIK.INPListener
{
    public void OnResult(WELVIVIK.NPResult npResult)
    {
        int errorCode = npResult.resultJson["errorCode"].AsInt;
        switch (npResult.requestTag)
        {
            case WELVIVIK.NPRequestTypeTag.NPRequestTypeUnregisterSVC:
                // A successful unregister runs the same steps as a logout: it clears user data,
                // loads StartScene and sets isLogout.
                if (errorCode == 0)
                {
				    Singleton<LFUserData>.Instance.Logout(null);
				    UnityEngine.SceneManagement.SceneManager.LoadScene("StartScene");
					LFGameManager.Instance.isLogout = true;
                }
                else
                {
                }
                break;
        }
    }
}
