/*
 * Handles callbacks for the lobby room reached through matchmaking. After joining the Photon
 * lobby, it asks the match-making manager to create or join the room when curMatchingInfo is set.
 * On joining that room, it works out this player's slot index and team from the matched player
 * lists and picks a costume code with fallbacks. It then publishes these as player properties,
 * sets isLobbyConnect and starts the loading scene. OnNetworkEvent decodes incoming events by
 * LFGAMEPROTOCOLID and feeds the lobby rule, emoticon and actor managers. It also reacts to the
 * server-plugin commands "lobby_start" and "start". The region helpers wrap Util serialization of
 * plugin response envelopes.
 */
using System;
using UnityEngine;
using ExitGames.Client.Photon;
using JsonFx.Json;
using LFExtensionMethods;

/// <summary>
/// note:
/// Collection of some usefull methods and a Master- and LobbyCallback handler.
/// </summary>
/// MatchMaking을 통해 최초 접속되는 Lobby CallBack
public class LFLobbyRoomCallBack : LFNetworkCallBack
{
	public LFLobbyRoomCallBack()
	{
        
	}

    public override void OnInit()
    {
        base.OnInit();
    }

    public override void OnConnectedToMaster()
    {
        base.OnConnectedToMaster();

    }

    public override void OnConnectedToPhoton()
    {
        base.OnConnectedToPhoton();
    }

    public override void OnJoinedLobby()
    {
        base.OnJoinedLobby();

        // Without matching info the lobby is joined but no room request follows.
        if (Singleton<LFMatchMakingManager>.Instance.curMatchingInfo != null)
        {
            Singleton<LFMatchMakingManager>.Instance.CreateOrJoinGameRoom();
        }
    }

    public override void OnPhotonJoinRoomFailed(object[] codeAndMsg) // note: IN Loadbalancing demos, OnPhotonRandomJoinFail proved to be always called when the room is full or no rooms are available
    {
        base.OnPhotonJoinRoomFailed(codeAndMsg);

        Singleton<LFNetworkManager>.Instance.OnPhotonJoinRoomFailed(codeAndMsg);
    }

