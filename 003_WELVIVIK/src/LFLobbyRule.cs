/*
 * Runs the pre-match lobby: no one can be attacked, every actor counts as an ally, and deaths,
 * kills and bonuses do nothing. GameReadyGo records each Photon player in playingPlayer. Status
 * messages then update those records, and after each update or disconnect the rule checks whether
 * every player in the room is READY. When all are, it tells the matching socket and the network
 * manager that the lobby is done.
 */
using System.Collections.Generic;
using UnityEngine;

public class LFLobbyRule : LFGameRule
{
    /// <summary>
    /// Keyed by Photon player ID; filled by GameReadyGo through RegistPhotonPlayer, and entries are
    /// removed on disconnect.
    /// </summary>
    public Dictionary<int, LFLobbyPlayerData> playingPlayer = new Dictionary<int, LFLobbyPlayerData>();
    List<LFNpc> playingNpcList = new List<LFNpc>(); 

    public override void GameReadyGo()
    {
        base.GameReadyGo();
        for (int i = 0; i < PhotonNetwork.playerList.Length; i++ )
        {
            RegistPhotonPlayer(PhotonNetwork.playerList[i]);
        }
    }
    public override void GameStart(OnGameFinish gameFinishEvent)
    {
        base.GameStart(gameFinishEvent);
    }

    /// <summary>
    /// Set by SendStartGame and cleared nowhere in this class, so the start is sent at most once
    /// per rule object.
    /// </summary>
    private bool IsSendStartGame = false;
    public override void Update() {
        if (!IsGameStart)
        {
            return;
        }
        base.Update();
    }


    public override bool IsAttackableTarget(LFActor me, LFActor other)
    {
        return false;
    }

    public override void SetTeam(LFActor actor, bool isai)
    {
        actor.team = PunTeams.Team.none;
    }

    public override void RegistPlayer(LFPlayer player, string costumecode)
    {

    }

    public void RegistPhotonPlayer(PhotonPlayer player)
    {
        // Checks before Add because Dictionary.Add throws on a duplicate key. A player who is
        // already present keeps its current state.
        if(GetLobbyPlayerData(player.ID) == null)
        {
            this.playingPlayer.Add(player.ID, new LFLobbyPlayerData(player));
        }
    }

    public LFLobbyPlayerData GetLobbyPlayerData(int id)
    {
        if (this.playingPlayer.ContainsKey(id))
        {
            return this.playingPlayer[id];
        }
        return null;
    }

    public void RecvLobbyUserStatus(LFLobby_UserStatus userStatus)
    {
        PhotonPlayer targetPlayer = LFGameManager.Instance.GetPhotonPlayer(userStatus.photonPlayerId);
        LFLobbyPlayerData playerData = GetLobbyPlayerData(userStatus.photonPlayerId);
        // The raw status number is cast to the enum, so 2 becomes READY. For an unknown player the
        // state update is skipped, but the ready check and the scene update still run.
        if (playerData != null)
            playerData.state = (LFLobbyPlayerData.UserLobbyStatus)(userStatus.playerStatus);

        CheckLobbyUserStatus();
        LFLobbyScene.instance.UpdateUserStatus(targetPlayer, userStatus);
    }

    public void RecvLobbyUserCharacterChange(int photonPlayerId, string costumeCode)
    {
        PhotonPlayer targetPlayer = LFGameManager.Instance.GetPhotonPlayer(photonPlayerId);
        LFLobbyScene.instance.UpdateUserCharacter(targetPlayer, costumeCode);

    }

    /// <summary>
    /// Returns at the first player that has no record or is not READY, and sends the start only if
    /// the loop completes. With an empty player list the loop body never runs, so the start is
    /// sent.
    /// </summary>
    private void CheckLobbyUserStatus()
    {
        for (int i = 0; i < PhotonNetwork.playerList.Length; i++)
        {
            LFLobbyPlayerData data = GetLobbyPlayerData(PhotonNetwork.playerList[i].ID);
            if (data == null) {
                return;
            }
            if(data.state != LFLobbyPlayerData.UserLobbyStatus.READY) {
                return;
            }
        }
        //모든 플레이어가 준비되면 
        SendStartGame();
    }

    public void SendStartGame()
    {
        if (IsSendStartGame)
        {
            return;
        }
        LFSocketManager.Instance.SendDoneMatchingRoom(Singleton<LFMatchMakingManager>.Instance.curMatchingInfo.data.roomName, OnReceiveDoneMatchingRoom);
        LFNetworkManager.Instance.SendReadyLobby();
        IsSendStartGame = true;
    }

    private void OnReceiveDoneMatchingRoom(string msg) {
        Debug.Log(msg);
    }
    public override void ChangePlayerToAI(LFPlayer player, int oldid)
    {
    }

    public override void RefreshPlayerStatus()
    {
    }
    public override string GetPlayerCostumeCode(LFPlayer owner)
    {
        return string.Empty;
    }

    public override bool DiePlayer(LFPlayer player)
    {
        return false;
    }

    //스폰 지점 구하기
    public override LFMapTrigger GetSpawn(bool bRevive, int index, PunTeams.Team team = PunTeams.Team.none)
    {
        // Returns null when there is no current map. A revive picks a random spawn with no team
        // from the full player list; a first spawn uses the spawn at index.
        LFMapComponent mapComponent = LFGameManager.Instance.curMap;
        if (!mapComponent)
        {
            return null;
        }

        if (bRevive)
        {
            return mapComponent.GetRandomSpawn(PunTeams.Team.none, LFGameManager.Instance.ActorManager.GetPlayerList());
        }
        else
        {
            return mapComponent.GetPlayerSpawn(index);
        }
    }

    //킬별도 추가
    public override void SetKillBonus(LFPlayer owner, LFPlayer target)
    {
    }

    public override void AddKillCount(LFPlayer owner)
    {
    }
    //부활 추가 획득 추가
    public override void SetReviveBonus(LFPlayer owner)
    {
    }
    /// <summary>
    /// Always true, so SetTeamActorList puts every player in the our-team list, while NPCs and the
    /// boss still go to the other list.
    /// </summary>
    public override bool IsMyTeam(LFActor me, LFActor other)
    {
        return true;
    }
    public override bool IsMyTeam(LFActor other)
    {
        return true;
    }

    public override LFRulePlayerData GetPlayerData(int viewid)
    {
        return null;
    }

    protected override void OnTimeEvent(LFGameTimeEvent timeevent, object[] param)
    {
    }

    public override void OnPhotonPlayerDisconnected(PhotonPlayer player)
    {
        // Removing the player and checking again lets the remaining players start if all of them
        // are READY.
        playingPlayer.Remove(player.ID);
        CheckLobbyUserStatus();
    }

}
