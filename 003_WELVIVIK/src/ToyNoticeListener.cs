// ReSharper disable once CheckNamespace

public class ToyNoticeListener : ToyListenerBase, WELVIVIK.INPOnCloseListener
{
	public void OnClose(WELVIVIK.NPCloseResult npResult)
	{
        // The close callback runs at most once: it is cleared after the call, so a later close
        // does nothing.
        if(toyManager.onCloseNotice != null)
        {
            toyManager.onCloseNotice();
            toyManager.onCloseNotice = null;
        }
	}
}
