// Stand-in for the socket.io Unity client's MonoSingleton<T>: one live component of T, created on first use and kept across scene loads.
using UnityEngine;

namespace socket.io
{
	public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
	{
		private static T s_instance;

		public static T Instance
		{
			get
			{
				if (s_instance == null)
				{
					s_instance = FindObjectOfType<T>();
					if (s_instance == null)
					{
						s_instance = new GameObject(typeof(T).Name).AddComponent<T>();
					}
					DontDestroyOnLoad(s_instance.gameObject);
				}
				return s_instance;
			}
		}
	}
}
