// ReSharper disable once CheckNamespace

public class ToyAccountListener : ToyListenerBase, WELVIVIK.INPListener
{
    /// <summary>
    /// Matches the migration tag, six login tags and the account-menu tag; results with any other
    /// tag pass through unhandled.
    /// </summary>
    public void OnResult(WELVIVIK.NPResult npResult)
    {
        int errorCode = npResult.resultJson["errorCode"].AsInt;

        switch (npResult.requestTag)
        {
            case WELVIVIK.NPRequestTypeTag.NPRequestTypeMigrationForGcid:
                if (errorCode == 0)
                {
                }
                break;
            case WELVIVIK.NPRequestTypeTag.NPRequestTypeLoginWithGPlus:
            case WELVIVIK.NPRequestTypeTag.NPRequestTypeLoginWithFB:
            case WELVIVIK.NPRequestTypeTag.NPRequestTypeLoginWithGuest:
            case WELVIVIK.NPRequestTypeTag.NPRequestTypeLogin:
            case WELVIVIK.NPRequestTypeTag.NPRequestTypeLoginWithGameCenter:
            case WELVIVIK.NPRequestTypeTag.NPRequestTypeLoginWithTwitter:
                // For the login tags, the nested result is read only when errorCode is 0, so
                // loginResultType is never parsed from a failed response.
                if (errorCode != 0) break;
                int loginResultType = npResult.resultJson["result"]["loginResultType"].AsInt;
                // The enum is compared as an int, and its values follow declaration order: Login
                // 0, Link 1, Change 2.
                if (loginResultType == (int)NXPLoginResultType.NXPLoginResultTypeChange)
                {
                }
                break;
            case WELVIVIK.NPRequestTypeTag.NPRequestTypeShowAccountMenu:
                if (errorCode == 99999)
                {
                }
                break;
        }
    }

    private enum NXPLoginResultType
    {
        NXPLoginResultTypeLogin,
        NXPLoginResultTypeLink,
        NXPLoginResultTypeChange
    }
}
