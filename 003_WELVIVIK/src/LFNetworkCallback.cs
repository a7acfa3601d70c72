/*
 * Base class for the Photon callback components. CreateOrGetCallback returns an existing component
 * of the requested type from the scene, or builds a new GameObject for it. It runs OnInit on the
 * new component, which keeps it across scene loads, and names the object after the type.
 * AddCallback, DelCallback and ActiveCallback manage this object's place in
 * PhotonNetwork.NextSendMonoMessageTargets and set the event delegates. After ActiveCallback, that
 * set holds only this object. Subclasses override OnNetworkEvent to handle raised events.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ExitGames.Client.Photon;
using JsonFx.Json;
using LFExtensionMethods;


/// <summary>
/// note:
/// Collection of some usefull methods and a Master- and LobbyCallback handler.
/// </summary>

public class LFNetworkCallBack : Photon.PunBehaviour
{
    public LFNetworkCallBack()
	{  
            
    }

    public static LFNetworkCallBack CreateOrGetCallback<T> () where T: LFNetworkCallBack
    {
        // An existing instance is returned as found, and OnInit is not run on it again.
        if( GameObject.FindObjectOfType<T>() != null){
            return (LFNetworkCallBack)GameObject.FindObjectOfType<T>();
        }

        GameObject obj = new GameObject();

        obj.ResetTransformation();
        

        var comp = obj.GetOrAddComponent<T>();

        // The base OnInit calls DontDestroyOnLoad, so overrides must call base to keep the object
        // alive across scenes.
        comp.OnInit();

        obj.name = typeof(T).ToString();

        return (LFNetworkCallBack)comp;
    }

    public virtual void OnInit()
    {
        GameObject.DontDestroyOnLoad(gameObject);
    }

    public void AddCallback()
    {
        // The target set is created on first use.
        if (PhotonNetwork.NextSendMonoMessageTargets == null){
            PhotonNetwork.NextSendMonoMessageTargets = new HashSet<GameObject>();
        }

        if (!PhotonNetwork.NextSendMonoMessageTargets.Contains(gameObject)){
            PhotonNetwork.NextSendMonoMessageTargets.Add(gameObject);
        }
    }
    
    /// <summary>
    /// Removes this object from the next target set and, if present, from the current set.
    /// </summary>
    public void DelCallback(){
        // If the set was never created, there is nothing to remove.
        if (PhotonNetwork.NextSendMonoMessageTargets == null){
            return;
        }

        PhotonNetwork.NextSendMonoMessageTargets.Remove(gameObject);

        // The object is also removed from the current target set, not only from the next one.
        if (PhotonNetwork.SendMonoMessageTargets != null && PhotonNetwork.SendMonoMessageTargets.Contains(gameObject)){
            PhotonNetwork.SendMonoMessageTargets.Remove(gameObject);
        }
    }

    public void ActiveCallback(){
        if (PhotonNetwork.NextSendMonoMessageTargets != null)
        {
            // Dropping the whole set discards every other registered object, so after AddCallback
            // this object is the only one in the next set.
            PhotonNetwork.NextSendMonoMessageTargets = null;
        }
        AddCallback();

        // If an event handler is already installed, this one is stored in NextOnEventCall rather
        // than replacing the current handler. Otherwise it is installed directly.
        if (PhotonNetwork.OnEventCall != null)
        {
            PhotonNetwork.NextOnEventCall = OnNetworkEvent;
        }
        else
        {
            PhotonNetwork.OnEventCall = OnNetworkEvent;
        }
    }

    /// <summary>
    /// The base class ignores all events.
    /// </summary>
    public virtual void OnNetworkEvent(byte eventcode, System.Object content, int senderid)
    {
    }
}

/// <summary>
/// Team variant of the matchmaking callback. On lobby join it requests the status of a fixed name
/// list. When a room is left while no matching info is set, it tells the main UI that matching was
/// cancelled.
/// </summary>
public class LFTeamMatchMakingCallback : LFNetworkCallBack
{
    public static LFGameManager.GameMode tryEnterGameMode;

	public LFTeamMatchMakingCallback()
	{

	}

    public override void OnInit()
    {
        base.OnInit();
        
    }

    public override void OnConnectedToMaster()
    {
        base.OnConnectedToMaster();
        // NetworkProxy is notified of the master connection after the base call.
        NetworkProxy.instance.OnConnectedToMaster();
        Debug.Log("OnConnectedToMaster Team");
    }

    public override void OnConnectedToPhoton()
    {
        base.OnConnectedToPhoton();
        Debug.Log("OnConnectedToPhoton  Team");
    }

    public override void OnJoinedLobby()
    {
        base.OnJoinedLobby();

        Debug.Log("매치메이킹 로비 접속 성공 Team : " + PhotonNetwork.countOfPlayers);
        // Nine fixed names are queried. The results arrive later through OnUpdatedFriendList.
        string[] friendSet = new string[] { "tester1", "tester2", "tester3", "tester4", "tester5", "tester6", "tester7", "tester8", "tester9" };
        PhotonNetwork.FindFriends(friendSet);
    }

    public override void OnUpdatedFriendList()
    {
        List<FriendInfo> info = PhotonNetwork.Friends;

        // Only the null case is handled; a non-null friend list is left unused.
        if (info == null)
        {
            Debug.Log("Empty Friends");
            return;
        }
    }

    public override void OnPhotonJoinRoomFailed(object[] codeAndMsg) // note: IN Loadbalancing demos, OnPhotonRandomJoinFail proved to be always called when the room is full or no rooms are available
    {
        base.OnPhotonJoinRoomFailed(codeAndMsg);
        Debug.Log("매치메이킹 참가 실패 Team");
    }

    public override void OnJoinedRoom()
    {
        base.OnJoinedRoom();
        Debug.Log("매치메이킹 방 접속 성공  Team");
        Debug.Log(PhotonNetwork.player.UserId);

    }
    

    public override void OnPhotonRandomJoinFailed(object[] codeAndMsg) // note: IN Loadbalancing demos, OnPhotonRandomJoinFail proved to be always called when the room is full or no rooms are available
    {
        base.OnPhotonRandomJoinFailed(codeAndMsg);
        foreach (var o in codeAndMsg)
        {
            Debug.Log("o : " + o);
        }
        Debug.Log("매치메이킹 랜덤 참가 실패 (오면 안됨)  Team");

    }

    public override void OnLeftRoom()
    {
        base.OnLeftRoom();
        Debug.Log("매치메이킹 방에서 나왔습니다.  Team");
        // With no matching info set, leaving the room is treated as a cancel, and the UI gets
        // "OnCancelMatching".
        if (Singleton<LFMatchMakingManager>.Instance.curMatchingInfo == null)
        {
            LFMainUIScene.instance.SendMatchingMessage("OnCancelMatching", string.Empty);
            Debug.Log("캔슬했으므로 접속을 끊습니다.  Team");
        }
    }


    public override void OnNetworkEvent(byte eventcode, System.Object content, int senderid)
    {
    }
}
