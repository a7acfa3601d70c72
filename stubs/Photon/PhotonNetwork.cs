// Stand-in for PUN's PhotonNetwork (not served by a registry): an offline, in-process server. Operations answer a frame later through
// the hidden PhotonHandler's Update, as a server would; callbacks go by name to the message targets (or every active MonoBehaviour).
// Host and tests: AddRemotePlayer / RemoveRemotePlayer put other actors in the room, RaiseEventAs sends an event as one of them.
using System;
using System.Collections.Generic;
using System.Linq;
using ExitGames.Client.Photon;
using UnityEngine;

public static class PhotonNetwork
{
	public delegate void EventCallback(byte eventCode, object content, int senderId);

	public static EventCallback OnEventCall;
	// Set by the game's callbacks to take over from the current ones when the next connect or room join is answered.
	public static EventCallback NextOnEventCall;
	public static HashSet<GameObject> SendMonoMessageTargets;
	public static HashSet<GameObject> NextSendMonoMessageTargets;
	public static Type SendMonoMessageTargetType = typeof(UnityEngine.MonoBehaviour);

	public static IPunPrefabPool PrefabPool;
	public static Dictionary<string, GameObject> PrefabCache = new Dictionary<string, GameObject>();
	public static readonly NetworkingPeer networkingPeer = new NetworkingPeer();
	public static float BackgroundTimeout = 60f;
	public static bool isMessageQueueRunning = true;
	public static List<FriendInfo> Friends { get; private set; }

	public static PhotonPlayer player { get; private set; } = new PhotonPlayer(true, -1, string.Empty);
	public static Room room { get; private set; }
	public static ConnectionState connectionState { get; private set; }

	private static readonly Queue<Action> answers = new Queue<Action>();
	private static PhotonHandler handler;
	private static int lastActorNumber;
	private static readonly Dictionary<int, int> lastViewNumbers = new Dictionary<int, int>();

	public static bool connected { get { return connectionState == ConnectionState.Connected; } }
	public static bool connecting { get { return connectionState == ConnectionState.Connecting; } }
	public static bool inRoom { get { return room != null; } }
	public static bool insideLobby { get; private set; }

	public static string playerName
	{
		get { return player.NickName; }
		set { player.NickName = value; }
	}

	public static double time { get { return Time.unscaledTime; } }

	public static int countOfPlayers
	{
		get { return inRoom ? room.PlayerCount : connected ? 1 : 0; }
	}

	public static PhotonPlayer[] playerList
	{
		get { return inRoom ? networkingPeer.mActors.Values.OrderBy(p => p.ID).ToArray() : new[] { player }; }
	}

	public static PhotonPlayer masterClient
	{
		get
		{
			PhotonPlayer master = null;
			if (inRoom)
				networkingPeer.mActors.TryGetValue(room.MasterClientId, out master);
			return master;
		}
	}

	public static bool isMasterClient { get { return inRoom && masterClient == player; } }

	// An answer takes one frame: an in-process round trip.
	public static int GetPing()
	{
		return Mathf.RoundToInt(Time.unscaledDeltaTime * 1000f);
	}

	public static bool ConnectToMaster(string masterServerAddress, int port, string appID, string gameVersion)
	{
		if (connectionState != ConnectionState.Disconnected)
		{
			Debug.LogWarning("ConnectToMaster() failed. Can only connect while disconnected.");
			return false;
		}
		connectionState = ConnectionState.Connecting;
		Answer(() =>
		{
			if (connectionState != ConnectionState.Connecting)
				return;
			connectionState = ConnectionState.Connected;
			UseNextTargets();
			SendMonoMessage("OnConnectedToPhoton");
			JoinLobbyAnswer();
		});
		return true;
	}

	public static void Disconnect()
	{
		if (connectionState == ConnectionState.Disconnected)
			return;
		bool wasInRoom = inRoom;
		if (wasInRoom)
			LeaveRoomNow();
		connectionState = ConnectionState.Disconnected;
		insideLobby = false;
		Answer(() =>
		{
			if (wasInRoom)
				SendMonoMessage("OnLeftRoom");
			SendMonoMessage("OnDisconnectedFromPhoton");
		});
	}

	// The client joins the lobby by itself after connecting and after leaving a room; this joins it when it is not in it.
	public static bool JoinLobby()
	{
		if (!connected || inRoom || insideLobby)
			return false;
		Answer(JoinLobbyAnswer);
		return true;
	}

