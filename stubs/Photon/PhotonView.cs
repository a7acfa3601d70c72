// Stand-in for PUN's PhotonView, PhotonMessageInfo, PhotonStream and PunRPC (not served by a registry): view ids kept in one table, RPCs run on this client's [PunRPC] methods.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[AttributeUsage(AttributeTargets.Method)]
public class PunRPC : Attribute
{
}

public struct PhotonMessageInfo
{
	public readonly PhotonPlayer sender;
	public readonly double timestamp;
	public readonly PhotonView photonView;

	public PhotonMessageInfo(PhotonPlayer player, double timestamp, PhotonView view)
	{
		sender = player;
		this.timestamp = timestamp;
		photonView = view;
	}
}

public class PhotonStream
{
	private readonly List<object> values;
	private int readIndex;

	public PhotonStream(bool write, object[] incomingData)
	{
		isWriting = write;
		values = incomingData == null ? new List<object>() : new List<object>(incomingData);
	}

	public bool isWriting { get; private set; }
	public bool isReading { get { return !isWriting; } }
	public int Count { get { return values.Count; } }

	public void SendNext(object obj)
	{
		// A write to a stream that is reading is dropped silently in this stub, where PUN logs an
		// error before ignoring it.
		if (isWriting)
			values.Add(obj);
	}

	public object ReceiveNext()
	{
		// Reading past the last value, or from a stream that is writing, gives null in this stub;
		// PUN logs an error for a writing stream and throws when reading past the end.
		return isReading && readIndex < values.Count ? values[readIndex++] : null;
	}

	public object[] ToArray()
	{
		return values.ToArray();
	}
}

public class PhotonView : MonoBehaviour
{
	private static readonly Dictionary<int, PhotonView> views = new Dictionary<int, PhotonView>();

	private int id;
	public int ownerId;
	public int instantiationId;
	public object[] instantiationData;
	public int group;

	// Setting an id registers the view under it, as Find looks it up there.
	public int viewID
	{
		get { return id; }
		set
		{
			PhotonView registered;
			if (id != 0 && views.TryGetValue(id, out registered) && registered == this)
				views.Remove(id);
			id = value;
			if (id != 0)
				views[id] = this;
		}
	}

	public bool isOwnerActive
	{
		get { return ownerId != 0 && PhotonNetwork.networkingPeer.mActors.ContainsKey(ownerId); }
	}

	public PhotonPlayer owner
	{
		get
		{
			PhotonPlayer player;
			PhotonNetwork.networkingPeer.mActors.TryGetValue(ownerId, out player);
			return player;
		}
	}

	// Scene views, and views whose owner has left, belong to the master client.
	public bool isMine
	{
		get { return ownerId == PhotonNetwork.player.ID || (!isOwnerActive && PhotonNetwork.isMasterClient); }
	}

	public static PhotonView Find(int viewID)
	{
		PhotonView view;
		if (views.TryGetValue(viewID, out view) && view != null)
			return view;
		return null;
	}

	public static PhotonView Get(Component component)
	{
		return component.GetComponent<PhotonView>();
	}

	internal static List<PhotonView> All()
	{
		return new List<PhotonView>(views.Values);
	}

	internal static void Clear()
	{
		views.Clear();
	}

	// Only this client runs code, so the targets that include it run the [PunRPC] methods here; the others reach no code.
	public void RPC(string methodName, PhotonTargets target, params object[] parameters)
	{
		if (!PhotonNetwork.inRoom)
			return;
		switch (target)
		{
			case PhotonTargets.All:
			case PhotonTargets.AllBuffered:
				ExecuteRpc(methodName, PhotonNetwork.player, parameters);
				break;
			case PhotonTargets.AllViaServer:
			case PhotonTargets.AllBufferedViaServer:
				PhotonNetwork.Answer(() => { if (this != null) ExecuteRpc(methodName, PhotonNetwork.player, parameters); });
				break;
			case PhotonTargets.MasterClient:
				if (PhotonNetwork.isMasterClient)
					ExecuteRpc(methodName, PhotonNetwork.player, parameters);
				break;
		}
	}

	internal void ExecuteRpc(string methodName, PhotonPlayer sender, object[] parameters)
	{
		parameters = parameters ?? new object[0];
		var info = new PhotonMessageInfo(sender, PhotonNetwork.time, this);
		bool found = false;
		foreach (MonoBehaviour behaviour in GetComponents<MonoBehaviour>())
		{
			foreach (MethodInfo method in behaviour.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			{
				if (method.Name != methodName || !method.IsDefined(typeof(PunRPC), true))
					continue;
				ParameterInfo[] declared = method.GetParameters();
				object[] args = parameters;
				if (declared.Length == parameters.Length + 1 && declared[declared.Length - 1].ParameterType == typeof(PhotonMessageInfo))
				{
					args = new object[parameters.Length + 1];
					parameters.CopyTo(args, 0);
					args[parameters.Length] = info;
				}
				if (declared.Length != args.Length)
					continue;
				method.Invoke(behaviour, args);
				found = true;
				break;
			}
		}
		if (!found)
			Debug.LogError("PhotonView with ID " + viewID + " has no method \"" + methodName + "\" marked with the [PunRPC] property.");
	}

	protected virtual void OnDestroy()
	{
		PhotonView registered;
		if (id != 0 && views.TryGetValue(id, out registered) && registered == this)
			views.Remove(id);
	}
}

// Plain components of PUN that the game only switches on and off.
public class PhotonTransformView : MonoBehaviour
{
}

public class PhotonLagSimulationGui : MonoBehaviour
{
}

public class PhotonStatsGui : MonoBehaviour
{
}
