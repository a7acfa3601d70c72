// ReSharper disable once CheckNamespace

public class ToyPlateListener : ToyListenerBase, WELVIVIK.INPPlateListener
{
    /// <summary>
    /// Dispatches plate actions by request tag. Only the promotion-meta case reads data from the
    /// result. Backup and restore branch on errorCode, and any other tag is ignored.
    /// </summary>
    public void OnActionPerformedResult(WELVIVIK.NPResult npResult)
    {
        int errorCode = npResult.resultJson["errorCode"].AsInt;
        switch (npResult.requestTag)
        {
            case WELVIVIK.NPRequestTypeTag.NPRequestTypePlateClosed:
                break;
            case WELVIVIK.NPRequestTypeTag.NPRequestTypeShowPushMenu:
                break;
            case WELVIVIK.NPRequestTypeTag.NPRequestTypePromotionMeta:
                SimpleJSON.JSONNode resultNode = npResult.resultJson["result"].Value;
                string metaKey = resultNode["metaKey"].Value;
                break;
            // Backup and restore both test code 10011, but backup pairs it with 90104 while
            // restore pairs it with success (0).
            case WELVIVIK.NPRequestTypeTag.NPRequestTypeDataBackup:
                if (errorCode == 90104)
                {
                }
                else if (errorCode == 10011)
                {
                }
                break;
            case WELVIVIK.NPRequestTypeTag.NPRequestTypeDataRestore:
                if (errorCode == 0)
                {
                }
                else if (errorCode == 10011)
                {
                }
                break;
        }
    }
}
