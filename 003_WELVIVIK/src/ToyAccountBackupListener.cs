// ReSharper disable once CheckNamespace

public class ToyAccountBackupListener : ToyListenerBase, WELVIVIK.INPListener
{
    /// <summary>
    /// Only the data-backup tag is matched; errorCode is read from the result JSON first, whichever
    /// tag the result carries.
    /// </summary>
    public void OnResult(WELVIVIK.NPResult npResult)
    {
        int errorCode = npResult.resultJson["errorCode"].AsInt;

        switch (npResult.requestTag)
        {
            case WELVIVIK.NPRequestTypeTag.NPRequestTypeDataBackup:
                if (errorCode == 90104)
                {
                }
                else if (errorCode == 10011)
                {
                }
                break;
        }
    }
}
