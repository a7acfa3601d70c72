/*
 * Keeps one socket.io connection to the group server and turns group, invitation, friend and
 * matching traffic into JSON emits and local callbacks. Connect builds the URL from the server
 * address plus token and user id, and replaces the socket only when that URL changes; the first
 * "connected" event then registers the pushed-event handlers. Incoming events update the shared
 * groupData where needed and then invoke the matching public OnReceivePacket delegate. Outgoing
 * Send methods build a packet through CS_PacketBase.Create, read the group id and members from
 * groupData, serialise with JsonWriter and hand the reply text to the caller's ack. Connect must
 * run before the Send methods, since most of them use the socket field directly.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using JsonFx.Json;
using socket.io;
using IO.Swagger.V2.Models;

public class LFSocketManager : MonoSingleton<LFSocketManager>
{
    /// <summary>
    /// Each callback receives the raw JSON text of the event, except onReceiveGoToLobby, which
    /// receives the extra_data string.
    /// </summary>
    public delegate void OnReceivePacket(string data);

    /// <summary>
    /// Null until the first Connect; IsConnected treats null as not connected.
    /// </summary>
    Socket socket = null;
    public string connectUrl;
    /// <summary>
    /// Query string of token and user id. Together with connectUrl it is compared against
    /// socket.Url to decide whether the socket can be kept.
    /// </summary>
    public string parameter = null;
    public OnReceivePacket onReceiveInvited = null;
    public OnReceivePacket onReceiveResponseOfInvitation = null;
    public OnReceivePacket onReceiveGroupChanged = null;
    public OnReceivePacket onReceiveJoinedGroup = null;
    public OnReceivePacket onReceiveLeavedGroup = null;
    public OnReceivePacket onReceiveGoToLobby = null;
    public OnReceivePacket onReceiveMatchingStarted = null;
    public OnReceivePacket onReceiveMatchingCancel = null;
    public OnReceivePacket onReceiveMatchingChangedInfo = null;

    /// <summary>
    /// Replaced by a fresh LFGroupData on every Connect that gets past the early return, so group
    /// state does not survive a call to Connect.
    /// </summary>
    public LFGroupData groupData;
    /// <summary>
    /// Keyed by invited user id. Each entry stores the Time.time of the last invite, for the
    /// 30-second throttle in AbleInvite.
    /// </summary>
    public Dictionary<string, LFGroupInviteInfo> groupInviteInfo = new Dictionary<string, LFGroupInviteInfo>();

    public bool IsConnected()
    {
        if (socket == null)
            return false;

        return socket.IsConnected;
    }

    public void Connect()
    {
        connectUrl = LFGameManager.ServerManager.GroupServerAddress;
        Debug.Log("MatchServer connect!!!!!");
        // token, user_idx 전달.
        parameter = string.Format("?token={0}&user_id={1}", LFUserData.Instance.Token, LFUserData.Instance.GetUuid());

        // Same URL and already connected: nothing changes, and groupData is kept as it is.
        if (IsConnected() && socket.Url == connectUrl + parameter)
            return;

        // Reached when there is no socket or the URL differs. A socket with the same URL that is
        // merely disconnected is kept, and only groupData is reset below.
        if (socket == null || socket.Url != connectUrl + parameter)
        {
            // A socket is kept while the token and user id stay the same; a new login replaces it.
            if (socket != null)
            {
                Socket.Disconnect(socket);
                Destroy(socket.gameObject);
            }
            // Cleared so that OnConnect registers the event handlers on the new socket.
            eventsRegistered = false;
            socket = Socket.Connect(connectUrl + parameter);

            // 서버에 연결되었을 때.
            socket.On("connected", OnConnect);
        }

        // Set on the shared SocketManager instance each time Connect gets this far.
        SocketManager.Instance.TimeOut = 5000;

        groupData = new LFGroupData();
    }

    public void CloseSocket()
    {
    }

    public void DestorySocket()
    {
    }

    public void SendPing()
    {
        // Requires Connect to have created the socket first.
        socket.Emit("echo ping", string.Empty, OnEcho);
    }

    public void OnEcho(string msg)
    {
        Debug.Log("On echo : " + msg);
    }

    /// <summary>
    /// Tied to the current socket and reset in Connect whenever a new socket is created.
    /// </summary>
    bool eventsRegistered = false;

    /// <summary>
    /// Runs on each "connected" event; the handlers below are registered only on the first one.
    /// </summary>
    void OnConnect(string msg)
    {
        Debug.Log(string.Format("connected {0}", connectUrl));

        // The friend list is refreshed on every connected event, including later ones, because
        // this runs before the registration guard.
        LFUserData.Instance.GetFriends();

        if (eventsRegistered)
            return;
        eventsRegistered = true;

        socket.On(SystemEvents.reconnect, OnReconnect);
        socket.On(SystemEvents.reconnecting, OnReconnecting);
        socket.On(SystemEvents.disconnect, OnDisconnect);

        socket.On(GroupEvents.invited, this.OnInvited);
        socket.On(GroupEvents.responseOfInvitation, this.OnResponseOfInvitation);
        socket.On(GroupEvents.groupChanged, this.OnGroupChanged);
        socket.On(GroupEvents.joinedGroup, this.OnJoinedGroup);
        socket.On(GroupEvents.leavedGroup, this.OnLeavedGroup);
        socket.On(GroupEvents.goToLobby, this.OnGoToLobby);
        socket.On(GroupEvents.matchingInfoChanged, this.OnMatchingInfoChanged);
        socket.On(GroupEvents.matchingStarted, this.OnMatchingStarted);
        socket.On(GroupEvents.matchingCancel, this.OnMatchingCancel);
        socket.On(GroupEvents.receiveMessageFromUser, this.OnReceiveMessageFromUser);
    }

    void OnReconnect(int num)
    {

    }

    void OnReconnecting(int num)
    {

    }

    void OnDisconnect()
    {
        Debug.Log("OnDisconnect");
    }

    public void OnInvited(string listenEvent)
    {
        if (onReceiveInvited != null)
        {
            onReceiveInvited(listenEvent);
        }
    }

    public void OnResponseOfInvitation(string listenEvent)
    {
        // Uses the static Deserialize inherited from SC_PacketBaseListener, so the text is read
        // without StripArrayJson.
        var fromServer = SC_Packet_ResponseOfInvitation.Deserialize<SC_Packet_ResponseOfInvitation>(listenEvent);
        switch (fromServer.result)
        {
            // The accepting user's profile, echoed in extra_data, is added to groupData before the
            // listener runs, so the listener already sees the new member.
            case "accept":
                {
                    var invitationData = fromServer.extra_data;

                    if (groupData == null)
                        groupData = new LFGroupData();

                    groupData.AddMember(invitationData.user_id, invitationData.user_nickname,
                        invitationData.user_score, invitationData.user_icon, false);

                }
                break;
            // A reject changes no local state. The entry in groupInviteInfo stays until
            // RejectedFriend is called.
            case "reject":
                break;
        }

        if (onReceiveResponseOfInvitation != null)
        {
            onReceiveResponseOfInvitation(listenEvent);
        }
    }

    public void OnGroupChanged(string listenEvent)
    {
        var fromServer = SC_Packet_GroupChanged.Deserialize<SC_Packet_GroupChanged>(listenEvent);

        if (groupData == null)
            groupData = new LFGroupData();

        // Goes through the singleton Instance rather than this; the null check above guards the
        // local field.
        LFSocketManager.Instance.groupData.UpdateGroupData(fromServer);

        if (onReceiveGroupChanged != null)
        {
            onReceiveGroupChanged(listenEvent);
        }
    }

    void OnWatchGroupById(string msg)
    {
        Debug.Log(string.Format("OnWatchGroupById : {0}", msg));
    }

    void OnUnwatchGroupById(string msg)
    {
        Debug.Log(string.Format("OnUnwatchGroupById : {0}", msg));
    }

    public void OnJoinedGroup(string listenEvent)
    {
        Debug.Log("OnJoinedGroup : " + listenEvent);
        var fromServer = SC_Packet_JoinedGroup.Deserialize<SC_Packet_JoinedGroup>(listenEvent);
        // Stored before the listener runs and before SendWatchGroupById, which reads
        // currentGroupId to build its packet.
        groupData.currentGroupId = fromServer.group_id;

        if (onReceiveJoinedGroup != null)
        {
            onReceiveJoinedGroup(listenEvent);
        }

        // The watch acknowledgement is only logged.
        SendWatchGroupById(OnWatchGroupById);
    }

    public void OnLeavedGroup(string listenEvent)
    {
        if (onReceiveLeavedGroup != null)
        {
            onReceiveLeavedGroup(listenEvent);
        }

        // The listener runs first. currentGroupId is not cleared here, so the unwatch packet
        // carries whatever id it holds after the listener returns.
        SendUnwatchGroupById(OnUnwatchGroupById);
    }

    public void OnGoToLobby(string listenEvent)
    {
        var fromServer = SC_Packet_GoToLobby.Deserialize<SC_Packet_GoToLobby>(listenEvent);
        if (onReceiveGoToLobby != null)
        {
            // extra_data is cast, not converted, so a non-string value throws
            // InvalidCastException. SendGoToLobby puts the room name, game mode and map index
            // there as a JSON string.
            onReceiveGoToLobby((string)fromServer.extra_data);
        }
    }

    public void OnReceiveMessageFromUser(string listenEvent)
    {
        var fromServer = SC_Packet_ReceiveMessageFromUser.Deserialize<SC_Packet_ReceiveMessageFromUser>(listenEvent);
        // extra_data carries the friend event name the sender put there, and ToString turns it
        // back into the string the switch compares.
        ProcessReceiveMessage(fromServer.from_user_id, fromServer.extra_data.ToString());
    }

    private void ProcessReceiveMessage(string fromUserId, string eventName)
    {
        // Names other than the four friend events are ignored. For example, "acceptFriend" shows
        // the accept toast and refetches friends, while "deleteFriend" refetches without a toast.
        switch (eventName)
        {
            case GroupEvents.inviteFriend:
                LFSimpleToast.Show(LFMasterData.GetString("NotificationPopup_Friend_Invited"));
                LFUserData.Instance.GetFriends();
                break;
            case GroupEvents.acceptFriend:
                LFSimpleToast.Show(LFMasterData.GetString("NotificationPopup_Friend_Accept"));
                LFUserData.Instance.GetFriends();
                break;
            case GroupEvents.denyFriend:
                LFSimpleToast.Show(LFMasterData.GetString("NotificationPopup_Friend_Refuse"));
                LFUserData.Instance.GetFriends();
                break;
            case GroupEvents.deleteFriend:
                LFUserData.Instance.GetFriends();
                break;
        }
    }

    public void OnMatchingStarted(string listenEvent)
    {
        Debug.Log("OnMatchingStarted :" + listenEvent);
        if (onReceiveMatchingStarted != null)
        {
            onReceiveMatchingStarted(listenEvent);
        }
    }

    public void OnMatchingCancel(string listenEvent)
    {
        Debug.Log("OnMatchingCancel :" + listenEvent);
        if (onReceiveMatchingCancel != null)
        {
            onReceiveMatchingCancel(listenEvent);
        }
    }

    public void OnMatchingInfoChanged(string listenEvent)
    {
        if (onReceiveMatchingChangedInfo != null)
        {
            onReceiveMatchingChangedInfo(listenEvent);
        }
    }

    public void SendGetRecentUsersState(Action<string> ack)
    {
        var packet = CS_PacketBase.Create<CS_Packet_GetUsersState>();
        packet.users = new List<string>();

        Dictionary<int, UserInfo> recentUser = LFUserData.Instance.recentUsers;
        // Integer keys of recentUsers are sent as strings; for example, key 42 becomes "42".
        foreach (int uuid in recentUser.Keys)
        {
            packet.users.Add(uuid.ToString());
        }
        string json = JsonWriter.Serialize(packet);

        socket.EmitJson(GroupEvents.getStatusOfUsers, json, ack);

        Debug.Log("getUsersState : " + json);
    }

    public void SendGetUsersState(Action<string> ack)
    {
        Dictionary<int, UserInfo> friend = LFUserData.Instance.FriendsV2;

        // Returns without emitting, and so without ever calling ack, when the friend list is not
        // loaded or the socket is absent or disconnected.
        if (friend == null || socket == null || !socket.IsConnected)
            return;

        List<string> userList = new List<string>();
        foreach (int uuid in friend.Keys)
        {
            userList.Add(uuid.ToString());
        }

        var packet = CS_PacketBase.Create<CS_Packet_GetUsersState>();
        packet.users = userList;
        string json = JsonWriter.Serialize(packet);

        socket.EmitJson(GroupEvents.getStatusOfUsers, json, ack);

        Debug.Log("getUsersState : " + json);
    }

    /// <summary>
    /// Single-user query; the id is sent exactly as given.
    /// </summary>
    public void SendGetUsersState(string uuid, Action<string> ack)
    {
        List<string> userList = new List<string>();
        userList.Add(uuid);

        var packet = CS_PacketBase.Create<CS_Packet_GetUsersState>();
        packet.users = userList;
        string json = JsonWriter.Serialize(packet);

        socket.EmitJson(GroupEvents.getStatusOfUsers, json, ack);

        Debug.Log("getUsersState : " + json);
    }

    public void SendInvite(string toUserId, Action<string> ack)
    {
        var packet = CS_PacketBase.Create<CS_Packet_Invite>();

        packet.to_user_id = toUserId;
        packet.extra_data = new InvitationData();
        // The sender's user_id here comes from UserIdx, not from the GetUuid value used for the
        // packet's own user_id.
        packet.extra_data.user_id = LFUserData.Instance.UserInfoV2.UserIdx.ToString();
        packet.extra_data.user_nickname = LFUserData.Instance.UserInfoV2.Nickname;
        packet.extra_data.user_score = LFUserData.Instance.UserInfoV2.UserPoint;
        packet.extra_data.user_icon = LFUserData.Instance.UserInfoV2.UserIcon;

        string json = JsonWriter.Serialize(packet);

        socket.EmitJson(GroupEvents.invite, json, ack);
        Debug.Log(json);
    }

    public void SendAcceptInvitation(string invitationId, string uuid, string nickname, Action<string> ack)
    {
        var packet = CS_PacketBase.Create<CS_Packet_AcceptInvitaion>();

        packet.invitation_id = invitationId;
        packet.extra_data = new InvitationData();
        // Id and nickname come from the caller, while score and icon are taken from the local
        // user's profile.
        packet.extra_data.user_id = uuid;
        packet.extra_data.user_nickname = nickname;
        packet.extra_data.user_score = LFUserData.Instance.UserInfoV2.UserPoint;
        packet.extra_data.user_icon = LFUserData.Instance.UserInfoV2.UserIcon;

        string json = JsonWriter.Serialize(packet);

        socket.EmitJson(GroupEvents.acceptInvitation, json, ack);
        Debug.Log(json);
    }

    public void SendRejectInvitation(string invitationId, string uuid, string nickname, Action<string> ack)
    {
        var packet = CS_PacketBase.Create<CS_Packet_RejectInvitation>();

        packet.invitation_id = invitationId;
        packet.extra_data = new InvitationData();
        packet.extra_data.user_id = uuid;
        packet.extra_data.user_nickname = nickname;
        // Score is sent as 0 on reject, while the icon still comes from the local profile.
        packet.extra_data.user_score = 0;
        packet.extra_data.user_icon = LFUserData.Instance.UserInfoV2.UserIcon;

        string json = JsonWriter.Serialize(packet);

        socket.EmitJson(GroupEvents.rejectInvitation, json, ack);
        Debug.Log(json);
    }
    public void SendWatchGroupById(Action<string> ack)
    {
        var packet = CS_PacketBase.Create<CS_Packet_WatchGroupById>();

        // Uses the group id stored by OnJoinedGroup, which calls this right after setting it.
        packet.group_id = groupData.currentGroupId;

        string json = JsonWriter.Serialize(packet);

        socket.EmitJson(GroupEvents.watchGroupById, json, ack);
        Debug.Log(json);

    }

    public void SendUnwatchGroupById(Action<string> ack)
    {
        var packet = CS_PacketBase.Create<CS_Packet_UnwatchGroupById>();

        packet.group_id = groupData.currentGroupId;

        string json = JsonWriter.Serialize(packet);

        socket.EmitJson(GroupEvents.unwatchGroupById, json, ack);
        Debug.Log(json);
    }

    public void SendLeave(Action<string> ack)
    {
        var packet = CS_PacketBase.Create<CS_Packet_Leave>();

        // Sends the stored group id and does not change groupData locally.
        packet.group_id = groupData.currentGroupId;

        string json = JsonWriter.Serialize(packet);

        socket.EmitJson(GroupEvents.leave, json, ack);
        Debug.Log(json);
    }

    public void SendBan(string userId, Action<string> ack)
    {
        var packet = CS_PacketBase.Create<CS_Packet_Ban>();
        packet.to_user_id = userId;
        string json = JsonWriter.Serialize(packet);

        socket.EmitJson(GroupEvents.ban, json, ack);
        Debug.Log(json);
    }

    public void SendSetLeader(string userId, Action<string> ack)
    {
        var packet = CS_PacketBase.Create<CS_Packet_SetLeader>();
        packet.to_user_id = userId;
        string json = JsonWriter.Serialize(packet);

        socket.EmitJson(GroupEvents.setLeader, json, ack);
        Debug.Log(json);
    }

    public void SendGoToLobby(string roomname, int gamemode, int mapindex, Action<string> ack)
    {
        var packet = CS_PacketBase.Create<CS_Packet_GoToLobby>();
        var extraData = new SC_Packet_GoToLobby.ExtraData();
        extraData.roomname = roomname;
        extraData.gamemode = gamemode;
        extraData.mapindex = mapindex;
        // The extra data is serialised separately first, so the outer packet carries it as a JSON
        // string. OnGoToLobby on the receiving side casts it back to string.
        packet.extra_data = JsonWriter.Serialize(extraData);

        string json = JsonWriter.Serialize(packet);

        socket.EmitJson(GroupEvents.goToLobby, json, ack);
        Debug.Log(json);
    }

    public void SendAcceptFriend(string uuid, Action<string> ack)
    {
        var packet = CS_PacketBase.Create<CS_Packet_SendMessageToUser>();
        packet.to_user_id = uuid;
        // Friend notifications go through the generic sendMessageToUser event with the event name
        // in extra_data. The receiver dispatches them in ProcessReceiveMessage.
        packet.extra_data = GroupEvents.acceptFriend;

        SendMessageToUser(packet, ack);
    }

    public void SendDenyFriend(string uuid, Action<string> ack)
    {
        var packet = CS_PacketBase.Create<CS_Packet_SendMessageToUser>();
        packet.to_user_id = uuid;
        packet.extra_data = GroupEvents.denyFriend;

        SendMessageToUser(packet, ack);
    }

    public void SendInviteFriend(string uuid, Action<string> ack)
    {
        var packet = CS_PacketBase.Create<CS_Packet_SendMessageToUser>();
        packet.to_user_id = uuid;
        packet.extra_data = GroupEvents.inviteFriend;

        SendMessageToUser(packet, ack);
    }

    public void SendDeleteFriend(string uuid, Action<string> ack)
    {
        var packet = CS_PacketBase.Create<CS_Packet_SendMessageToUser>();
        packet.to_user_id = uuid;
        packet.extra_data = GroupEvents.deleteFriend;

        SendMessageToUser(packet, ack);
    }

    void SendMessageToUser(CS_Packet_SendMessageToUser packet, Action<string> ack)
    {
        string json = JsonWriter.Serialize(packet);

        socket.EmitJson(GroupEvents.sendMessageToUser, json, ack);
        Debug.Log(json);
    }

    /// <summary>
    /// Returns false without sending when disconnected, so callers can tell whether ack will be
    /// called.
    /// </summary>
    public bool SendMatching(string mode, string epicode, int level, Action<string> ack)
    {
        if (!socket.IsConnected)
            return false;

        var packet = CS_PacketBase.Create<CS_Packet_RequestMatching>();

        packet.group_id = groupData.currentGroupId;
        packet.type = mode;
        // Story mode joins episode code and level; for example, epicode "A" with level 3 gives
        // subtype "A_3". Other modes send epicode alone and ignore level.
        if (mode == "story")
        {
            packet.subtype = epicode + "_" + level.ToString();
        }
        else
        {
            packet.subtype = epicode;
        }

        packet.members = new MatchingUserInfo[groupData.groupMembers.Count];
        for (int i = 0; i < groupData.groupMembers.Count; i++)
        {
            var info = new MatchingUserInfo();
            info.user_id = groupData.groupMembers[i].userIdx;
            packet.members[i] = info;
        }

        string json = JsonWriter.Serialize(packet);

        socket.EmitJson(GroupEvents.matchingStart, json, ack);
        Debug.Log(json);

        return true;
    }

    /// <summary>
    /// Same as SendMatching with mode "story", except that subtype is left unassigned.
    /// </summary>
    public bool SendMatchingStoryMode(Action<string> ack)
    {
        if (!socket.IsConnected)
            return false;

        var packet = CS_PacketBase.Create<CS_Packet_RequestMatching>();

        packet.group_id = groupData.currentGroupId;
        packet.type = "story";

        packet.members = new MatchingUserInfo[groupData.groupMembers.Count];
        for (int i = 0; i < groupData.groupMembers.Count; i++)
        {
            var info = new MatchingUserInfo();
            info.user_id = groupData.groupMembers[i].userIdx;
            packet.members[i] = info;
        }

        string json = JsonWriter.Serialize(packet);

        socket.EmitJson(GroupEvents.matchingStart, json, ack);
        Debug.Log(json);

        return true;
    }

    public bool SendForceMatchingFinish(string roomname, Action<string> ack)
    {
        if (!socket.IsConnected)
            return false;

        var packet = CS_PacketBase.Create<CS_Packet_ForceMatchingFinish>();

        packet.room_name = roomname;

        string json = JsonWriter.Serialize(packet);

        socket.EmitJson(GroupEvents.forceMatchingFinish, json, ack);
        Debug.Log(json);

        return true;
    }

    public bool SendMatchingCancel(Action<string> ack)
    {
        if (!socket.IsConnected)
            return false;

        // Inside a group, only the master may cancel, while a player outside a group always can.
        // Otherwise it returns false and sends nothing.
        if (groupData.IsGrouping() && !groupData.iAmMaster)
            return false;

        var packet = CS_PacketBase.Create<CS_Packet_MatchingCancel>();

        packet.group_id = groupData.currentGroupId;

        string json = JsonWriter.Serialize(packet);

        socket.EmitJson(GroupEvents.matchingCancel, json, ack);
        Debug.Log("SendMatchingCancel" + json);

        return true;
    }

    public bool SendDoneMatchingRoom(string roomname, Action<string> ack)
    {
        if (!socket.IsConnected)
            return false;

        // Sends only room_name, under the doneMatchingRoom event.
        var packet = CS_PacketBase.Create<CS_Packet_DontMatchRoom>();

        packet.room_name = roomname;

        string json = JsonWriter.Serialize(packet);

        socket.EmitJson(GroupEvents.doneMatchingRoom, json, ack);
        Debug.Log("SendDoneMatchingRoom" + json);

        return true;
    }

    public void SendSetStateForGameStart(Action<string> ack)
    {
        // The packet has no fields beyond req_id and user_id.
        var packet = CS_PacketBase.Create<CS_Packet_SetStateForGameStart>();

        string json = JsonWriter.Serialize(packet);

        socket.EmitJson(GroupEvents.setStateForGameStart, json, ack);
        Debug.Log(json);
    }

    public void SendSetStateForGameEnd(Action<string> ack)
    {
        var packet = CS_PacketBase.Create<CS_Packet_SetStateForGameEnd>();

        string json = JsonWriter.Serialize(packet);

        socket.EmitJson(GroupEvents.setStateForGameEnd, json, ack);
        Debug.Log(json);
    }

    public bool AbleInvite(string uuid)
    {
        LFGroupInviteInfo groupInviteInfo = null;
        // For example, an invite stamped at Time.time 100 blocks a repeat until 130. At 120, 130 >
        // 120, so this returns false; at 131 it returns true. Ids with no entry are always
        // invitable.
        if (this.groupInviteInfo.TryGetValue(uuid, out groupInviteInfo))
        {
            if (groupInviteInfo.inviteTime + 30.0f > Time.time)
            {
                return false;
            }
        }
        return true;
    }

    public void InvitedFriend(string uuid)
    {
        var info = new LFGroupInviteInfo();
        info.userIdx = uuid;
        info.inviteTime = Time.time;

        // Overwrites any earlier entry, which restarts the 30-second window.
        groupInviteInfo[uuid] = info;
    }

    public void RejectedFriend(string uuid)
    {
        // Removing the entry lets the same user be invited again at once.
        if (groupInviteInfo.ContainsKey(uuid))
        {
            groupInviteInfo.Remove(uuid);
        }
    }
}
