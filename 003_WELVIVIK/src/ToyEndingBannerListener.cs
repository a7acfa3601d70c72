// ReSharper disable once CheckNamespace

public class ToyEndingBannerListener : ToyListenerBase, WELVIVIK.INPEndingBannerListener
{
    public void OnEndingBannerClick(string landInfo)
    {
    }

    public void OnEndingBannerFailed(WELVIVIK.NPResult npResult)
    {
    }

    public void OnEndingBannerDismiss()
    {
    }

    /// <summary>
    /// Exiting from the ending banner quits the application; Application.Quit has no effect inside
    /// the Unity editor.
    /// </summary>
    public void OnEndingBannerExit()
    {
        UnityEngine.Application.Quit();
    }
}
