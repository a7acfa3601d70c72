using System;
using UnityEngine;
using ExitGames.Client.Photon;
using JsonFx.Json;

/// <summary>
/// note:
/// Collection of some usefull methods and a Master- and LobbyCallback handler.
/// </summary>
///MatchMaking CallBack
public class LFMatchMakingCallback : LFNetworkCallBack
{
    /// <summary>
    /// Static, so it is shared by all instances of this callback.
    /// </summary>
    public static LFGameManager.GameMode tryEnterGameMode;

	public LFMatchMakingCallback()
	{
        
	}

    public override void OnInit()
    {
        base.OnInit();

    }

    public override void OnConnectedToMaster()
    {
        base.OnConnectedToMaster();
        NetworkProxy.instance.OnConnectedToMaster();
        Debug.Log("OnConnectedToMaster");
    }

    public override void OnConnectedToPhoton()
    {
        base.OnConnectedToPhoton();
        Debug.Log("OnConnectedToPhoton");
    }

    public override void OnJoinedLobby()
    {
        base.OnJoinedLobby();

        Debug.Log("매치메이킹 로비 접속 성공");

        // A non-null matching info means a match was found, so the client moves on to the lobby
        // room; null means matching is only starting.
        if (Singleton<LFMatchMakingManager>.Instance.curMatchingInfo != null){
            Singleton<LFMatchMakingManager>.Instance.CreateOrJoinLobbyRoom();
        }
        else
        {
            LFMainUIScene.instance.SendMatchingMessage("OnStartMatching", string.Empty);
            // The user id is set to the player name, so ids can be compared against the names the
            // server lists.
            PhotonNetwork.player.UserId = PhotonNetwork.playerName;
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
        Debug.Log("매치메이킹 방 접속 성공");
        Debug.Log(PhotonNetwork.player.UserId);

    }

    private void SendTeamMatchingInfo()
    {
        Debug.Log("그룹 매칭 보내기 성공" );
    }

    public override void OnPhotonRandomJoinFailed(object[] codeAndMsg) // note: IN Loadbalancing demos, OnPhotonRandomJoinFail proved to be always called when the room is full or no rooms are available
    {
        base.OnPhotonRandomJoinFailed(codeAndMsg);
        foreach(var o in codeAndMsg)
        {
            Debug.Log("o : " + o);
        }
        Debug.Log("매치메이킹 랜덤 참가 실패 (오면 안됨)");
        
    }

    public override void OnLeftRoom()
    {
        base.OnLeftRoom();
        Debug.Log("매치메이킹 방에서 나왔습니다.");
        // No matching info on leaving means matching was cancelled, so the connection is dropped;
        // it is not dropped when leaving for a found match.
        if (Singleton<LFMatchMakingManager>.Instance.curMatchingInfo == null)
        {
            if (PhotonNetwork.connected == true)
            {
                PhotonNetwork.Disconnect();
            }
            Debug.Log("캔슬했으므로 접속을 끊습니다.");
        }
        
    }

    
    /// <summary>
    /// Left empty on purpose; events are not handled during matchmaking.
    /// </summary>
    public override void OnNetworkEvent(byte eventcode, System.Object content, int senderid)
    {
    }
    
}
