/*
 * Routes Photon callbacks for the battle-room stage. Connection and lobby events are only logged,
 * while room-join failures, disconnects, player leaves and master-client changes go to the
 * LFNetworkManager singleton. On joining a room it sets the nickname from LFMatchMakingManager and
 * then uses up curMatchingInfo. If that was set, the player's costume and sleep properties are
 * published and the loading scene starts. If it was null, the network manager is told to enter the
 * lobby. curMatchingInfo is cleared in both cases, so it must be set before the join for the
 * game-loading path to run.
 */
using System;
using UnityEngine;
using ExitGames.Client.Photon;
using JsonFx.Json;
using LFExtensionMethods;

/// <summary>
/// 실제 게임 배틀룸으로 들어가는 콜백
/// Lobby 에서 ServerPlugin으로 방정보를 넘겨주어 클라이언트에서 던진 요청값이 아닌 서버가 만든 실제 룸 정보를 넘김
/// </summary>
public class LFGameRoomCallBack : LFNetworkCallBack
{
	public LFGameRoomCallBack()
	{
		
	}

    public override void OnInit()
    {
        base.OnInit();
    }

    public override void OnConnectedToMaster()
    {
        base.OnConnectedToMaster();
        Debug.Log("OnConnectedToMaster Cloud");
    }

    public override void OnConnectedToPhoton()
    {
        base.OnConnectedToPhoton();
        Debug.Log("OnConnectedToPhoton  Cloud");
    }

    public override void OnJoinedLobby()
    {
        base.OnJoinedLobby();
        Debug.Log("OnJoinedLobby  Cloud");
        
        Debug.Log(PhotonNetwork.player.UserId);

      
    }
    public override void OnPhotonJoinRoomFailed(object[] codeAndMsg) // note: IN Loadbalancing demos, OnPhotonRandomJoinFail proved to be always called when the room is full or no rooms are available
    {
        base.OnPhotonJoinRoomFailed(codeAndMsg);

        Singleton<LFNetworkManager>.Instance.OnPhotonJoinRoomFailed(codeAndMsg);
    }
    
    public override void OnJoinedRoom()
    {
        base.OnJoinedRoom();
        Debug.Log(String.Format("방정보 : {0}  Cloud", PhotonNetwork.room.ToStringFull()));

        // The nickname is set before the matching-info check, so it is applied on both the lobby
        // path and the game-loading path.
        PhotonNetwork.player.NickName = Singleton<LFMatchMakingManager>.Instance.NickName;
        
        Debug.Log( "Join Char Name : " + Singleton<LFMatchMakingManager>.Instance.charName);


        // The presence of matching info has to be captured here, because the next block clears
        // curMatchingInfo before isSuccess is tested.
        bool isSuccess = false;
        if (Singleton<LFMatchMakingManager>.Instance.curMatchingInfo != null)
        {
            isSuccess = true;
        }
        else
        {
            // 최초 네트워크 접속으로 타고들어올때는 curmatchinginfo가 null이다.
            Singleton<LFNetworkManager>.Instance.OnEnterLobby(null);
        }

        // Cleared on both paths, so a later OnJoinedRoom without new matching info takes the lobby
        // path instead of loading the game again.
        Singleton<LFMatchMakingManager>.Instance.curMatchingInfo = null;

        if (isSuccess)
        {
            // The costume code is published exactly as stored in LFGameManager.selectCostumeCode,
            // with no fallback when it is null.
            PhotonNetwork.player.SetProperty("costumecode", LFGameManager.selectCostumeCode);
            PhotonNetwork.player.SetProperty("sleepmode", false);
            Singleton<LFUserData>.Instance.CheckEquipInGameItem();
            LFGameManager.Instance.LoadingManager.LoadingSceneStart();
        }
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

    public override void OnNetworkEvent(byte eventcode, System.Object content, int senderid)
    {
        
   
        // 150 must be tested first because it also satisfies the >= 100 branch. Codes 100–255
        // other than 150 go to the rule handler, and 10–99 go to the game handler. Codes 0–9 are
        // dropped. For example, code 120 reaches OnNetworkEventRule, and code 5 reaches nothing.
        if (eventcode == 150)
        {
            Singleton<LFNetworkManager>.Instance.OnNetworkEventServerPlugIng(eventcode, content, senderid);
        }
        else if (eventcode >= 100)
        {
            Singleton<LFNetworkManager>.Instance.OnNetworkEventRule(eventcode, content, senderid);
        }
        else if(eventcode >= 10)
        {
            Singleton<LFNetworkManager>.Instance.OnNetworkEventGame(eventcode, content, senderid);
        }
    }

    /// <summary>
    /// This override and the three after it do not call the base method; they only forward the
    /// event to LFNetworkManager.
    /// </summary>
    public override void  OnConnectionFail(DisconnectCause cause)
    {
        Singleton<LFNetworkManager>.Instance.OnConnectionFail(cause );
    }

    public override void OnDisconnectedFromPhoton()
    {
        Singleton<LFNetworkManager>.Instance.OnDisconnectedFromPhoton();
    }

    public override void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer)
    {
        Singleton<LFNetworkManager>.Instance.OnPhotonPlayerDisconnected(otherPlayer);
    }

    public override void OnMasterClientSwitched(PhotonPlayer newMasterClient)
    {
        Singleton<LFNetworkManager>.Instance.OnMasterClientSwitched( newMasterClient);
    }
}
