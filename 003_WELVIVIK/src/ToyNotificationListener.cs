// ReSharper disable once CheckNamespace

public class ToyNotificationListener : ToyListenerBase, WELVIVIK.INPListener, WELVIVIK.INPRecvNotificationListener
{
    public void OnRecvNotification(SimpleJSON.JSONNode recvNotification)
    {
        string metaKey = recvNotification["metaKey"].Value;
    }

    /// <summary>
    /// Only the push-menu and push-policy tags are matched; errorCode is parsed for every result,
    /// whichever tag it carries.
    /// </summary>
    public void OnResult(WELVIVIK.NPResult npResult)
    {
        int errorCode = npResult.resultJson["errorCode"].AsInt;
        switch (npResult.requestTag)
        {
            case WELVIVIK.NPRequestTypeTag.NPRequestTypeShowPushMenu:
                break;
            case WELVIVIK.NPRequestTypeTag.NPRequestTypeSetPushPolicy:
                if (errorCode == 0) //푸시 동의 여부 변경에 성공하였을 경우
                {
                }
                break;
        }
    }
}
