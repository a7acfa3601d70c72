/*
 * Drives the matchmaking flow for a client: a socket.io connection to a matching server collects a
 * match, and Photon is then used to join a lobby room and a game room built from that match.
 * ConnectSocketMatching opens the socket. Once the socket reports connected, a matchingStart
 * request for the player's group is sent, guarded by a 5 second timeout coroutine. The server's
 * matchingInfoChanged events rebuild curMatchingInfo. When a ready match passes the size checks,
 * optional ticket use runs and ConnectSocketMatchMaking connects to the Photon master and closes
 * the socket. CreateOrJoinLobbyRoom and CreateOrJoinGameRoom later turn curMatchingInfo into room
 * options, while the shared flags isStartedMatching and bStartMatching block duplicate starts and
 * late cancel or update events.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using socket.io;

using JsonFx.Json;
using ExitGames.Client.Photon;

using Object = UnityEngine.Object;
using Debug = UnityEngine.Debug;

/// <summary>
/// Matchmaking state lives in this single instance; Init must run before GetCallBack or any room
/// creation, because callbackLists is only built there.
/// </summary>
public class LFMatchMakingManager : Singleton<LFMatchMakingManager>
{
	/// <summary>
	/// Passed as the game version to ConnectToMaster; Photon keeps clients with different version
	/// strings apart.
	/// </summary>
	public static string gameVersion = "6";
	public static string photonAppID = "YOUR_PHOTON_APP_ID";

	private string userName = string.Empty;
	/// <summary>
	/// Setting UserName also writes the Photon player's UserId, so the two stay in step; assign
	/// through the property rather than the field.
	/// </summary>
	public string UserName
	{
		get { return userName; }
		set 
		{
			userName = value; 
			PhotonNetwork.player.UserId = userName;
		}
	}

	private string nickName = string.Empty;
	/// <summary>
	/// Setting NickName also writes the Photon player's NickName, in the same way as UserName.
	/// </summary>
	public string NickName
	{
		get { return nickName; }
		set
		{
			nickName = value;
			PhotonNetwork.player.NickName = nickName;
		}
	}

	public string charName = string.Empty;
	/// <summary>
	/// Maps each callback type to its instance; it is filled by Init and read by GetCallBack.
	/// </summary>
	private Dictionary<Type, LFNetworkCallBack> callbackLists;

	public LFGameManager.GameMode curGameMode = LFGameManager.GameMode.Story;
	public bool curTeamMode = false;
	public LFMATCHINGUSERTYPE curMatingUserType = LFMATCHINGUSERTYPE.U3VS3;

	/// <summary>
	/// Match result from the matching server, rebuilt by OnRecvMatchingInfoChanged and read by the
	/// room-creation methods; null means no match is held.
	/// </summary>
	public LFMatchMakingResponse curMatchingInfo = null;
	
	public string episodeCode = "ep1";
	public EPISODEDIFFICULTY episodeDifficulty = EPISODEDIFFICULTY.normal;
	/// <summary>
	/// Tickets spent when a Story match becomes ready; 0 skips ticket use.
	/// </summary>
	public int episodeTicketCount = 0;

	public const string PhotonTestServerAddress = "10.70.16.221";
	public const string PhotonTestServerAddress2 = "10.113.214.46";
	public const int PhotonTestPort = 4530;

	/// <summary>
	/// When true, lobby and game rooms size MaxPlayers to the actual matched player count instead
	/// of type times 3.
	/// </summary>
	protected bool isTestConnecting = false;

	public int curMapIndex = 0;
	public bool isJsonGameRoom = false;
	bool forceMatching = false;
	/// <summary>
	/// True from the lobby join request until the game room join request.
	/// </summary>
	public bool isLobbyConnect = false;
	public bool isGroupMatching = false;
	protected string groupRoomName = string.Empty;
	/// <summary>
	/// Set once a ready match is accepted; from then on matchingInfoChanged and cancel events are
	/// ignored, so they cannot tear down the hand-off to Photon.
	/// </summary>
	protected bool bStartMatching = false;

	public void Init()
	{
		bStartMatching = false;

		if (PhotonNetwork.SendMonoMessageTargets == null)
		{
			PhotonNetwork.SendMonoMessageTargets = new HashSet<GameObject>();
		}
		PhotonNetwork.SendMonoMessageTargets.Clear();
		PhotonNetwork.SendMonoMessageTargetType = typeof(LFNetworkCallBack);

		if (PhotonNetwork.connected || 
			PhotonNetwork.connecting)
		{
			PhotonNetwork.Disconnect();
		}

		if (callbackLists == null)
		{
			callbackLists = new Dictionary<Type, LFNetworkCallBack>();
		}
		// Cleared before adding, because Dictionary.Add throws on a duplicate key when Init runs a
		// second time.
		callbackLists.Clear();

        callbackLists.Add(typeof(LFMatchMakingCallback), 
            LFNetworkCallBack.CreateOrGetCallback<LFMatchMakingCallback>());

        callbackLists.Add(typeof(LFLobbyRoomCallBack), 
			LFNetworkCallBack.CreateOrGetCallback<LFLobbyRoomCallBack>());

		callbackLists.Add(typeof(LFGameRoomCallBack),
			LFNetworkCallBack.CreateOrGetCallback<LFGameRoomCallBack>());

		callbackLists.Add(typeof(LFTeamMatchMakingCallback),
			LFNetworkCallBack.CreateOrGetCallback<LFTeamMatchMakingCallback>());

		curGameMode = LFGameManager.GameMode.Story;
		curTeamMode = false;
		curMatingUserType = LFMATCHINGUSERTYPE.U3VS3;
		curMatchingInfo = null;
		isTestConnecting = false;
		forceMatching = false;
		curMapIndex = 0;
		isJsonGameRoom = false;
		forceMatching = false;

		isLobbyConnect = false;
		isGroupMatching = false;
		groupRoomName = string.Empty;

		episodeCode = "ep1";
		episodeDifficulty = EPISODEDIFFICULTY.normal;
		episodeTicketCount = 0;

		// Any socket left from an earlier matching attempt is closed as well.
		DisconnectMatchingSocket();
	}

	/// <summary>
	/// Maps the server's type and subtype pair to a mode, and only teambattle looks at subtype. For
	/// example, teambattle with squad gives Squad, teambattle with an empty subtype gives
	/// TeamBattle, and an unknown type gives None.
	/// </summary>
	public static LFGameManager.GameMode GetModeFromRoomType(string roomtype, string subtype)
	{
		switch (roomtype)
		{
			case "teambattle":
				if (subtype == "squad")
					return LFGameManager.GameMode.Squad;
				return LFGameManager.GameMode.TeamBattle;

			case "survival":
				return LFGameManager.GameMode.Survival;

			case "story":
				return LFGameManager.GameMode.Story;
		}

		return LFGameManager.GameMode.None;
	}

	/// <summary>
	/// Turns a mode into the name used for it. With usesubtype false, Squad reports its base type
	/// teambattle, which is the form ConnectSocketMatching uses as socket path and packet type.
	/// Unlisted modes give an empty string.
	/// </summary>
	public static string GetModeName(LFGameManager.GameMode mode, bool usesubtype = true)
	{
		switch (mode)
		{
			case LFGameManager.GameMode.TeamBattle:
				return "teambattle";

			case LFGameManager.GameMode.Survival:
				return "survival";

			case LFGameManager.GameMode.Soccer:
				return "soccer";

			case LFGameManager.GameMode.Story:
				return "story";

			case LFGameManager.GameMode.Squad:
				if (usesubtype) return "squad";
				return "teambattle";
		}

		return string.Empty;
	}

	/// <summary>
	/// Names the server-side rule plugin for the game room; an unlisted mode gives an empty plugin
	/// name.
	/// </summary>
	public static string GetPluginName(LFGameManager.GameMode mode)
	{
		switch (mode)
		{
			case LFGameManager.GameMode.TeamBattle:
				return "TeamBattleRulePlugin";

			case LFGameManager.GameMode.Survival:
				return "SurvivalRulePlugin";

			case LFGameManager.GameMode.Soccer:
				return "SoccerRulePlugin";

			case LFGameManager.GameMode.Story:
				return "StoryRulePlugin";

			case LFGameManager.GameMode.Squad:
				return "SquadRulePlugin";
		}

		return string.Empty;
	}

	/// <summary>
	/// Returns the registered callback of type T, or null when none is registered; callbackLists
	/// must already exist, so Init has to run first.
	/// </summary>
	public T GetCallBack<T>() where T : LFNetworkCallBack
	{
		if (callbackLists.ContainsKey(typeof(T)))
		{
			return callbackLists[typeof(T)] as T;
		}
		return null;
	}

    /// <summary>
    /// Hands a ready match over from the matching socket to Photon. It does nothing if Photon is
    /// already connected or connecting, or if the matchmaking callback is missing. Otherwise it
    /// activates that callback, pushes uuid and names to the Photon player, reloads user settings
    /// from LFUserData for the current mode, and calls ConnectToMaster with the server manager's
    /// address and port.
    /// </summary>
    void ConnectSocketMatchMaking()
    {
        if (PhotonNetwork.connected || PhotonNetwork.connecting)
            return;

        LFMatchMakingCallback cbk = GetCallBack<LFMatchMakingCallback>();
        if (cbk == null)
            return;

		MonoSingleton<LFSocketManager>.Instance.SendSetStateForGameStart(OnReceiveSetStateForGameStart);

		cbk.ActiveCallback();
		isJsonGameRoom = false;
		isTestConnecting = false;
		forceMatching = false;

		ExitGames.Client.Photon.Hashtable customProperties = new ExitGames.Client.Photon.Hashtable();
		customProperties["uuid"] = userName;
		PhotonNetwork.player.UserId = userName;
		PhotonNetwork.player.NickName = nickName;
		
		PhotonNetwork.player.SetCustomProperties(customProperties);

		isGroupMatching = false;
		groupRoomName = string.Empty;
		// Team mode is true for TeamBattle and Squad only.
		bool isTeamMode = false;
		if (Singleton<LFMatchMakingManager>.Instance.curGameMode == LFGameManager.GameMode.TeamBattle ||
			Singleton<LFMatchMakingManager>.Instance.curGameMode == LFGameManager.GameMode.Squad)
			isTeamMode = true;

		Singleton<LFMatchMakingManager>.Instance.UserName = Singleton<LFUserData>.Instance.GetUuid();
		Singleton<LFMatchMakingManager>.Instance.NickName = Singleton<LFUserData>.Instance.UserInfoV2.Nickname;
		Singleton<LFMatchMakingManager>.Instance.charName = string.Empty;
		Singleton<LFMatchMakingManager>.Instance.curTeamMode = isTeamMode;
		Singleton<LFMatchMakingManager>.Instance.curMapIndex = 0;
		Singleton<LFMatchMakingManager>.Instance.curMatingUserType = LFMATCHINGUSERTYPE.U3VS3;

		string serverip = LFGameManager.ServerManager.PhotonServerAddress;
		int port = LFGameManager.ServerManager.PhotonPort;

		PhotonNetwork.ConnectToMaster(
			serverip,
			port,
			photonAppID,
			gameVersion);

		// Clears the matching flag so that a later ConnectSocketMatching call can start again.
		isStartedMatching = false;

		MonoSingleton<LFSocketManager>.Instance.SendSetStateForGameStart(OnReceiveSetStateForGameStart);

		// The matching socket is closed after ConnectToMaster has been issued, so no further
		// matchingInfoChanged events arrive.
		DisconnectMatchingSocket();
	}

	void OnReceiveSetStateForGameStart(string msg)
	{
		Debug.Log(msg);
	}

    /// <summary>
    /// Joins or creates a shared Photon room run by MatchMakingPlugin. Without group matching, the
    /// name is built from the mode, for example Survival gives survival_matching_001, so all
    /// players of one mode meet in one room. With group matching, the stored groupRoomName is used.
    /// </summary>
    public void JoinMatchMakingRoom()
    {
        string roomName;
        if (isGroupMatching)
        {
            roomName = groupRoomName;
        }
        else
        {
            roomName = GetModeName(curGameMode) + "_matching_001";
        }
       
        RoomOptions options = new RoomOptions();
        // 0 leaves the room size open in Photon; group matching overrides it below.
        options.MaxPlayers = 0;
        options.Plugins = new string[]
        {
            "MatchMakingPlugin"
        };

        options.CustomRoomProperties = new ExitGames.Client.Photon.Hashtable();
        options.CustomRoomProperties.Add("mode", GetModeName(curGameMode));
        options.CustomRoomProperties.Add("matching", isGroupMatching ? 1 : 0);
        options.CustomRoomProperties.Add("players", isGroupMatching ? 3 : 6);

        if (isGroupMatching)
        {
			// A group room holds exactly the group's member count, cast to byte, and repeats that
			// count as the MaxPlayer property.
			options.MaxPlayers = (byte)MonoSingleton<LFSocketManager>.Instance.groupData.groupMembers.Count;
			options.CustomRoomProperties.Add("MaxPlayer", options.MaxPlayers);
        }

        ExitGames.Client.Photon.Hashtable customProperties = new ExitGames.Client.Photon.Hashtable();
        customProperties.Add("uuid", userName);
        customProperties.Add("token", Singleton<LFUserData>.Instance.Token);
        customProperties.Add("user_point", Singleton<LFUserData>.Instance.UserInfoV2.UserPoint);
        PhotonNetwork.player.UserId = userName;
        PhotonNetwork.player.NickName = nickName;
        PhotonNetwork.player.SetCustomProperties(customProperties);

        PhotonNetwork.JoinOrCreateRoom(roomName, options, null);
    }

    /// <summary>
    /// Builds the lobby room for the held match and joins it. Returns false, with no side effects,
    /// when there is no match or no lobby callback. The room name is the matched room name plus
    /// _lobby, so every matched player computes the same name.
    /// </summary>
    public bool CreateOrJoinLobbyRoom()
    {
        if (curMatchingInfo == null)
            return false;

        LFMatchMakingResponse.Data roomInfo = curMatchingInfo.data;

        LFLobbyRoomCallBack cbk = GetCallBack<LFLobbyRoomCallBack>();
        if (cbk == null)
            return false;

        RoomOptions options = new RoomOptions();
        int type = roomInfo.GetPropertyInt("type");
        options.Plugins = new string[]
        {
            "LobbyRulePlugin"
        };
        // Room size is the match's type property times 3, for example type 2 gives 6 seats; test
        // connections size the room to the players actually matched.
        options.MaxPlayers = (byte)(type * 3);
        if (isTestConnecting)
        {
            options.MaxPlayers = (byte)roomInfo.players.Count;
        }

        options.CustomRoomProperties = new ExitGames.Client.Photon.Hashtable();
        // Server properties are copied first. The keys gamemode, mapindex and playercount are
        // added after them, as is data, so none of these may already be present, because
        // Hashtable.Add throws on a duplicate key.
        foreach(var item in roomInfo.properties)
        {
            options.CustomRoomProperties.Add(item.Key, item.Value);
        }
        options.CustomRoomProperties.Add("gamemode", (int)curGameMode);
        options.CustomRoomProperties.Add("mapindex", curMapIndex);
        options.CustomRoomProperties.Add("playercount", roomInfo.players.Count);

        // The whole player list travels as one JSON string in the data room property.
        string json = JsonFx.Json.JsonWriter.Serialize(roomInfo.players);
        options.CustomRoomProperties.Add("data", json);

        // Player data is handed to lobbyToGameData before the join request.
        LFGameManager.lobbyToGameData.SetPlayerData(curMatchingInfo);

        cbk.ActiveCallback();        

        ExitGames.Client.Photon.Hashtable customProperties = new ExitGames.Client.Photon.Hashtable();
        customProperties["uuid"] = userName;
        customProperties["token"] = Singleton<LFUserData>.Instance.Token;
        customProperties["useridx"] = Singleton<LFUserData>.Instance.GetUuid();
        PhotonNetwork.player.UserId = userName;
        PhotonNetwork.player.NickName = nickName;
        PhotonNetwork.player.SetCustomProperties(customProperties);


		isLobbyConnect = true;

		PhotonNetwork.JoinOrCreateRoom(
			roomInfo.roomName + "_lobby",
            options, TypedLobby.Default);
        return true;
    }

    /// <summary>
    /// Builds the game room the same way as the lobby room, with these differences: the plugin is
    /// chosen by mode, the name suffix is _game, an EmptyRoomTTL property of 10 is added, and
    /// isLobbyConnect is cleared.
    /// </summary>
    public bool CreateOrJoinGameRoom()
    {
        if (curMatchingInfo == null)
            return false;

        LFMatchMakingResponse.Data roomInfo = curMatchingInfo.data;

        LFGameRoomCallBack cbk = GetCallBack<LFGameRoomCallBack>();
        if (cbk == null)
            return false;

        RoomOptions options = new RoomOptions();
        int type = roomInfo.GetPropertyInt("type");
        options.MaxPlayers = (byte)(type * 3); 
        options.Plugins = new string[]
        {
            GetPluginName(curGameMode),
        };
        if (isTestConnecting)
        {
            options.MaxPlayers = (byte)roomInfo.players.Count;
        }

        options.CustomRoomProperties = new ExitGames.Client.Photon.Hashtable();

        foreach (var item in roomInfo.properties)
        {
            options.CustomRoomProperties.Add(item.Key, item.Value);
        }
        options.CustomRoomProperties.Add("gamemode", (int)curGameMode);
        options.CustomRoomProperties.Add("mapindex", curMapIndex);
        options.CustomRoomProperties.Add("playercount", roomInfo.players.Count);
        options.CustomRoomProperties.Add("EmptyRoomTTL", 10);

        string json = JsonFx.Json.JsonWriter.Serialize(roomInfo.players);
        options.CustomRoomProperties.Add("data", json);

        LFGameManager.lobbyToGameData.SetPlayerData(curMatchingInfo);

        cbk.ActiveCallback();

        isLobbyConnect = false;

        PhotonNetwork.JoinOrCreateRoom(
            roomInfo.roomName + "_game",
            options, TypedLobby.Default);
        return true;
    }

    /// <summary>
    /// Leaves any current room before disconnecting; each step is skipped when it does not apply.
    /// </summary>
    public void Disconnect()
    {
        if (PhotonNetwork.inRoom)
        {
            PhotonNetwork.LeaveRoom(true);
        }
        if (PhotonNetwork.connected)
        {
            PhotonNetwork.Disconnect();
        }
    }

    /// <summary>
    /// Leaves the current room only when its name contains matching, as the names from
    /// JoinMatchMakingRoom do; otherwise it only logs. isJsonGameRoom is set either way.
    /// </summary>
    public void ConnectLobbyRoom()
    {
        if (PhotonNetwork.inRoom && PhotonNetwork.room.Name.Contains("matching"))
        {
            PhotonNetwork.LeaveRoom(true);
        }
        else
        {
            Debug.Log("Error ConnectMatchingRoom");
        }
        isJsonGameRoom = true;
    }

    /// <summary>
    /// Before leaving the lobby room, drops every matched player whose id is not in data from the
    /// players list and from both teams. For example, players 1, 2 and 3 with data [1, 3] removes
    /// player 2. curMatchingInfo must be set when the room name contains lobby.
    /// </summary>
    public void ConnectMatchedRoom(List<string> data) 
    {
        if (PhotonNetwork.inRoom && PhotonNetwork.room.Name.Contains("lobby"))
        {
            LFMatchMakingResponse.Data roomInfo = curMatchingInfo.data;

            // Removals are collected first so the players list is not changed while it is being
            // indexed.
            List<LFMatchPlayerInfo> RemovePlayerList = new List<LFMatchPlayerInfo>();

            for (int i = 0; i < roomInfo.players.Count; ++i)
            {
                bool bAlreadyExists = false;
                for (int j = 0; j < data.Count; ++j)
                {
                    if (roomInfo.players[i].id == data[j])
                    {
                        bAlreadyExists = true;
                        break;
                    }
                }
                if (!bAlreadyExists)
                    RemovePlayerList.Add(roomInfo.players[i]);
            }
            
            for (int i = 0; i < RemovePlayerList.Count; ++i)
			{
				// List.Remove on a team that lacks the player only returns false, so both teams
				// can be tried for each player.
				roomInfo.matching.A.Remove(RemovePlayerList[i]);
				roomInfo.matching.B.Remove(RemovePlayerList[i]);
				roomInfo.players.Remove(RemovePlayerList[i]);
			}

            PhotonNetwork.LeaveRoom(true);
        }
        else
        {
            Debug.Log("Error ConnectMatchingRoom");
        }
        isJsonGameRoom = true;
    }

    /// <summary>
    /// Same as the overload above, but leaves the lobby room without pruning any players.
    /// </summary>
    public void ConnectMatchedRoom()
    {
        if (PhotonNetwork.inRoom && PhotonNetwork.room.Name.Contains("lobby"))
        {
            PhotonNetwork.LeaveRoom(true);
        }
        else
        {
            Debug.Log("Error ConnectMatchingRoom");
        }
        isJsonGameRoom = true;
    }

    /// <summary>
    /// Handles the acknowledgement of matchingStart. It first stops all static coroutines, which
    /// cancels the pending timeout. Error 0 tells the UI that matching began. Any other code resets
    /// the flag, closes the socket and reports a localized message, with two codes mapped to master
    /// data keys.
    /// </summary>
    void OnReceiveSocketMsgStart(string content)
    {
        Debug.Log("OnReceiveStartMatching :" + content);

        StaticCoroutine.StopAllCoroutine();

        SC_Packet_StartMatching recvObj = SC_PacketBase.Deserialize<SC_Packet_StartMatching>(content);

        if (recvObj.error == "0")
		{
			LFMainUIScene.instance.SendMatchingMessage("OnStartMatching", string.Empty);
		}
		else
		{
			string name = string.Empty;
			switch (recvObj.error)
			{
				case "1000011": name = LFMasterData.Format("Alertpopup_bt_ng1"); break;
				case "1000012": name = LFMasterData.Format("Alertpopup_gr_ng1"); break;
				default: name = "Unknown Error : " + recvObj.error; break;
			}
			isStartedMatching = false;
			DisconnectMatchingSocket();
			LFMainUIScene.instance.SendMatchingMessage("OnStartMatchingError", name);
		}
	}

	/// <summary>
	/// Handles the acknowledgement of forceMatchingFinish; it only logs and cancels the timeout, so
	/// later progress arrives through matchingInfoChanged.
	/// </summary>
	void OnReceiveSocketMsg(string content)
	{
		Debug.Log("OnReceiveSocketMsg :" + content);

		StaticCoroutine.StopAllCoroutine();
	}

    /// <summary>
    /// Exits at once if matching is not running. Otherwise, after duration seconds it resets the
    /// flag, closes the socket and reports a timeout. Any acknowledgement or info-changed event
    /// that calls StopAllCoroutine before then cancels it.
    /// </summary>
    IEnumerator SocketMatchingTimeOutCo(float duration)
	{
		if (!isStartedMatching)
			yield break;

		yield return new WaitForSeconds(duration);
		isStartedMatching = false;
        DisconnectMatchingSocket();
        LFMainUIScene.instance.SendMatchingMessage("OnStartMatchingError",
			LFMasterData.Format("Alertpopup_bt_ng3", "-1", "matchingTimeOut"));

		StaticCoroutine.StopAllCoroutine();
    }

	/// <summary>
	/// True from the start request until a hand-off to Photon, an error, a timeout or a cancel;
	/// ConnectSocketMatching refuses to start while it is set.
	/// </summary>
	public bool isStartedMatching = false;

	/// <summary>
	/// Starts a matching attempt. The subtype is the episode code for Story, squad for Squad and
	/// empty otherwise. The mode name is taken without its subtype, so Squad connects and requests
	/// as teambattle with subtype squad. The actual request is sent later, from OnMatchingConnect.
	/// </summary>
	public void ConnectSocketMatching(LFGameManager.GameMode mode, string epcode = "ep1", EPISODEDIFFICULTY diff = EPISODEDIFFICULTY.normal)
	{
		if (isStartedMatching)
			return;
		isStartedMatching = true;
		bStartMatching = false;
		SetMatchingUserInfo(mode);

		Debug.Log("ConnectSocketMatching" + mode + ":" + curGameMode);
		
		string subtype = string.Empty;
		if (curGameMode == LFGameManager.GameMode.Story)
		{
			subtype = epcode;
		}
		else if (curGameMode == LFGameManager.GameMode.Squad)
		{
			subtype = "squad";
		}

		Debug.LogWarning("ConnectSocketMatching :" + GetModeName(curGameMode) + ":" + subtype);
		StaticCoroutine.StopAllCoroutine();
		matchingModeName = GetModeName(curGameMode, false);
		matchingSubType = subtype;
		// Difficulty is kept as its enum's integer and becomes the level suffix in
		// SendMatchingServer.
		matchingDiff = (int)diff;

		ConnectMatchingSocket();
		// A fresh 5 second timeout starts here; StopAllCoroutine above removed any earlier one.
		StaticCoroutine.BeginCoroutine(SocketMatchingTimeOutCo(5.0f));
    }

	/// <summary>
	/// Asks the server to finish matching now, using an empty room name. If the socket is not
	/// connected, the attempt ends with error -2; otherwise a new 5 second timeout waits for the
	/// result.
	/// </summary>
	public void ForceSocketMatchingStart()
	{
		if (!isStartedMatching)
			return;

		StaticCoroutine.StopAllCoroutine();
		if (!SendForceMatchingFinishServer(string.Empty, OnReceiveSocketMsg))
		{
			isStartedMatching = false;
			DisconnectMatchingSocket();
			LFMainUIScene.instance.SendMatchingMessage("OnStartMatchingError",
				LFMasterData.Format("Alertpopup_bt_ng3", "-2", "notconnect"));	
		}
		else
		{
			StaticCoroutine.BeginCoroutine(SocketMatchingTimeOutCo(5.0f));
		}
    }

	/// <summary>
	/// Closes the socket first, then OnRecvMatchingCancel tells the UI, unless Photon is already
	/// connected.
	/// </summary>
	public void CancelSocketMatching()
	{
		if (!isStartedMatching)
			return;

		DisconnectMatchingSocket();
        OnRecvMatchingCancel();
	}
	


	public void OnRecvMatchingStarted(string content)
	{
		Debug.LogWarning("OnRecvMatchingStarted" + content);
		isStartedMatching = true;
		LFMainUIScene.instance.SendMatchingMessage("OnStartMatching", string.Empty);
	}

	/// <summary>
	/// A server cancel is ignored once Photon is in use or a ready match was accepted, so a late
	/// cancel cannot undo the hand-off.
	/// </summary>
	public void OnRecvMatchingCanceled(string content)
	{
		if (PhotonNetwork.inRoom || 
			PhotonNetwork.connected || 
			PhotonNetwork.connecting ||
			bStartMatching)
		{
			Debug.Log("Already Get Matching Completed");
			return;
		}

        DisconnectMatchingSocket();
        OnRecvMatchingCancel();
	}

	public void OnRecvMatchingInfoChangedFromMatchingServer(string content)
	{
		Debug.LogWarning("OnRecvMatchingInfoChangedFromMatchingServer" + content);
		OnRecvMatchingInfoChanged(content);
    }

	/// <summary>
	/// Rebuilds curMatchingInfo from each matchingInfoChanged update; updates are dropped once
	/// Photon is in use or a ready match was accepted. A non-ready update only refreshes the UI. A
	/// ready update is size-checked by mode and announced with OnEndMatching. It is then handed to
	/// Photon, after tickets are spent for Story.
	/// </summary>
	public void OnRecvMatchingInfoChanged(string content)
	{
		if (PhotonNetwork.inRoom ||
			PhotonNetwork.connected ||
			PhotonNetwork.connecting)
		{
			return;
		}

		if (bStartMatching)
		{
			return;
		}
		
		// Cancels the pending timeout, since the server is answering.
		StaticCoroutine.StopAllCoroutine();
		isStartedMatching = true;
		Debug.Log("OnRecvMatchingInfoChanged :" + content);
		
		SC_Packet_MatchingInfoChanged recvObj = SC_PacketBaseListener.Deserialize<SC_Packet_MatchingInfoChanged>(content);

		bool isError = false;
		// isError ends true when this user's uuid is among the members; when it stays false the
		// user is no longer in the match, and matching is cancelled.
		for (int i = 0; i < recvObj.members.Length; ++i)
		{
			if (recvObj.members[i].user_id == Singleton<LFUserData>.Instance.GetUuid())
			{
				isError = true;
				break;
			}
		}

		if (!isError)
		{
			DisconnectMatchingSocket();
			OnRecvMatchingCancel();
			return;
		}
		
		// curMatchingInfo and its data are created on demand. Players, teams and score are
		// replaced on every update, while properties keep their earlier entries.
		if (curMatchingInfo == null)
			curMatchingInfo = new LFMatchMakingResponse();
		if (curMatchingInfo.data == null)
			curMatchingInfo.data = new LFMatchMakingResponse.Data();
		LFMatchMakingResponse.Data roomInfo = curMatchingInfo.data;
		
		roomInfo.roomName = recvObj.room_name;
		roomInfo.score = 0;
		roomInfo.players = new List<LFMatchPlayerInfo>();
		roomInfo.matching = new LFMatchTeamInfo();

		roomInfo.isReady = recvObj.is_ready ? 1 : 0;

		roomInfo.type = recvObj.type;
		roomInfo.subtype = recvObj.subtype;

		// The mode comes from the server's type and subtype rather than from the request, and it
		// overwrites curGameMode through SetMatchingUserInfo.
		LFGameManager.GameMode gameMode = GetModeFromRoomType(roomInfo.type, roomInfo.subtype);
		SetMatchingUserInfo(gameMode);
		
		if (!roomInfo.properties.ContainsKey("mode"))
		{
			roomInfo.properties.Add("mode", GetModeName(curGameMode));
		}
		else
		{
			roomInfo.properties["mode"] = GetModeName(curGameMode);
		}

		episodeCode = "ep1";
		episodeDifficulty = EPISODEDIFFICULTY.normal;
		episodeTicketCount = 0;

		// A Story subtype must have the form code_number; for example, ep2_1 gives episode ep2 and
		// difficulty 1. Without an underscore or a number, the Split index or int.Parse throws.
		// The ticket cost comes from master data and stays 0 if no entry exists.
		if (curGameMode == LFGameManager.GameMode.Story)
		{
			episodeCode = roomInfo.subtype.Split('_')[0];
			episodeDifficulty = (EPISODEDIFFICULTY)(int.Parse(roomInfo.subtype.Split('_')[1]));

			LFDBep_difficulty ep = LFMasterData.Instance.GetEpisodeDifficultyData(episodeCode, episodeDifficulty);
			if (ep != null)
			{
				episodeTicketCount = ep.difficulty_use_ticket;
			}
			Debug.Log("Matching Stroy:" + episodeCode + ":" + episodeDifficulty);
		}
		
		for (int i = 0; i < recvObj.members.Length; ++i)
		{
			LFMatchPlayerInfo matchPlayerInfo = new LFMatchPlayerInfo();
			matchPlayerInfo.id = recvObj.members[i].user_id;
			matchPlayerInfo.nick = matchPlayerInfo.id;
			matchPlayerInfo.score = 0;

			roomInfo.players.Add(matchPlayerInfo);

			// With at least two teams, a player found in teams[0] goes to A and one found in
			// teams[1] goes to B. A player in neither team defaults to A. For example, teams
			// [[1,2,3],[4,5,6]] put player 5 in B. With fewer teams, everyone goes to A and group
			// stays unset.
			if (recvObj.teams != null && recvObj.teams.Length > 1)
			{
				bool bEquip = true;
				for (int j = 0; j < 2; j++)
				{
					bool bInTeam = false;
					for (int k = 0; k < recvObj.teams[j].Length; k++)
					{
						if (recvObj.teams[j][k].user_id == matchPlayerInfo.id)
						{
							bInTeam = true;
							break;
						}
					}
					if (bInTeam)
					{
						bEquip = (j == 0) ? true : false;
						break;
					}
				}
				if (bEquip)
				{
					matchPlayerInfo.group = "A";
					roomInfo.matching.A.Add(matchPlayerInfo);
				}
				else
				{
					matchPlayerInfo.group = "B";
					roomInfo.matching.B.Add(matchPlayerInfo);
				}
			}
			else
			{
				roomInfo.matching.A.Add(matchPlayerInfo);
			}
		}

		// isReady 0 means the match is still filling up.
		if (roomInfo.isReady == 0)
		{
			LFMainUIScene.instance.SendMatchingMessage("OnUpdateMatching", string.Empty);
		}
		else
		{
			// Size limits by mode: Squad allows at most 6 members and 3 per team, Survival allows
			// 6 and Story allows 3, while TeamBattle has no check here. Each failure ends matching
			// with its own negative code.
			if (gameMode == LFGameManager.GameMode.Squad)
			{
				if (roomInfo.matching.A.Count + roomInfo.matching.B.Count > 6)
				{
					isStartedMatching = false;
					DisconnectMatchingSocket();
					LFMainUIScene.instance.SendMatchingMessage("OnStartMatchingError",
						LFMasterData.Format("Alertpopup_bt_ng3", "-3", "matchingdataerror"));
					return;
				}
				if (recvObj.members.Length > 6)
				{
					isStartedMatching = false;
					DisconnectMatchingSocket();
					LFMainUIScene.instance.SendMatchingMessage("OnStartMatchingError",
						LFMasterData.Format("Alertpopup_bt_ng3", "-4", "matchingdataerror"));
					return;
				}
				if (roomInfo.matching.A.Count > 3)
				{
					isStartedMatching = false;
					DisconnectMatchingSocket();
					LFMainUIScene.instance.SendMatchingMessage("OnStartMatchingError",
						LFMasterData.Format("Alertpopup_bt_ng3", "-5", "matchingdataerror"));
					return;
				}
				if (roomInfo.matching.B.Count > 3)
				{
					isStartedMatching = false;
					DisconnectMatchingSocket();
					LFMainUIScene.instance.SendMatchingMessage("OnStartMatchingError",
						LFMasterData.Format("Alertpopup_bt_ng3", "-6", "matchingdataerror"));
					return;
				}
			}
			else if (gameMode == LFGameManager.GameMode.Survival)
			{
				if (recvObj.members.Length > 6)
				{
					isStartedMatching = false;
					DisconnectMatchingSocket();
					LFMainUIScene.instance.SendMatchingMessage("OnStartMatchingError",
						LFMasterData.Format("Alertpopup_bt_ng3", "-7", "matchingdataerror"));
					return;
				}
			}		
			else if (gameMode == LFGameManager.GameMode.Story)
			{
				if (recvObj.members.Length > 3)
				{
					isStartedMatching = false;
					DisconnectMatchingSocket();
					LFMainUIScene.instance.SendMatchingMessage("OnStartMatchingError",
						LFMasterData.Format("Alertpopup_bt_ng3", "-8", "matchingdataerror"));
					return;
				}
			}
			
			// Each user_id must parse as an int here, or int.Parse throws.
			for (int i = 0; i < recvObj.members.Length; ++i)
			{
				Singleton<LFUserData>.Instance.GetRecentUserInfo(int.Parse(recvObj.members[i].user_id));
			}

			LFMainUIScene.instance.SendMatchingMessage("OnEndMatching", string.Empty);
			// From here on, later info-changed and cancel events are ignored.
			bStartMatching = true;

			// Story with a ticket cost spends tickets first, and only OnCompleteUseTicket
			// continues to Photon; other cases hand off at once.
			if (curGameMode == LFGameManager.GameMode.Story && episodeTicketCount > 0)
			{
				Singleton<LFUserData>.Instance.UseGameItem("ticket", episodeTicketCount, OnCompleteUseTicket, OnErrorUseTicket);
			}
			else
			{
				ConnectSocketMatchMaking();
			}
		}
	}

	private void OnCompleteUseTicket()
	{
		ConnectSocketMatchMaking();
	}

	/// <summary>
	/// A ticket failure clears both matching flags so that a new attempt can start, and shows a
	/// generic alert tagged UT001.
	/// </summary>
	private void OnErrorUseTicket(string code, string msg)
	{
		bStartMatching = false;
		isStartedMatching = false;
		Debug.Log("OnErrorUseTicket :" +  code + ":" + msg);
		DisconnectMatchingSocket();
		string strErrMsg = LFMasterData.Format("Alertpopup_bt_ng1") + "[UT001]";
		LFMainUIScene.instance.SendMatchingMessage("OnStartMatchingError", strErrMsg);
	}

	/// <summary>
	/// A cancel is ignored once Photon is connected or connecting. Otherwise it clears the flag and
	/// curMatchingInfo and tells the UI, but only when matching was running, so repeated cancels
	/// notify just once.
	/// </summary>
	private void OnRecvMatchingCancel()
	{
		if (PhotonNetwork.connected ||
			PhotonNetwork.connecting)
		{
			return;
		}

		if (!isStartedMatching)
			return;
		isStartedMatching = false;

		curMatchingInfo = null;
		LFMainUIScene.instance.SendMatchingMessage("OnCancelMatching", string.Empty);
	}

	/// <summary>
	/// Forwards a player disconnect to the active rule, and also to the UI scene when one exists.
	/// </summary>
	public void OnPhotonPlayerDisconnectedInLobby(PhotonPlayer otherPlayer)
	{
		LFGameManager.Instance.Rule.OnPhotonPlayerDisconnected(otherPlayer);
		if (LFGameManager.Instance.uiScene)
		{
			LFGameManager.Instance.uiScene.OnPhotonPlayerDisconnected(otherPlayer);
		}
	}

    /// <summary>
    /// Reloads uuid and nickname from LFUserData through the properties, so the Photon player
    /// follows. It then sets the mode, team mode (Squad or TeamBattle), map 0 and the 3 vs 3 user
    /// type.
    /// </summary>
    void SetMatchingUserInfo(LFGameManager.GameMode mode)
    {
		UserName = Singleton<LFUserData>.Instance.GetUuid();
        NickName = Singleton<LFUserData>.Instance.UserInfoV2.Nickname;
        charName = string.Empty;
        
        bool isTeamMode = mode == LFGameManager.GameMode.Squad || mode == LFGameManager.GameMode.TeamBattle ? true : false;

        curGameMode = mode;
        curTeamMode = isTeamMode;
        curMapIndex = 0;
        curMatingUserType = LFMATCHINGUSERTYPE.U3VS3;
	}


    

    /// <summary>
    /// Replaces any open socket. The URL is the server base, then the mode name as path, then a
    /// query with token and user id, for example the base plus
    /// teambattle?token=...&amp;user_id=.... Only connected is subscribed here; the other events
    /// are subscribed once the connection is up.
    /// </summary>
    void ConnectMatchingSocket()
	{
		DisconnectMatchingSocket();
		connectUrl = LFGameManager.ServerManager.MatchServerAddress;
        string server = string.Format("?token={0}&user_id={1}", Singleton<LFUserData>.Instance.Token, Singleton<LFUserData>.Instance.GetUuid());
		matchingSocket = Socket.Connect(connectUrl + matchingModeName + server);
		Debug.LogWarning("ConnectMatchingSocket " + connectUrl + matchingModeName);
		matchingSocket.On("connected", OnMatchingConnect);

	}

	protected string connectUrl = "http://10.127.146.187:3001/";

	Socket matchingSocket = null;

	/// <summary>
	/// Disconnects, destroys the socket's GameObject and nulls the field, so a second call does
	/// nothing.
	/// </summary>
	private void DisconnectMatchingSocket()
	{
		if (matchingSocket != null)
		{
			Socket.Disconnect(matchingSocket);
			Object.Destroy(matchingSocket.gameObject);
			matchingSocket = null;
		}
	}

	/// <summary>
	/// The other event handlers are registered only after the connection is up, and then the
	/// matchingStart request is sent.
	/// </summary>
	void OnMatchingConnect(string msg)
	{
		Debug.Log(string.Format("connected matching {0}", connectUrl));
		matchingSocket.On(SystemEvents.reconnect, OnMatchingReconnect);
		matchingSocket.On(SystemEvents.reconnecting, OnMatchingReconnecting);
		matchingSocket.On(SystemEvents.disconnect, OnMatchingDisconnect);
		matchingSocket.On("matchingInfoChanged", OnRecvMatchingInfoChanged);

		SendMatching();

	}

	/// <summary>
	/// Request parameters saved by ConnectSocketMatching for use once the socket connects.
	/// </summary>
	string matchingModeName = string.Empty;
	string matchingSubType = string.Empty;
	int matchingDiff;

    void SendMatching()
	{
		SendMatchingServer(matchingModeName, matchingSubType, matchingDiff, OnReceiveSocketMsgStart);
	}

	void OnMatchingReconnect(int num)
	{
		Debug.Log(string.Format("reconnect matching {0}", connectUrl));
	}

	void OnMatchingReconnecting(int num)
	{
		Debug.Log(string.Format("reconnecting matching {0}", connectUrl));
	}

	void OnMatchingDisconnect()
	{
		Debug.Log(string.Format("OnDisconnect Matching"));
	}

	/// <summary>
	/// Builds a matchingStart request listing every current group member with id and score, and
	/// emits it with ack. For Story the level is appended to the subtype, for example ep1 with
	/// level 2 gives ep1_2; other modes send epicode unchanged. Returns false if the socket is not
	/// connected.
	/// </summary>
	public bool SendMatchingServer(string mode, string epicode, int level, Action<string> ack)
	{
		if (matchingSocket.IsConnected == false)
			return false;

		CS_Packet_RequestMatching packet = CS_PacketBase.Create<CS_Packet_RequestMatching>();

		LFGroupData groupdata = MonoSingleton<LFSocketManager>.Instance.groupData;

		packet.group_id = groupdata.currentGroupId;
		packet.type = mode;
		
		if (mode == "story")
		{
			packet.subtype = epicode + "_" + level.ToString();
		}
		else
		{
			packet.subtype = epicode;
		}

		packet.members = new MatchingUserInfo[groupdata.groupMembers.Count];
		for (int i = 0; i < groupdata.groupMembers.Count; i++)
		{
			MatchingUserInfo info = new MatchingUserInfo();
			info.user_id = groupdata.groupMembers[i].userIdx;
			info.extra_data = new MatchingUserInfo.ExtraData();
			info.extra_data.score = groupdata.groupMembers[i].userScore;
			packet.members[i] = info;
		}

		string json = JsonFx.Json.JsonWriter.Serialize(packet);
		matchingSocket.EmitJson("matchingStart", json, ack);
		Debug.Log(json);
		return true;
	}

	
	/// <summary>
	/// Emits forceMatchingFinish for roomname; returns false if the socket is not connected, which
	/// ForceSocketMatchingStart treats as an error.
	/// </summary>
	public bool SendForceMatchingFinishServer(string roomname, Action<string> ack)
	{
		if (matchingSocket.IsConnected == false)
			return false;

		CS_Packet_ForceMatchingFinish packet = CS_PacketBase.Create<CS_Packet_ForceMatchingFinish>();
		packet.room_name = roomname;

		string json = JsonFx.Json.JsonWriter.Serialize(packet);
        matchingSocket.EmitJson("forceMatchingFinish", json, ack);
		Debug.Log(json);
		return true;
	}
}
