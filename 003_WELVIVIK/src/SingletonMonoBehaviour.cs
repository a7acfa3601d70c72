using UnityEngine;

/// <summary>
/// One component of type T: the one placed in the current scene, else one on a new object. A
/// scene load destroys it with the scene, and the next read finds or makes another.
/// </summary>
public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T _instance;

	public static T Instance
	{
		get
		{
			if (_instance == null)
			{
				MakeInstance();
			}
			return _instance;
		}
		set
		{
			_instance = value;
		}
	}

	protected static void MakeInstance()
	{
		if (_instance != null)
			return;

		_instance = (T)FindObjectOfType(typeof(T));
		if (_instance == null)
		{
			_instance = new GameObject(typeof(T).Name).AddComponent<T>();
		}
	}
}
