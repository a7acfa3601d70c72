// Stand-in for the socket.io Unity client's Socket: a component that talks to the in-process group/matching
// server stand-in (GroupSocketServer) instead of a network. It connects on the next frame; emits made before
// that wait for the connection; acks and server events reach their handlers one frame after they are sent.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace socket.io
{
	public class Socket : MonoBehaviour
	{
		private readonly Dictionary<string, List<Action<string>>> handlers = new Dictionary<string, List<Action<string>>>();
		private readonly Dictionary<SystemEvents, List<Delegate>> systemHandlers = new Dictionary<SystemEvents, List<Delegate>>();
		private readonly List<Action> waitingForConnect = new List<Action>();
		private readonly List<Action> inbox = new List<Action>();
		private GroupSocketServer.Peer peer;
		private bool closed;

		public string Url { get; private set; }

		public bool IsConnected
		{
			get { return peer != null; }
		}

		public static Socket Connect(string url)
		{
			GameObject go = new GameObject("socket.io - " + url);
			DontDestroyOnLoad(go);
			Socket socket = go.AddComponent<Socket>();
			socket.Url = url;
			return socket;
		}

		public static void Disconnect(Socket socket)
		{
			if (socket != null)
			{
				socket.Close();
			}
		}

		public void On(string eventName, Action<string> callback)
		{
			List<Action<string>> list;
			if (!handlers.TryGetValue(eventName, out list))
			{
				handlers[eventName] = list = new List<Action<string>>();
			}
			list.Add(callback);
		}

		public void On(SystemEvents eventName, Action callback)
		{
			AddSystemHandler(eventName, callback);
		}

		public void On(SystemEvents eventName, Action<int> callback)
		{
			AddSystemHandler(eventName, callback);
		}

		public void Off(string eventName)
		{
			handlers.Remove(eventName);
		}

		/// <summary>Sends data as a string argument.</summary>
		public void Emit(string eventName, string data = null, Action<string> ack = null)
		{
			Send(eventName, data, false, ack);
		}

		/// <summary>Sends json as a JSON object argument.</summary>
		public void EmitJson(string eventName, string json, Action<string> ack = null)
		{
			Send(eventName, json, true, ack);
		}

		private void AddSystemHandler(SystemEvents eventName, Delegate callback)
		{
			List<Delegate> list;
			if (!systemHandlers.TryGetValue(eventName, out list))
			{
				systemHandlers[eventName] = list = new List<Delegate>();
			}
			list.Add(callback);
		}

		private void RaiseSystem(SystemEvents eventName)
		{
			List<Delegate> list;
			if (!systemHandlers.TryGetValue(eventName, out list))
			{
				return;
			}
			foreach (Delegate callback in list.ToArray())
			{
				if (callback is Action)
				{
					((Action)callback)();
				}
				else
				{
					((Action<int>)callback)(0);
				}
			}
		}

		private void Send(string eventName, string data, bool isJson, Action<string> ack)
		{
			if (closed)
			{
				Debug.Log("socket.io: " + eventName + " not sent, the socket is closed");
				return;
			}
			Action send = () => GroupSocketServer.Receive(peer, eventName, data, isJson, reply =>
			{
				if (ack != null)
				{
					inbox.Add(() => ack(reply));
				}
			});
			if (peer == null)
			{
				waitingForConnect.Add(send);
			}
			else
			{
				send();
			}
		}

		/// <summary>Called by the server stand-in for each event it emits to this socket.</summary>
		internal void Deliver(string eventName, string data)
		{
			inbox.Add(() =>
			{
				List<Action<string>> list;
				if (handlers.TryGetValue(eventName, out list))
				{
					foreach (Action<string> callback in list.ToArray())
					{
						callback(data);
					}
				}
			});
		}

		private void Update()
		{
			// What arrived before this frame is handed on now; what the handlers cause waits for the next frame.
			Action[] arrived = inbox.ToArray();
			inbox.Clear();

			if (peer == null && !closed)
			{
				peer = GroupSocketServer.Accept(this, Url);
				RaiseSystem(SystemEvents.connect);
				foreach (Action send in waitingForConnect)
				{
					send();
				}
				waitingForConnect.Clear();
			}
			GroupSocketServer.Tick();

			foreach (Action action in arrived)
			{
				if (closed)
				{
					break;
				}
				action();
			}
		}

		private void Close()
		{
			if (closed)
			{
				return;
			}
			closed = true;
			waitingForConnect.Clear();
			inbox.Clear();
			if (peer != null)
			{
				GroupSocketServer.Drop(peer);
				peer = null;
				RaiseSystem(SystemEvents.disconnect);
			}
		}

		private void OnDestroy()
		{
			Close();
		}
	}
}
