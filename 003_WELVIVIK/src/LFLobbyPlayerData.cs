/*
 * Lobby record of one Photon player, pairing it with a ready state that starts at INIT.
 */
using UnityEngine;

public class LFLobbyPlayerData : LFRulePlayerData
{
    public PhotonPlayer photonPlayer;
    public UserLobbyStatus state;
    
    public enum UserLobbyStatus {
        INIT,
        SELECT,
        READY,
    }

    public LFLobbyPlayerData(PhotonPlayer phoplayer)
    {
        photonPlayer = phoplayer;

    }
}