    public override void OnJoinedRoom()
    {
        base.OnJoinedRoom();
        
        // Everything below reads curMatchingInfo.data. When it is null, the method returns before
        // any player property is set and before loading starts.
        if( Singleton<LFMatchMakingManager>.Instance.curMatchingInfo == null){
            Debug.LogError("curmatchinginfo is null");
            return;
        }
    
        PhotonNetwork.player.NickName = Singleton<LFMatchMakingManager>.Instance.NickName;

        // note : 팀 결정.
        PunTeams.Team team = PunTeams.Team.none;

        // note : 플레이어 안카운트
        int playerIdx = 0;
        // Survival and Story use the flat players list, where the slot is the list position. Every
        // other mode uses the split matching.A and matching.B lists. The "mode" property is cast
        // to string for each comparison.
        if((string)Singleton<LFMatchMakingManager>.Instance.curMatchingInfo.data.properties["mode"] == LFMatchMakingManager.GetModeName(LFGameManager.GameMode.Survival)  ||
        (string)Singleton<LFMatchMakingManager>.Instance.curMatchingInfo.data.properties["mode"]== LFMatchMakingManager.GetModeName(LFGameManager.GameMode.Story))
        {
            var playerList = Singleton<LFMatchMakingManager>.Instance.curMatchingInfo.data.players;
            // If UserName is not in the list, playerIdx stays 0, so the player shares slot 0 with
            // the first entry.
            for(int i=0; i < playerList.Count; i++)
            {
                if(playerList[i].id == Singleton<LFMatchMakingManager>.Instance.UserName)
                {
                    playerIdx = i;
                    break;
                }
            }
                
            // In these two modes the team depends only on the mode: Survival gets none and Story
            // puts everyone on A.
            if((string)Singleton<LFMatchMakingManager>.Instance.curMatchingInfo.data.properties["mode"]== LFMatchMakingManager.GetModeName(LFGameManager.GameMode.Survival))
            {
                team = PunTeams.Team.none;
            }
            else if((string)Singleton<LFMatchMakingManager>.Instance.curMatchingInfo.data.properties["mode"]== LFMatchMakingManager.GetModeName(LFGameManager.GameMode.Story))
            {
                team = PunTeams.Team.A;
            }
        }
        else
        {
            // The two teams are interleaved into one slot sequence, with A on even slots and B on
            // odd slots. The search stops at the first match. If the user is in neither list, the
            // team stays none and the slot stays 0.
            for (int i = 0; i < 2; i++)
            {
                var originList = (i == 0) ? Singleton<LFMatchMakingManager>.Instance.curMatchingInfo.data.matching.A :
                                            Singleton<LFMatchMakingManager>.Instance.curMatchingInfo.data.matching.B;

                bool find = false;

                for (int k = 0; k < originList.Count; k++)
                {
                    if (originList[k].id == Singleton<LFMatchMakingManager>.Instance.UserName)
                    {
                        // note : A start 0, B start 1
                        team = (i == 0) ? PunTeams.Team.A : PunTeams.Team.B;
                        // For example, the third A member (k = 2) gets slot 4, and the second B
                        // member (k = 1) gets slot 3.
                        playerIdx = (k * 2) + ((i == 0) ? 0 : 1);

                        find = true;
                        break;
                    }
                }

                if (find)
                {
                    break;
                }
            }
        }

        Debug.Log("My Player:" + playerIdx + ":" + team.ToString());

        // The slot index, the nickname from user data and the team are published as player
        // properties, so other clients in the room can read them.
        PhotonNetwork.player.SetProperty("slotindex", playerIdx);
        PhotonNetwork.player.SetProperty("rplayername", Singleton<LFUserData>.Instance.UserInfoV2.Nickname);
        PhotonNetwork.player.SetTeam(team);

        string selectedCode = "lu_origin"; // 기본 코스튬 코드
        // The selected code is used only when it is set and the user owns it (GetCostumeInfoByCode
        // returns non-null). Otherwise the first owned costume is used. If the user owns none, the
        // "lu_origin" default stays.
        if(LFGameManager.selectCostumeCode == null || Singleton<LFUserData>.Instance.GetCostumeInfoByCode(LFGameManager.selectCostumeCode) == null)
        {
            if(Singleton<LFUserData>.Instance.CostumesV2.Count > 0)
            {
                selectedCode = Singleton<LFUserData>.Instance.CostumesV2[0].CostumeCode;
            }
        }
        else
        {
            selectedCode = LFGameManager.selectCostumeCode;
        }
      
        PhotonNetwork.player.SetProperty("costumecode", selectedCode);

        // The flag is set before the loading scene starts.
        Singleton<LFMatchMakingManager>.Instance.isLobbyConnect = true;

        LFGameManager.Instance.LoadingManager.LoadingSceneStart();
    }
    public override void OnPhotonRandomJoinFailed(object[] codeAndMsg) // note: IN Loadbalancing demos, OnPhotonRandomJoinFail proved to be always called when the room is full or no rooms are available
    {
        base.OnPhotonRandomJoinFailed(codeAndMsg);
        foreach(var o in codeAndMsg)
        {
            Debug.Log("o : " + o);
        }
        Debug.Log("방참가 실패. 그렇다면 방을 만들어야징. 방만들기 시작  Cloud");
        
    }

    public override void OnLeftRoom()
    {
        base.OnLeftRoom();
        Debug.Log("방에서 나왔습니다.  Cloud");
    }

    #region ServerPlugin
	/// <summary>
	/// Deserializes the whole response envelope; T selects the type of its data field.
	/// </summary>
	public LFServerPluginResHeader<T>  DeserializeToPluginHeader<T>(string str) where T : LFServerPluginResDataBase, new()
	{
		return Util.DeserializeFromStr<LFServerPluginResHeader<T>>(str);
	}

	/// <summary>
	/// Returns only the data field and drops the envelope's error, code, message and command.
	/// </summary>
	public T DeserializeToPluginData<T>(string str) where T : LFServerPluginResDataBase, new()
	{
		var serverRes = DeserializeToPluginHeader<T>(str);
		return serverRes.data;
	}

	public string SerializeFromPluginData<T>(LFServerPluginResHeader<T> obj) where T : LFServerPluginResDataBase, new()
	{
		return Util.SerializeToStr(obj);
	}
    #endregion ServerPlugin
    


