// ReSharper disable once CheckNamespace

public class ToyPromotionListener : ToyListenerBase, WELVIVIK.INPListener
{
    /// <summary>
    /// Only the get-promotion tag is matched, with success (0) and code 95001 checked; any other
    /// tag or code passes through.
    /// </summary>
    public void OnResult(WELVIVIK.NPResult npResult)
    {
        int errorCode = npResult.resultJson["errorCode"].AsInt;
        switch (npResult.requestTag)
        {
            case WELVIVIK.NPRequestTypeTag.NPRequestTypeGetPromotion:
                if (errorCode == 0)
                {
                }
                else if (errorCode == 95001)
                {
                }
                break;
        }
    }
}
