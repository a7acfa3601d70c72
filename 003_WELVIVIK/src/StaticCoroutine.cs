using System.Collections;
using UnityEngine;

/// <summary>
/// Runs coroutines for code that is not a MonoBehaviour, on one host object that survives scene
/// loads.
/// </summary>
public class StaticCoroutine : MonoBehaviour
{
	private static StaticCoroutine instance = null;

	private static StaticCoroutine Instance
	{
		get
		{
			if (instance == null)
			{
				GameObject go = new GameObject("StaticCoroutine");
				DontDestroyOnLoad(go);
				instance = go.AddComponent<StaticCoroutine>();
			}
			return instance;
		}
	}

	public static void BeginCoroutine(IEnumerator routine)
	{
		Instance.StartCoroutine(routine);
	}

	public static void StopAllCoroutine()
	{
		Instance.StopAllCoroutines();
	}
}
