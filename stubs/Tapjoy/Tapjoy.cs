// Stand-in for the Tapjoy Unity SDK (ad service, not rebuilt): Connect succeeds and raises OnConnectSuccess a frame
// later; every placement request completes with no content available; tracked events are logged.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TapjoyUnity
{
	public static class Tapjoy
	{
		public static event Action OnConnectSuccess;

		public static void Connect()
		{
			TapjoyFrameQueue.Post(() =>
			{
				Debug.Log("Tapjoy: connected");
				if (OnConnectSuccess != null)
				{
					OnConnectSuccess();
				}
			});
		}

		public static void TrackEvent(string category, string name, long value)
		{
			Debug.Log(string.Format("Tapjoy: track event {0}/{1} = {2}", category, name, value));
		}
	}

	public class TJPlacement
	{
		public static event Action<TJPlacement> OnRequestSuccess;
		public static event Action<TJPlacement> OnContentDismiss;

		private readonly string name;

		private TJPlacement(string name)
		{
			this.name = name;
		}

		public static TJPlacement CreatePlacement(string name)
		{
			return new TJPlacement(name);
		}

		public string GetName()
		{
			return name;
		}

		/// <summary>The request completes a frame later, with nothing to show.</summary>
		public void RequestContent()
		{
			TapjoyFrameQueue.Post(() =>
			{
				Debug.Log("Tapjoy: placement " + name + " has no content");
				if (OnRequestSuccess != null)
				{
					OnRequestSuccess(this);
				}
			});
		}

		public bool IsContentAvailable()
		{
			return false;
		}

		public bool IsContentReady()
		{
			return false;
		}

		public void ShowContent()
		{
			Debug.Log("Tapjoy: placement " + name + " has no content to show");
		}
	}

	/// <summary>Runs the SDK's answers on the next frame of the engine loop.</summary>
	internal class TapjoyFrameQueue : MonoBehaviour
	{
		private static TapjoyFrameQueue s_queue;
		private readonly List<Action> pending = new List<Action>();

		public static void Post(Action action)
		{
			if (s_queue == null)
			{
				GameObject go = new GameObject("Tapjoy");
				DontDestroyOnLoad(go);
				s_queue = go.AddComponent<TapjoyFrameQueue>();
			}
			s_queue.pending.Add(action);
		}

		private void Update()
		{
			Action[] actions = pending.ToArray();
			pending.Clear();
			foreach (Action action in actions)
			{
				action();
			}
		}
	}
}
