/// <summary>Defines the variants of joining rooms available via PhotonNetwork methods.</summary>
internal enum JoinType
{
    /// <summary>
    /// Being internal, this enum is usable only inside its own assembly.
    /// </summary>
    CreateRoom,
    JoinRoom,
    JoinRandomRoom,
    JoinOrCreateRoom
}
