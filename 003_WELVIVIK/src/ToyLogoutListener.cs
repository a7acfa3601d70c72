// ReSharper disable once CheckNamespace

public class ToyLogoutListener : ToyListenerBase, WELVIVIK.INPListener
{
    public void OnResult(WELVIVIK.NPResult npResult)
    {
        int errorCode = npResult.resultJson["errorCode"].AsInt;
        switch (npResult.requestTag)
        {
            // Any logout result, whatever its errorCode, clears the user data, loads StartScene
            // and sets isLogout.
            case WELVIVIK.NPRequestTypeTag.NPRequestTypeLogout:
                UnityEngine.Debug.Log("logout success");
                Singleton<LFUserData>.Instance.Logout(null);
                UnityEngine.SceneManagement.SceneManager.LoadScene("StartScene");
                LFGameManager.Instance.isLogout = true;
                break;
        }
    }
}