	// The server holds no other rooms, so the room is made here and this client is its first actor and master.
	public static bool JoinOrCreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
	{
		if (!connected || inRoom)
		{
			Debug.LogError("JoinOrCreateRoom failed. Client is not on Master Server or not yet ready to call operations.");
			return false;
		}
		Answer(() =>
		{
			if (!connected || inRoom)
				return;
			UseNextTargets();
			insideLobby = false;
			room = new Room(roomName, roomOptions);
			player.ID = ++lastActorNumber;
			networkingPeer.mActors[player.ID] = player;
			room.MasterClientId = player.ID;
			SendMonoMessage("OnCreatedRoom");
			SendMonoMessage("OnJoinedRoom");
		});
		return true;
	}

	// After the room the client is back on the master server and in the lobby again.
	public static bool LeaveRoom(bool becomeInactive = true)
	{
		if (!inRoom)
			return false;
		LeaveRoomNow();
		Answer(() =>
		{
			SendMonoMessage("OnLeftRoom");
			if (connected)
				Answer(JoinLobbyAnswer);
		});
		return true;
	}

	public static bool SetMasterClient(PhotonPlayer masterClientPlayer)
	{
		if (!isMasterClient || masterClientPlayer == null || !networkingPeer.mActors.ContainsKey(masterClientPlayer.ID))
			return false;
		SwitchMaster(masterClientPlayer);
		return true;
	}

	public static void LoadLevel(string levelName)
	{
		UnityEngine.SceneManagement.SceneManager.LoadScene(levelName);
	}

	public static bool FindFriends(string[] friendsToFind)
	{
		if (!connected)
			return false;
		Answer(() =>
		{
			Friends = new List<FriendInfo>();
			foreach (string id in friendsToFind)
			{
				PhotonPlayer found = inRoom ? networkingPeer.mActors.Values.FirstOrDefault(p => p.UserId == id) : (player.UserId == id ? player : null);
				Friends.Add(new FriendInfo { UserId = id, IsOnline = found != null, Room = found != null && inRoom ? room.Name : string.Empty });
			}
			SendMonoMessage("OnUpdatedFriendList");
		});
		return true;
	}

	// ---- instantiation ----