    //note:
    // LobbyRoom에서 사용하는 네트워크 이벤트 처리 부분
    // LFGAMEPROTOCOLID는 PhotonNetwork.RaiseEvent로 넘지는 이벤트 코드이고,
    // GAMEPLUGINCOMMAND Photon Server 어플리케이션이 요청하는 명령이다.

    public override void OnNetworkEvent(byte eventcode, System.Object content, int senderid)
    {
        // The raw byte is cast to LFGAMEPROTOCOLID. Codes without a case, and LOBBY_CHATTING, are
        // ignored.
        switch ((LFGAMEPROTOCOLID)eventcode)
        {
            case LFGAMEPROTOCOLID.STARTGAME:
                Singleton<LFNetworkManager>.Instance.SendReadyLobby();
                break;
            case LFGAMEPROTOCOLID.LOBBY_CHATTING:
                
                break;
            case LFGAMEPROTOCOLID.LOBBY_EICON:
                // Content is turned into a string and parsed as JSON. The emoticon is shown only
                // when targetViewId resolves to a player.
                var evt = Util.DeserializeFromStr<LFLobby_EIcon>( content.ToString());
                var player = LFGameManager.Instance.ActorManager.GetPlayer(evt.targetViewId);
                if ( player != null ){
                    LFLobbyEIconManager.instance.ShowEIcon( player, (LFLobbyEIcon.ICONTYPE)evt.iconType);
                }
                break;

            case LFGAMEPROTOCOLID.LOBBY_USER_STATUS:
                var param = Util.DeserializeFromStr<LFLobby_UserStatus>( content.ToString());
                var rule = LFGameManager.Instance.Rule as LFLobbyRule;
                if (  rule != null ){
                    rule.RecvLobbyUserStatus(param);
                }
                break;
            case LFGAMEPROTOCOLID.LOBBY_USER_CHAR_CHANGE:
                // The rule and the actor are updated separately, and each step is skipped when its
                // target is missing.
                var result = Util.DeserializeFromStr<LFLobby_UserCharacterChange>( content.ToString());
                var r = LFGameManager.Instance.Rule as LFLobbyRule;
                if (  r != null ){
                    r.RecvLobbyUserCharacterChange( result.photonPlayerId, result.costumeCode);
                }
                
                var player1 = LFGameManager.Instance.ActorManager.GetPlayerByPhotonID(result.photonPlayerId);
                if( player1 != null && player1 != null){
                    player1.ChangeCostumeData( result.costumeCode);
                }
                break;

            case LFGAMEPROTOCOLID.SERVER_PLUGIN_SERVERRES:
				// The envelope is first read with the base data type only to get command. The same
				// string is then parsed again into the response class that matches that command.
				var serverRes = DeserializeToPluginHeader<LFServerPluginResDataBase>((string)content);
				Debug.LogWarning("Get Lobby ServerPlugin Event : " + serverRes.command + ":" + (string)content);
                // "lobby_start" passes the room uuid from the response data to ConnectMatchedRoom,
                // and "start" begins the game through GameReadyGo. Other commands are only logged.
                if( serverRes.command == "lobby_start"){
                    var obj = JsonReader.Deserialize<LFServerPluginReqLobbyStart>((string)content);
                    Singleton<LFMatchMakingManager>.Instance.ConnectMatchedRoom(obj.data.uuid);
                }else  if( serverRes.command == "start"){
					var gameStart = JsonReader.Deserialize<LFServerPluginResDataStart>((string)content);
					Debug.Log("Get ServerPlugin Start" + (string)content);
					LFGameManager.Instance.GameReadyGo();
                }
                break;
        }
    }
    
    public override void  OnConnectionFail(DisconnectCause cause)
    {
        Singleton<LFNetworkManager>.Instance.OnConnectionFail(cause );
    }

    /// <summary>
    /// Photon disconnects are not forwarded in the lobby stage, unlike in the game-room callback.
    /// </summary>
    public override void OnDisconnectedFromPhoton()
    {
    }

    public override void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer)
    {
        // A player leaving the lobby room is reported to the match-making manager rather than the
        // network manager.
        Singleton<LFMatchMakingManager>.Instance.OnPhotonPlayerDisconnectedInLobby( otherPlayer);
    }

    public override void OnMasterClientSwitched(PhotonPlayer newMasterClient)
    {
        
    }

    
}
