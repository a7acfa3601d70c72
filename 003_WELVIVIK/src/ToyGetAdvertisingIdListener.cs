// ReSharper disable once CheckNamespace

public class ToyGetAdvertisingIdListener : ToyListenerBase, WELVIVIK.INPListener
{
    public void OnResult(WELVIVIK.NPResult npResult)
    {
        int errorCode = npResult.resultJson["errorCode"].AsInt;
        switch (npResult.requestTag)
        {
            case WELVIVIK.NPRequestTypeTag.NPRequestTypeGetAdId:
                if (errorCode == 0)
                {
                    // On success the adId string from the result is stored on toyManager; any
                    // other code leaves toyManager.adid as it was.
                    toyManager.adid = npResult.resultJson["result"]["adId"].Value;
                }
                else if (errorCode == 90618)
                {
                }
                break;
        }
    }
}
