using UnityEngine;

/// <summary>Optional flags to be used in OpJoinRoom(...).</summary>
/// <remarks>
/// Replaces (obsoletes) creating rooms by providing a bool for "create if not exists".
/// If set, the JoinRoom operation will still check for an existing room (case insensitive name)
/// and join that. In some cases, we don't want that.
///
/// Example: A room can become empty and automatically close / delete itself (e.g. when all players leave).
/// In that case, rooms are not reused.
///
/// Another case is when you want to create and enter a room, without giving a specific name where the
/// server generates a unique name and returns it to you. Similar to CreateRoom but only if already connected
/// to the Master Server.
/// </remarks>
public enum JoinMode : byte
{
    /// <summary>Default Mode with regular behaviour.</summary>
    Default = 0,

    /// <summary>Mode which changes the behavior of JoinRoom to create a room if it does not exist.</summary>
    CreateIfNotExists = 1,

    /// <summary>Mode which changes the behavior of JoinRoom to join (rejoin) a room where the userId is not in the actorlist.</summary>
    JoinOrRejoin = 2,

    /// <summary>Mode which changes the behavior of JoinRoom to only rejoin a room.</summary>
    RejoinOnly = 3
}
