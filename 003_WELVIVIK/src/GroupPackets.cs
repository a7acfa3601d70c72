/*
 * Defines the JSON packet shapes exchanged with the group server and the event names they travel
 * under. Outgoing packets derive from CS_PacketBase and must be built through Create, so each
 * carries a fresh request id and the local user's uuid before JsonWriter serialises it. Replies to
 * emitted requests derive from SC_PacketBase and carry req_id and error. Pushed events derive from
 * SC_PacketBaseListener. Each base has its own Deserialize, and only the reply path passes the
 * text through Util.StripArrayJson before JsonReader reads it.
 */
using System;
using System.Collections.Generic;
using JsonFx.Json;


// 리스너가 받는 이벤트
public class GroupEvents
{
    /// <summary>
    /// Names in this first block are passed as the event argument when requests are emitted, so
    /// each string must match the server's event name exactly for the request to be routed.
    /// </summary>
    public const string getStatusOfUsers = "getStatusOfUsers";
    public const string invite = "invite";
    public const string acceptInvitation = "acceptInvitation";
    public const string rejectInvitation = "rejectInvitation";
    public const string watchGroupById = "watchGroupById";
    public const string unwatchGroupById = "unwatchGroupById";
    public const string leave = "leave";
    public const string ban = "ban";
    public const string setLeader = "setLeader";
    public const string goToLobby = "goToLobby";
    public const string sendMessageToUser = "sendMessageToUser";
    public const string matchingStart = "matchingStart";
    public const string forceMatchingFinish = "forceMatchingFinish";
    public const string matchingCancel = "matchingCancel";
    public const string doneMatchingRoom = "doneMatchingRoom";
    public const string setStateForGameStart = "setStateForGameStart";
    public const string setStateForGameEnd = "setStateForGameEnd";

    // 리스너
    public const string invited = "invited";
    /// <summary>
    /// Names from here through receiveMessageFromUser are pushed by the server and get handlers
    /// registered when the socket first connects.
    /// </summary>
    public const string responseOfInvitation = "responseOfInvitation";
    public const string groupChanged = "groupChanged";
    public const string joinedGroup = "joinedGroup";
    public const string leavedGroup = "leavedGroup";
    public const string receiveMessageFromUser = "receiveMessageFromUser";

    /// <summary>
    /// These four are not used as socket event names here. They travel as the extra_data string of
    /// a sendMessageToUser packet and are matched again on the receiving side.
    /// </summary>
    public const string acceptFriend = "acceptFriend";
    public const string denyFriend = "denyFriend";
    public const string inviteFriend = "inviteFriend";
    public const string deleteFriend = "deleteFriend";

    /// <summary>
    /// Pushed matching events. matchingCancel above is used both as an emitted request and as a
    /// pushed event under the same name.
    /// </summary>
    public const string matchingInfoChanged = "matchingInfoChanged";
    public const string matchingStarted = "matchingStarted";
}

// send packet
public class CS_PacketBase
{
    public string req_id;
    public string user_id; // uuid

    /// <summary>
    /// Use this instead of new, because a bare constructor leaves req_id and user_id null. Each
    /// call generates a new GUID string, so every packet gets its own req_id. user_id is read from
    /// LFUserData at call time, so a packet built before a login change keeps the old id.
    /// </summary>
    public static T Create<T>() where T : CS_PacketBase, new()
    {
        var packet = new T();
        packet.req_id = packet.GetGuid();
        packet.user_id = LFUserData.Instance.GetUuid();

        return packet;
    }

    private string GetGuid()
    {
        return Guid.NewGuid().ToString();
    }
}

public class CS_Packet_GetUsersState : CS_PacketBase
{
    /// <summary>
    /// User ids as strings; callers convert integer keys with ToString before adding them.
    /// </summary>
    public List<string> users;
}

public class CS_Packet_Invite : CS_PacketBase
{
    public string to_user_id;
    public InvitationData extra_data;
}

public class CS_Packet_AcceptInvitaion : CS_PacketBase
{
    public string invitation_id;
    public InvitationData extra_data;
}

public class CS_Packet_RejectInvitation : CS_PacketBase
{
    public string invitation_id;
    public InvitationData extra_data;

}

/// <summary>
/// Sender profile attached to invite, accept and reject packets and echoed back in invited and
/// responseOfInvitation events. On accept, the receiver copies these four fields into its group
/// member list.
/// </summary>
public class InvitationData
{
    public string user_id;
    public string user_nickname;
    public int user_score;
    public int user_icon;
}

public class CS_Packet_Leave : CS_PacketBase
{
    public string group_id;
}

public class CS_Packet_Ban : CS_PacketBase
{
    public string to_user_id;
}

