// ReSharper disable once CheckNamespace

public class ToyBannerListener : ToyListenerBase, WELVIVIK.INPBannerListener
{
    /// <summary>
    /// Called with the banner's landInfo string when the banner is clicked.
    /// </summary>
    public void OnBannerClick(string landInfo)
    {
    }

    public void OnBannerFailed(WELVIVIK.NPResult npResult)
    {
    }

    public void OnBannerDismiss()
    {
    }
}
