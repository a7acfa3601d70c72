/// <summary>
/// Lazily creates one shared T the first time Instance or MakeInstance runs, then returns that same
/// object afterward.
/// </summary>
public class Singleton<T> where T : new()
{
	private static T _instance;
    
	public Singleton ()
	{
	}
    
	protected static void MakeInstance()
	{
		if (_instance == null)
		{
			_instance = new T();
		}
	}
    
	public static T Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new T();
			}
			return _instance;
		}
	}
}