public class CS_Packet_WatchGroupById : CS_PacketBase
{
    public string group_id;
}

public class CS_Packet_UnwatchGroupById : CS_PacketBase
{
    public string group_id;
}

public class CS_Packet_SetLeader : CS_PacketBase
{
    public string to_user_id;
}

public class CS_Packet_GoToLobby : CS_PacketBase
{
    /// <summary>
    /// Declared as object but filled with a JSON string. The nested data is therefore serialised as
    /// a quoted string inside the outer JSON rather than as an object.
    /// </summary>
    public System.Object extra_data;
}

public class CS_Packet_SendMessageToUser : CS_PacketBase
{
    public string to_user_id;
    /// <summary>
    /// Holds a GroupEvents friend event name such as acceptFriend; the receiver switches on its
    /// ToString value.
    /// </summary>
    public System.Object extra_data;
}

public class CS_Packet_SetStateForGameStart : CS_PacketBase
{

}

public class CS_Packet_SetStateForGameEnd : CS_PacketBase
{

}

public class MatchingUserInfo
{
    public class ExtraData
    {
        public int score;
    }

    public string user_id;
    public ExtraData extra_data;
}

public class MatchingTeamUserInfo
{
    public string user_id;
}

public class CS_Packet_RequestMatching : CS_PacketBase
{
    public string group_id;
    public string type;
    public string subtype;
    /// <summary>
    /// Only user_id of each entry is filled when requests are built, and the array length equals
    /// the current group member count.
    /// </summary>
    public MatchingUserInfo[] members;
}

public class CS_Packet_ForceMatchingFinish : CS_PacketBase
{
    public string room_name;
}

public class CS_Packet_MatchingCancel : CS_PacketBase
{
    public string group_id;
}

public class CS_Packet_DontMatchRoom : CS_PacketBase
{
    public string room_name;
}

// receive packet
public class SC_PacketBase
{
    public string req_id;
    public string error;

    /// <summary>
    /// Reply text goes through Util.StripArrayJson first. JsonReader then maps JSON members onto
    /// the public fields of T by name.
    /// </summary>
    public static T Deserialize<T>(string json) where T : SC_PacketBase, new()
    {
        json = Util.StripArrayJson(json);

        var ret = JsonReader.Deserialize<T>(json);
        return ret;
    }
}

public class SC_Packet_GetUserState : SC_PacketBase
{
    public GetUserStateData payload;

    public class GetUserStateData
    {
        public Dictionary<string, string> states; // key : user_id, value : status
    }
}

public class SC_Packet_Invite : SC_PacketBase
{
    public InviteData payload;

    public class InviteData
    {
        public string invitation_id;
    }
}

public class SC_Packet_AcceptInvitation : SC_PacketBase
{
    public AcceptInvitationData payload;

    public class AcceptInvitationData
    {
        public string group_id;
    }
}

public class SC_Packet_RejectInvitation : SC_PacketBase
{

}

public class SC_Packet_Leave : SC_PacketBase
{

}

public class SC_Packet_Ban : SC_PacketBase
{

}

public class SC_WatchGroupById : SC_PacketBase
{
    public WatchGroupByIdData payload;

    public class WatchGroupByIdData
    {
        public string group_id;
        public string leader;
        public List<string> members;
    }
}

public class SC_UnwatchGroupId : SC_PacketBase
{

}

public class SC_SetLeader : SC_PacketBase
{

}

public class SC_GoToLobby : SC_PacketBase
{

}

public class SC_SendMessageToUser : SC_PacketBase
{

}


// receive listeners
public class SC_PacketBaseListener
{
    /// <summary>
    /// Pushed events skip the StripArrayJson step used for replies, so the event text reaches
    /// JsonReader unchanged.
    /// </summary>
    public static T Deserialize<T>(string json) where T : SC_PacketBaseListener, new()
    {
        var ret = JsonReader.Deserialize<T>(json);
        return ret;
    }

}

public class SC_Packet_Invited : SC_PacketBaseListener
{
    public string invitation_id;
    public string from_user_id;
    public InvitationData extra_data;
}

public class SC_Packet_ResponseOfInvitation : SC_PacketBaseListener
{
    public string invitation_id;
    /// <summary>
    /// OnResponseOfInvitation compares this against "accept" and "reject"; any other value only
    /// reaches the listener callback.
    /// </summary>
    public string result;
    public InvitationData extra_data;
}

public class SC_Packet_GroupChanged : SC_PacketBaseListener
{
    public string group_id;
    public string leader;
    public List<string> members;
}

public class SC_Packet_JoinedGroup : SC_PacketBaseListener
{
    public string group_id;
}