	public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, byte group, object[] data)
	{
		if (!inRoom)
		{
			Debug.LogError("Failed to Instantiate prefab: " + prefabName + ". Client should be in a room.");
			return null;
		}
		return InstantiateFor(player.ID, prefabName, position, rotation, group, data);
	}

	// Scene objects belong to the room (owner 0); only the master client makes them.
	public static GameObject InstantiateSceneObject(string prefabName, Vector3 position, Quaternion rotation, byte group, object[] data)
	{
		if (!isMasterClient)
		{
			Debug.LogError("Failed to InstantiateSceneObject prefab: " + prefabName + ". Client is not the MasterClient in this room.");
			return null;
		}
		return InstantiateFor(0, prefabName, position, rotation, group, data);
	}

	private static GameObject InstantiateFor(int ownerId, string prefabName, Vector3 position, Quaternion rotation, byte group, object[] data)
	{
		GameObject go;
		if (PrefabPool != null)
		{
			go = PrefabPool.Instantiate(prefabName, position, rotation);
		}
		else
		{
			GameObject prefab;
			if (!PrefabCache.TryGetValue(prefabName, out prefab) || prefab == null)
			{
				prefab = Resources.Load<GameObject>(prefabName);
				if (prefab != null)
					PrefabCache[prefabName] = prefab;
			}
			go = prefab == null ? null : (GameObject)UnityEngine.Object.Instantiate(prefab, position, rotation);
		}
		if (go == null)
		{
			Debug.LogError("Failed to Instantiate prefab: " + prefabName + ".");
			return null;
		}

		PhotonView[] views = go.GetComponentsInChildren<PhotonView>(true);
		if (views.Length == 0)
			views = new[] { go.AddComponent<PhotonView>() };
		int instantiationId = 0;
		foreach (PhotonView view in views)
		{
			view.ownerId = ownerId;
			view.viewID = AllocateViewID(ownerId);
			if (instantiationId == 0)
				instantiationId = view.viewID;
			view.instantiationId = instantiationId;
			view.instantiationData = data;
			view.group = group;
		}
		if (!go.activeSelf)
			go.SetActive(true);
		go.SendMessage("OnPhotonInstantiate", new PhotonMessageInfo(player, time, views[0]), SendMessageOptions.DontRequireReceiver);
		return go;
	}

	// View ids are owner * 1000 plus a number from 1 to 999 that is not in use.
	private static int AllocateViewID(int ownerId)
	{
		int last;
		lastViewNumbers.TryGetValue(ownerId, out last);
		for (int i = 1; i < 1000; i++)
		{
			int number = (last + i - 1) % 999 + 1;
			if (PhotonView.Find(ownerId * 1000 + number) == null)
			{
				lastViewNumbers[ownerId] = number;
				return ownerId * 1000 + number;
			}
		}
		throw new InvalidOperationException("No free view id for actor " + ownerId);
	}

	public static void Destroy(GameObject targetGo)
	{
		if (targetGo == null)
			return;
		PhotonView view = targetGo.GetComponent<PhotonView>();
		if (view != null && !view.isMine)
		{
			Debug.LogError("Failed to 'network-remove' GameObject. Client is neither owner nor masterClient taking over for owner who left: " + view);
			return;
		}
		RemoveInstance(targetGo);
	}

	private static void RemoveInstance(GameObject go)
	{
		foreach (PhotonView view in go.GetComponentsInChildren<PhotonView>(true))
			view.viewID = 0;
		if (PrefabPool != null)
			PrefabPool.Destroy(go);
		else
			UnityEngine.Object.Destroy(go);
	}

	// ---- events ----

	public static bool RaiseEvent(byte eventCode, object eventContent, bool sendReliable, RaiseEventOptions options)
	{
		if (!inRoom)
		{
			Debug.LogWarning("RaiseEvent() failed. Your event is not being sent! Check if your are in a Room.");
			return false;
		}
		return RaiseEventFrom(player, eventCode, eventContent, options);
	}

	// For the host and tests: an event as another actor of the room sends it.
	public static bool RaiseEventAs(PhotonPlayer sender, byte eventCode, object eventContent, RaiseEventOptions options)
	{
		if (!inRoom || sender == null || !networkingPeer.mActors.ContainsKey(sender.ID))
			return false;
		return RaiseEventFrom(sender, eventCode, eventContent, options);
	}

	// The room's plugin sees every event; this client gets it when it is among the receivers.
	private static bool RaiseEventFrom(PhotonPlayer sender, byte eventCode, object content, RaiseEventOptions options)
	{
		options = options ?? new RaiseEventOptions();
		bool toLocal;
		if (options.TargetActors != null)
			toLocal = Array.IndexOf(options.TargetActors, player.ID) >= 0;
		else if (options.Receivers == ReceiverGroup.All)
			toLocal = true;
		else if (options.Receivers == ReceiverGroup.MasterClient)
			toLocal = isMasterClient;
		else
			toLocal = sender != player;
		Room target = room;
		int senderId = sender.ID;
		if (toLocal)
			Answer(() => { if (room == target) DeliverEvent(eventCode, content, senderId); });
		Answer(() => { if (room == target) target.Plugin.OnRaiseEvent(senderId, eventCode, content); });
		return true;
	}

	// An event from the server (sender 0) to the given actors, or to all when none are given.
	internal static void SendServerEvent(Room from, byte eventCode, object content, int[] targetActors)
	{
		if (room != from || (targetActors != null && Array.IndexOf(targetActors, player.ID) < 0))
			return;
		Answer(() => { if (room == from) DeliverEvent(eventCode, content, 0); });
	}

	private static void DeliverEvent(byte eventCode, object content, int senderId)
	{
		if (OnEventCall != null)
			OnEventCall(eventCode, content, senderId);
	}

	// ---- other actors (host and tests) ----

	public static PhotonPlayer AddRemotePlayer(string nickName, Hashtable properties)
	{
		if (!inRoom)
			throw new InvalidOperationException("AddRemotePlayer needs a room.");
		var remote = new PhotonPlayer(false, ++lastActorNumber, nickName);
		if (properties != null)
			remote.CustomProperties.Merge(properties);
		networkingPeer.mActors[remote.ID] = remote;
		Answer(() => SendMonoMessage("OnPhotonPlayerConnected", remote));
		return remote;
	}

	// The actor leaves: its objects go, and the lowest remaining actor becomes master if it was.
	public static void RemoveRemotePlayer(PhotonPlayer remote)
	{
		if (!inRoom || remote == null || remote.IsLocal || !networkingPeer.mActors.Remove(remote.ID))
			return;
		foreach (PhotonView view in PhotonView.All())
			if (view != null && view.viewID != 0 && view.ownerId == remote.ID && view.instantiationId != 0)
				RemoveInstance(view.gameObject);
		Answer(() => SendMonoMessage("OnPhotonPlayerDisconnected", remote));
		if (room.MasterClientId == remote.ID)
			SwitchMaster(networkingPeer.mActors.Values.OrderBy(p => p.ID).First());
	}

	// ---- internals ----

	private static void SwitchMaster(PhotonPlayer newMaster)
	{
		room.MasterClientId = newMaster.ID;
		Answer(() => SendMonoMessage("OnMasterClientSwitched", newMaster));
	}

	private static void JoinLobbyAnswer()
	{
		if (!connected || inRoom)
			return;
		insideLobby = true;
		SendMonoMessage("OnJoinedLobby");
	}

	// Leaving drops the room and the objects instantiated in it, as PUN cleans up.
	private static void LeaveRoomNow()
	{
		foreach (PhotonView view in PhotonView.All())
			if (view != null && view.viewID != 0 && view.instantiationId != 0)
				RemoveInstance(view.gameObject);
		room = null;
		networkingPeer.mActors.Clear();
		player.ID = -1;
	}

	private static void UseNextTargets()
	{
		if (NextSendMonoMessageTargets != null)
		{
			SendMonoMessageTargets = NextSendMonoMessageTargets;
			NextSendMonoMessageTargets = null;
		}
		if (NextOnEventCall != null)
		{
			OnEventCall = NextOnEventCall;
			NextOnEventCall = null;
		}
	}

	internal static void SendPropertiesChanged(PhotonPlayer target, Hashtable changed)
	{
		Answer(() => SendMonoMessage("OnPhotonPlayerPropertiesChanged", new object[] { target, changed }));
	}

	internal static void SendRoomPropertiesChanged(Room target, Hashtable changed)
	{
		Answer(() => { if (room == target) SendMonoMessage("OnPhotonCustomRoomPropertiesChanged", changed); });
	}

	// A callback by name to the message targets, or to every active MonoBehaviour when there are none.
	internal static void SendMonoMessage(string methodName, object parameter = null)
	{
		IEnumerable<GameObject> targets = SendMonoMessageTargets != null
			? SendMonoMessageTargets.ToArray()
			: UnityEngine.Object.FindObjectsOfType<UnityEngine.MonoBehaviour>().Select(b => b.gameObject).Distinct().ToArray();
		foreach (GameObject go in targets)
			if (go != null && go.activeInHierarchy)
				go.SendMessage(methodName, parameter, SendMessageOptions.DontRequireReceiver);
	}

	internal static void Answer(Action answer)
	{
		if (handler == null)
		{
			var go = new GameObject("PhotonMono");
			go.hideFlags = HideFlags.HideInHierarchy;
			handler = go.AddComponent<PhotonHandler>();
			UnityEngine.Object.DontDestroyOnLoad(go);
		}
		answers.Enqueue(answer);
	}

	internal static int QueuedAnswers { get { return answers.Count; } }

	// Runs the answers queued before this frame; those they queue wait for the next one.
	internal static void RunAnswers()
	{
		for (int n = answers.Count; n > 0 && isMessageQueueRunning; n--)
			answers.Dequeue()();
	}

	// The handler is gone only when the engine is reset: everything starts afresh.
	internal static void OnHandlerDestroyed(PhotonHandler destroyed)
	{
		if (handler != null && handler != destroyed)
			return;
		handler = null;
		answers.Clear();
		room = null;
		networkingPeer.mActors.Clear();
		networkingPeer.loadingLevelAndPausedNetwork = false;
		connectionState = ConnectionState.Disconnected;
		insideLobby = false;
		player = new PhotonPlayer(true, -1, string.Empty);
		lastActorNumber = 0;
		lastViewNumbers.Clear();
		OnEventCall = NextOnEventCall = null;
		SendMonoMessageTargets = NextSendMonoMessageTargets = null;
		PrefabPool = null;
		PrefabCache.Clear();
		Friends = null;
		isMessageQueueRunning = true;
		PhotonView.Clear();
	}
}

// The hidden object that gives the in-process server its turn in every frame.
public class PhotonHandler : UnityEngine.MonoBehaviour
{
	void Update()
	{
		PhotonNetwork.RunAnswers();
	}

	void OnDestroy()
	{
		PhotonNetwork.OnHandlerDestroyed(this);
	}
}

public class NetworkingPeer
{
	public readonly Dictionary<int, PhotonPlayer> mActors = new Dictionary<int, PhotonPlayer>();
	public bool loadingLevelAndPausedNetwork;
	public int DisconnectTimeout = 10000;

	// Answers waiting for the client's next frame.
	public int QueuedIncomingCommands { get { return PhotonNetwork.QueuedAnswers; } }

	// Requests reach the in-process server at once, so nothing waits to go out.
	public int QueuedOutgoingCommands { get { return 0; } }

	public bool Service()
	{
		return false;
	}
}
