/// <summary>
/// Create instantiates a listener and binds it to the given LFToyManager.
/// </summary>
public class ToyListenerBase
{
	protected LFToyManager toyManager;

	public static T Create<T>(LFToyManager manager) where T : ToyListenerBase, new()
	{
		T listener = new T();
		listener.toyManager = manager;
		return listener;
	}
}
