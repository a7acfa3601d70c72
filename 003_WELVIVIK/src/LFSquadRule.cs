/*
 * Runs a two-team squad match: per-player records keyed by player ID, team point totals capped at
 * a point limit, a time limit, and a result screen built from server results. Settings come from
 * the squad_01 master data entry once it is loaded, with built-in defaults until then. Offline,
 * kills in SetKillBonus feed AddTeamBattlePoint, which goes through OnSetTeamBattlePoint to
 * CheckGameEnd. In a Photon room AddTeamBattlePoint does nothing, so totals change only when
 * OnSetTeamBattlePoint is called directly. Update drives the time-over check, the countdown and
 * delayed item spawn requests. OnReceiveUserGameResult reads the winner that OnReceiveGameEnd
 * stores.
 */
using UnityEngine;
using System.Collections.Generic;

public class LFSquadRule : LFGameRule
{
    /// <summary>
    /// Team point totals; written only by OnSetTeamBattlePoint, which caps each at MAXGAINPOINT
    /// before storing.
    /// </summary>
    int ATeamGainPoint;
    int BTeamGainPoint;
	/// <summary>
	/// Point limit that ends the match; Awake lowers the default to 20, and SetMasterData replaces
	/// it with kill_end once master data is loaded.
	/// </summary>
	public int MAXGAINPOINT = 100;

    float uiRootScale;

    /// <summary>
    /// Per-player records keyed by the player's ID (lookups call that key viewid); filled by
    /// RegistPlayer and re-keyed by ChangePlayerToAI.
    /// </summary>
    Dictionary<int, LFSquadPlayerData> squadPlayerData = new Dictionary<int, LFSquadPlayerData>();

    /// <summary>
    /// Set only when a local end check picks a winner and a finish handler is attached;
    /// OnReceiveGameEnd writes the separate winteam field instead.
    /// </summary>
    public PunTeams.Team WinTeam = PunTeams.Team.none;

    LFDBsquad squadData;

    public delegate void OnUpdateTeamPoint(int ateampoint, int bteampoint);
    /// <summary>
    /// Invoked with both capped totals after every OnSetTeamBattlePoint call.
    /// </summary>
    public OnUpdateTeamPoint squadUpdateTeamPointDelegate;

    /// <summary>
    /// Resets the static team-index counters so a new match numbers players from 0. It also sets
    /// fallback values (20 points, 0.5 rates), which SetMasterData overrides if master data is
    /// already loaded.
    /// </summary>
    void Awake()
    {
        uiRootScale = UIRoot.list[0].transform.localScale.x;

        LFSquadPlayerData.ATeamIndex = 0;
        LFSquadPlayerData.BTeamIndex = 0;

        squadData = null;

        MAXGAINPOINT = 20;
        killBonusRate = 0.5f;
        startSkillCollTimeRate = 0.5f;

        this.SetMasterData();

        sendItemSpawnList.Clear();
    }

    /// <summary>
    /// Loads the settings at most once: after squadData is set the guard skips, and while master
    /// data is unloaded it does nothing, which is why GameStart calls it again. Rates are scaled by
    /// 0.001 and 0.01, so a stored killrecovery of 50000 becomes 0.5.
    /// </summary>
    void SetMasterData()
    {
        if (null == squadData && LFMasterData.Instance.isLoaded)
        {
            squadData = LFMasterData.Instance.squadData["squad_01"];
            MAXGAINPOINT = squadData.kill_end;
            killBonusRate = squadData.killrecovery * 0.001f * 0.01f;
            startSkillCollTimeRate = squadData.startskillcooltime * 0.001f * 0.01f;
        }
    }

    public override void GameReadyGo()
    {
        base.GameReadyGo();
    }

    public override void GameStart(OnGameFinish gameFinishEvent)
    {
        // Retried here because master data may not have been loaded during Awake.
        this.SetMasterData();

        base.GameStart(gameFinishEvent);

        this.RegistRuleEvent();

        // Drops spawn timers from any earlier run before the server is asked for every item.
        sendItemSpawnList.Clear();

        if (PhotonNetwork.inRoom)
        {
            Singleton<LFNetworkManager>.Instance.SendServerPluginReqSpawnItemAll("A");
        }
    }

    void RegistRuleEvent()
    {
        this.SetMasterData();
    }

    /// <summary>
    /// Order matters: nothing runs before the start, and base bookkeeping still runs after the
    /// finish. Once time is up, the time-over check replaces the countdown and spawn checks for
    /// that frame.
    /// </summary>
    public override void Update()
    {
        if (this.IsGameStart == false) return;

        base.Update();

        if (this.IsGameFinish) return;

        if (GetRemainTime() <= 0)
        {
            this.CheckGameEndTimeOver();
            return;
        }
        else if (GetRemainTime() <= 10)
        {
            // Called every frame during the last ten seconds, not once.
            this.ShowCountDownEffect();
        }

        CheckSendItemSpawn();
    }

    /// <summary>
    /// Before the game starts (and while it has not ended) the full duration is returned. Otherwise
    /// elapsed time is subtracted, so 180 s with 185 s elapsed returns -5, which Update treats as
    /// time-over.
    /// </summary>
    public override float GetRemainTime()
    {
        if (false == LFGameManager.Instance.isGameStart && false == LFGameManager.Instance.isGameEnd)
            return GetGameDuration();

        return GetGameDuration() - GetElapseTime(0);
    }

    /// <summary>
    /// Oneself and targets flagged invincible-and-untargetable are never attackable. An enemy is
    /// attackable unless dead or invisible, and a teammate is left to the base rule.
    /// </summary>
    public override bool IsAttackableTarget(LFActor me, LFActor other)
    {
        if (me == other)
            return false;

        if (other.statusEffectManager.totalEffectData.invinclibleAndNonTarget == true)
            return false;

        if (me.team != other.team)
        {
            if (other.statusEffectManager.CurrentDie())
                return false;

            if (other.statusEffectManager.HasEffect<LFPlayerEffectInvisible>())
                return false;

            return true;
        }
        else
        {
            return base.IsAttackableTarget(me, other);
        }
    }

    /// <summary>
    /// Only living, visible teammates other than oneself can be healed; enemies never can.
    /// </summary>
    public override bool IsHealableTarget(LFActor me, LFActor other)
    {
        if (me == other)
            return false;

        if (me.team == other.team)
        {
            if (other.statusEffectManager.CurrentDie())
                return false;

            if (other.statusEffectManager.HasEffect<LFPlayerEffectInvisible>())
                return false;

            return true;
        }

        return false;
    }

    /// <summary>
    /// AI players are split by slot parity (slots 0, 2, 4 to A; 1, 3, 5 to B). Humans in a room
    /// take their Photon owner's team, and offline humans all join A. The team actor lists are
    /// rebuilt after each assignment.
    /// </summary>
    public override void SetTeam(LFActor actor, bool isai)
    {
        LFPlayer playeractor = actor as LFPlayer;
        if (isai)
            playeractor.team = playeractor.SlotIndex % 2 == 0 ? PunTeams.Team.A : PunTeams.Team.B;
        else if (PhotonNetwork.inRoom)
            playeractor.team = playeractor.photonView.owner.GetTeam();
        else
            playeractor.team = PunTeams.Team.A;

        SetTeamActorList();
    }

    /// <summary>
    /// Compares teams only when me is an LFPlayer; any other actor falls back to the base rule.
    /// </summary>
    public override bool IsMyTeam(LFActor me, LFActor other)
    {
        if (me as LFPlayer)
            return me.team == other.team;
        else
            return base.IsMyTeam(me, other);
    }
    /// <summary>
    /// In a room the local Photon player's team decides. Offline the local player actor's team
    /// decides, and false is returned when there is no such actor.
    /// </summary>
    public override bool IsMyTeam(LFActor other)
    {
        if (PhotonNetwork.inRoom == true)
        {
            return PhotonNetwork.player.GetTeam() == other.team;
        }

        LFPlayer player = LFGameManager.Instance.ActorManager.GetMyPlayer();
        if (player == null)
            return false;

        return player.team == other.team;
    }

    public override void RegistGameTimeEvent(LFGameTimeEvent timeEvent, float eventElapseTime, params object[] param)
    {
        base.RegistGameTimeEvent(timeEvent, eventElapseTime, param);
    }

    /// <summary>
    /// Returns null without a loaded map. A first spawn uses the fixed spawn for index, while a
    /// revive picks a random spawn for the team, given the current player list.
    /// </summary>
    public override LFMapTrigger GetSpawn(bool bRevive, int index, PunTeams.Team team = PunTeams.Team.none)
    {
        LFMapComponent keyObj = LFGameManager.Instance.curMap;
        if (keyObj == null)
        {
            return null;
        }

        if (!bRevive)
            return keyObj.GetPlayerSpawn(index);

        return keyObj.GetRandomSpawn(team, LFGameManager.Instance.ActorManager.GetPlayerList());
    }

    /// <summary>
    /// Offline only: adds addpoint to the player's team, leaves the other total unchanged, and
    /// passes both through OnSetTeamBattlePoint for capping and the end check. With MAXGAINPOINT
    /// 20, A at 19 and B at 7, a kill by A gives (20, 7), which ends the game as an A win.
    /// </summary>
    public override void AddTeamBattlePoint(LFPlayer player, int addpoint)
    {
        if (PhotonNetwork.inRoom) return;

        int ateampoint = ATeamGainPoint + (player.team == PunTeams.Team.A ? addpoint : 0);
        int bteampoint = BTeamGainPoint + (player.team == PunTeams.Team.B ? addpoint : 0);

        this.OnSetTeamBattlePoint(ateampoint, bteampoint);
    }

    /// <summary>
    /// Values above the limit are clamped, so 23 with a limit of 20 is stored as 20; lower values,
    /// including decreases, are stored as given. The end check runs after listeners see the new
    /// totals.
    /// </summary>
    public override void OnSetTeamBattlePoint(int ateampoint, int bteampoint)
    {
        if (ateampoint > MAXGAINPOINT)
            ateampoint = MAXGAINPOINT;

        if (bteampoint > MAXGAINPOINT)
            bteampoint = MAXGAINPOINT;

        ATeamGainPoint = ateampoint;
        BTeamGainPoint = bteampoint;

        if(squadUpdateTeamPointDelegate != null)
        {
            squadUpdateTeamPointDelegate(this.ATeamGainPoint, this.BTeamGainPoint);
        }
        this.CheckGameEnd();
    }

    /// <summary>
    /// Time-over decision: equal totals draw, otherwise the higher total wins, and the finish
    /// handler gets 1 as its first argument. IsGameFinish is set even without a handler, but
    /// WinTeam only when one is attached.
    /// </summary>
    void CheckGameEndTimeOver()
    {
        if (IsGameFinish)
            return;

        if (ATeamGainPoint == BTeamGainPoint)
        {
            IsGameFinish = true;
            //무승부
            Debug.Log("draw");
            if (onGameFinish != null)
            {
                RefreshResultData(PunTeams.Team.none);

                onGameFinish(1, PunTeams.Team.none);
            }
        }
        else if (ATeamGainPoint > BTeamGainPoint)
        {
            IsGameFinish = true;
            //A팀승리
            Debug.Log("A win");
            if (onGameFinish != null)
            {
                WinTeam = PunTeams.Team.A;
                RefreshResultData(PunTeams.Team.A);

                onGameFinish(1, PunTeams.Team.A);
            }
        }
        else if (ATeamGainPoint < BTeamGainPoint)
        {
            IsGameFinish = true;
            //B팀승리
            Debug.Log("B win");
            if (onGameFinish != null)
            {
                WinTeam = PunTeams.Team.B;
                RefreshResultData(PunTeams.Team.B);

                onGameFinish(1, PunTeams.Team.B);
            }
        }
    }

    /// <summary>
    /// Point-limit decision: both teams at the limit is a draw, otherwise the team at the limit
    /// wins, and the finish handler gets 0 here. The early return keeps a later call from finishing
    /// the game a second time.
    /// </summary>
    void CheckGameEnd()
    {
        if (IsGameFinish)
            return;

        if (ATeamGainPoint >= MAXGAINPOINT && BTeamGainPoint >= MAXGAINPOINT)
        {
            IsGameFinish = true;
            //무승부
            Debug.Log("draw");
            if (onGameFinish != null)
            {
                RefreshResultData(PunTeams.Team.none);

                onGameFinish(0, PunTeams.Team.none);
            }
        }
        else if (ATeamGainPoint >= MAXGAINPOINT)
        {
            IsGameFinish = true;
            //A팀승리
            Debug.Log("A win");
            if (onGameFinish != null)
            {
                WinTeam = PunTeams.Team.A;
                RefreshResultData(PunTeams.Team.A);

                onGameFinish(0, PunTeams.Team.A);
            }
        }
        else if (BTeamGainPoint >= MAXGAINPOINT)
        {
            IsGameFinish = true;
            //B팀승리
            Debug.Log("B win");
            if (onGameFinish != null)
            {
                WinTeam = PunTeams.Team.B;
                RefreshResultData(PunTeams.Team.B);

                onGameFinish(0, PunTeams.Team.B);
            }
        }
    }

    void CheckAlertText()
    {
    }

    /// <summary>
    /// Returns null rather than throwing when no record exists for the ID.
    /// </summary>
    public LFSquadPlayerData GetSquadPlayerData(int viewid)
    {
        LFSquadPlayerData r;
        if (squadPlayerData.TryGetValue(viewid, out r))
            return r;
        else
            return null;
    }

    /// <summary>
    /// Registers a Revive time event, marks the record dead when one exists, and republishes every
    /// player's status; it always returns false.
    /// </summary>
    public override bool DiePlayer(LFPlayer player)
    {
        RegistGameTimeEvent(LFGameTimeEvent.Revive, GetElapseTime(5));

        LFSquadPlayerData playerdata;
        if (squadPlayerData.TryGetValue(player.ID, out playerdata))
        {
            squadPlayerData[player.ID].isDie = true;
        }

        RefreshPlayerStatus();

        return false;
    }

    /// <summary>
    /// Clears the dead flag and republishes status before the base revive runs.
    /// </summary>
    public override void RevivePlayer(LFPlayer player)
    {
        LFSquadPlayerData playerdata;
        if (squadPlayerData.TryGetValue(player.ID, out playerdata))
        {
            squadPlayerData[player.ID].isDie = false;
        }

        RefreshPlayerStatus();

        base.RevivePlayer(player);
    }


    public override string GetPlayerCostumeCode(LFPlayer owner)
    {
        return GetPlayerData(owner.ID).getCurrentCostume();
    }

    protected override void OnTimeEvent(LFGameTimeEvent timeevent, params object[] param)
    {
    }

    /// <summary>
    /// time_end is scaled by 0.001, so a stored 180000 gives 180 seconds; without master data the
    /// duration is 180.
    /// </summary>
    public float GetGameDuration()
    {
        if (squadData != null)
            return squadData.time_end * 0.001f;
        else
            return 180;
    }

    /// <summary>
    /// Team none, or any value other than A or B, scores 0.
    /// </summary>
    public int GetTeamPoint(PunTeams.Team team)
    {
        if (team == PunTeams.Team.A)
        {
            return this.ATeamGainPoint;
        }


        if (team == PunTeams.Team.B)
        {
            return this.BTeamGainPoint;
        }

        return 0;
    }

    public int GetMyTeamPoint()
    {
        LFPlayer player = LFGameManager.Instance.ActorManager.GetMyPlayer();
        return GetTeamPoint(player.team);
    }

    /// <summary>
    /// When the local player's team is not A (B or none), the A total is returned.
    /// </summary>
    public int GetOtherTeamPoint()
    {
        LFPlayer player = LFGameManager.Instance.ActorManager.GetMyPlayer();
        return GetTeamPoint(player.team == PunTeams.Team.A ? PunTeams.Team.B : PunTeams.Team.A);
    }


    /// <summary>
    /// Adds a record only when GetSurvivalPlayerData returns null for the ID. apiUserId takes the
    /// numeric uuid; int.TryParse writes 0 when uuid is not a number, which replaces the preset ID.
    /// The team is copied from the player at this point, and the index comes from that team's
    /// static counter, post-incremented. A player registered after the start is announced at once.
    /// </summary>
    public override void RegistPlayer(LFPlayer player, string costumecode)
    {
        if (null == this.GetSurvivalPlayerData(player.ID))
        {
            int apiUserId = player.ID;
            int.TryParse(player.uuid, out apiUserId);
            LFSquadPlayerData playerData = new LFSquadPlayerData(apiUserId, player.ID, costumecode, player.userName, player.team, 
                player.team == PunTeams.Team.A ? LFSquadPlayerData.ATeamIndex++ : LFSquadPlayerData.BTeamIndex++, player.photonPlayerID);
            squadPlayerData.Add(player.ID, playerData);

            if(LFGameManager.Instance.isGameStart && onChangeTeamBattlePlayerStatus != null)
                onChangeTeamBattlePlayerStatus(playerData.index, playerData.currentCostume, playerData.isDie, playerData.team, player.ID);
        }
    }

    /// <summary>
    /// The UI is told first, even when no record exists. The record then moves from the old ID key
    /// to the new one, and its ID and Photon ID are updated with apiUserId set to 0. Lookups by the
    /// replacement's ID then find it, while index, team and costume carry over.
    /// </summary>
    public override void ChangePlayerToAI(LFPlayer player, int oldid)
    {
        LFGameManager.Instance.uiScene.ChangePlayerToAI(oldid, player);

        LFSquadPlayerData playerData = GetSquadPlayerData(oldid);
        if(playerData == null)
        {
            return;
        }
        squadPlayerData.Remove(oldid);
        squadPlayerData.Add(player.ID, playerData);

        playerData.ID = player.ID;
        playerData.photonPlayerId = player.photonPlayerID;
        playerData.apiUserId = 0;
    }

    /// <summary>
    /// Does nothing without a listener. Otherwise the squad scene's team counters are zeroed, and
    /// every record's status is sent again in dictionary order.
    /// </summary>
    public override void RefreshPlayerStatus()
    {
        if (onChangeTeamBattlePlayerStatus == null)
            return;

        LFSquadGameScene squadgamescene = LFGameManager.Instance.uiScene as LFSquadGameScene;
        if(squadgamescene != null)
        {
            squadgamescene.ourTeamCount = 0;
            squadgamescene.otherTeamCount = 0;
        }

        foreach (KeyValuePair<int, LFSquadPlayerData> playerData in squadPlayerData)
        {
            LFSquadPlayerData squadData = playerData.Value;

            onChangeTeamBattlePlayerStatus(squadData.index, squadData.currentCostume, squadData.isDie, squadData.team, playerData.Key);
        }
    }

    /// <summary>
    /// Extra work happens only with a killer: the kill bonus is sent over the network and
    /// onPlayerKill fires. Offline, the killer's team gains one point, and an offline, locally
    /// controlled killer also shows the kill effect, heals and counts the kill.
    /// </summary>
    public override void SetKillBonus(LFPlayer owner, LFPlayer target)
    {
        base.SetKillBonus(owner, target);

        if (owner != null)
        {
            Singleton<LFNetworkManager>.Instance.SendKillBonus(owner.photonView.viewID, target.photonView.viewID);

            if (onPlayerKill != null)
            {
                onPlayerKill(owner.raceData.racecode, owner.costumeData.borngrade, target.raceData.racecode, target.costumeData.borngrade);
            }

            if (!PhotonNetwork.inRoom)
            {
                AddTeamBattlePoint(owner, 1);
            }

            if (!PhotonNetwork.inRoom && owner.IsProcessIsMine())
            {
                owner.GetView<LFActor3DView>().ShowKill();

                // The heal is MaxHp times killBonusRate, truncated: 1000 max HP at 0.5 heals 500,
                // and 333 at 0.5 heals 166.
                owner.IncreaseHp((int)((float)owner.MaxHp * LFGameManager.Instance.Rule.killBonusRate));
                owner.AddKillCount();
            }
        }
    }

    public override LFRulePlayerData GetPlayerData(int viewid)
    {
        return this.GetSquadPlayerData(viewid);
    }

    public override LFRulePlayerData GetPlayerDataByPhotonPlayerId(int photonPlayerId)
    {
        return GetSquadPlayerDataByPhotonPlayerId(photonPlayerId);
    }
    
    /// <summary>
    /// List.Remove returns false when the player is not in a list, so removing from both lists
    /// covers either team.
    /// </summary>
    public override void OnPhotonPlayerDisconnected(LFPlayer player)
    {
        if (player == null) return;

        this.ourTeamActorList.Remove(player);
        this.otherTeamActorList.Remove(player);
    }

    public override void OnMasterClientSwitched(bool ismine)
    {
        
    }


    /// <summary>
    /// Compares against the local player's team. GetEnemyTeamPlayers takes the complement, so
    /// records on team none count as enemies for an A or B player.
    /// </summary>
    public List<LFSquadPlayerData> GetMyTeamPlayers()
    {
        List<LFSquadPlayerData> retdatas = new List<LFSquadPlayerData>();

        LFPlayer player = LFGameManager.Instance.ActorManager.GetMyPlayer();
        foreach (LFSquadPlayerData playerData in squadPlayerData.Values)
        {
            if (playerData.team.Equals(player.team))
                retdatas.Add(playerData);
        }

        return retdatas;
    }

    public List<LFSquadPlayerData> GetEnemyTeamPlayers()
    {
        List<LFSquadPlayerData> retdatas = new List<LFSquadPlayerData>();

        LFPlayer player = LFGameManager.Instance.ActorManager.GetMyPlayer();
        foreach (LFSquadPlayerData playerData in squadPlayerData.Values)
        {
            if (!playerData.team.Equals(player.team))
                retdatas.Add(playerData);
        }

        return retdatas;
    }

    public List<LFSquadPlayerData> GetPlayersByTeam(PunTeams.Team team)
    {
        List<LFSquadPlayerData> retdatas = new List<LFSquadPlayerData>();

        foreach (LFSquadPlayerData playerData in squadPlayerData.Values)
        {
            if (playerData.team.Equals(team))
            {
                retdatas.Add(playerData);
            }
        }

        return retdatas;
    }

    void RefreshResultData(PunTeams.Team winteam)
    {
    }

    PunTeams.Team winteam = PunTeams.Team.none;

    /// <summary>
    /// Maps the server's winner text to a team; anything other than A or B means a draw. The stored
    /// winteam is what OnReceiveUserGameResult uses to judge Win, Lose or Draw.
    /// </summary>
    public override void OnReceiveGameEnd(LFServerPluginGameEnd enddata)
    {
        winteam = PunTeams.Team.none;

        if (enddata.winner == "A")
            winteam = PunTeams.Team.A;
        else if (enddata.winner == "B")
            winteam = PunTeams.Team.B;

        this.GoToResultScene(enddata.endType);
    }

    /// <summary>
    /// Builds the result screen data. Every known record starts in playerDatas. Each server result
    /// is matched to a record by API user index, removed from that list, and turned into an entry
    /// with its non-rank rewards. Leftover records get entries with no rewards, the list is padded
    /// to six, and tier and rating come from the local user's server result.
    /// </summary>
    public override void OnReceiveUserGameResult(LFServerPluginResGameOverContainer result)
    {
        List<LFResultUserInfo> resultuserinfolist = new List<LFResultUserInfo>();

        LFPlayer player = LFGameManager.Instance.ActorManager.GetMyPlayer();
        LFResultData.BattleResult resulttype = LFResultData.BattleResult.Draw;

        List<LFSquadPlayerData> playerDatas = new List<LFSquadPlayerData>();
        foreach (KeyValuePair<int, LFSquadPlayerData> playerData in squadPlayerData)
        {
            playerDatas.Add(playerData.Value);
        }

        LFServerPluginResResult myResult = null;

        for (int i = 0; i < result.resResultOfGame.Count; i++)
        {
            // The group score is updated for each result, including ones with no matching record.
            if (socket.io.MonoSingleton<LFSocketManager>.Instance.groupData != null)
                socket.io.MonoSingleton<LFSocketManager>.Instance.groupData.AddScore(result.resResultOfGame[i].user_idx + "", result.resResultOfGame[i].updown);

            LFServerPluginResResult userresult = result.resResultOfGame[i];
            // The local user's own result is picked by API user index, separately from isMine,
            // which compares actor IDs.
            if(userresult != null && userresult.user_idx == Singleton<LFUserData>.Instance.UserInfoV2.UserIdx)
            {
                myResult = userresult;
            }

            LFSquadPlayerData playerdata = this.GetSquadPlayerDataByApiIdx(userresult.user_idx);

            // Results for unknown API indexes are logged and left out of the list.
            if (playerdata == null)
            {
                Debug.LogError(userresult.user_idx);
                continue;
            }

            playerDatas.Remove(playerdata);

            LFResultUserInfo resultuserinfo = new LFResultUserInfo();
            resultuserinfo.isMine = playerdata.ID == player.ID;
            resultuserinfo.userIdx = playerdata.apiUserId;
            Debug.Log("OnReceiveGameResult : " + resultuserinfo.userIdx);
            resultuserinfo.team = playerdata.team;
            resultuserinfo.nickName = playerdata.userName;
            resultuserinfo.costumeCode = playerdata.getCurrentCostume();
            resultuserinfo.isPlayer = true;
            LFPlayer otherplayer = LFGameManager.Instance.ActorManager.GetPlayer(playerdata.ID);
            // A missing actor or an AI actor is shown as not a player.
            if (otherplayer == null || otherplayer.isAI == true)
            {
                resultuserinfo.isPlayer = false;
            }
			resultuserinfo.isMyTeam = player.team == resultuserinfo.team ? true : false;
            // Only the local player's entry sets the overall outcome; with winteam none it stays a
            // draw.
            if (resultuserinfo.isMine)
            {
                if (winteam == PunTeams.Team.none)
                    resulttype = LFResultData.BattleResult.Draw;
                else
                    resulttype = winteam == resultuserinfo.team ? LFResultData.BattleResult.Win : LFResultData.BattleResult.Lose;
            }

            List<LFResultReward> rewards = new List<LFResultReward>();
            for (int j = 0; j < userresult.rewards.Count; j++)
            {
                // RANK rewards are dropped from the displayed list.
                if (GetRewardType(userresult.rewards[j].type) == LFResultData.RewardType.RANK)
                {
                    continue;
                }
                LFResultReward reward = new LFResultReward();
                reward.type = GetRewardType(userresult.rewards[j].type);
                reward.rank = userresult.rewards[j].rank;
                reward.badge = userresult.rewards[j].badge;
                reward.cardcode = userresult.rewards[j].card;
                reward.cardValue = userresult.rewards[j].card_value;
                reward.userIdx = userresult.user_idx;

                
                rewards.Add(reward);
            }
            resultuserinfo.rewards = rewards.ToArray();

            resultuserinfolist.Add(resultuserinfo);
        }
        // Players the server sent no result for still appear, with empty rewards.
        if (playerDatas.Count > 0)
        {
            for (int i = 0; i < playerDatas.Count; i++)
            {
                LFResultUserInfo resultuserinfo = new LFResultUserInfo();
                resultuserinfo.isMine = false;
                resultuserinfo.userIdx = playerDatas[i].apiUserId;
                resultuserinfo.team = playerDatas[i].team;
                resultuserinfo.nickName = playerDatas[i].userName;
                resultuserinfo.costumeCode = playerDatas[i].getCurrentCostume();
                resultuserinfo.rewards = new LFResultReward[0];
                resultuserinfo.isPlayer = true;
                LFPlayer otherplayer = LFGameManager.Instance.ActorManager.GetPlayer(playerDatas[i].ID);
                if (otherplayer == null || otherplayer.isAI == true)
                {
                    resultuserinfo.isPlayer = false;
                }
                resultuserinfo.isMyTeam = player.team == resultuserinfo.team ? true : false;
                resultuserinfolist.Add(resultuserinfo);
            }
        }

        // Pads the list to six entries by copying the first entry's index, team, name and costume,
        // marked as not a player, not mine and not my team. Four real entries get two copies.
        if (resultuserinfolist.Count < 6)
        {
            for (int i = resultuserinfolist.Count; i < 6; i++)
            {
                LFResultUserInfo resultuserinfo = new LFResultUserInfo();
                resultuserinfo.isMine = false;
                resultuserinfo.userIdx = resultuserinfolist[0].userIdx;
                resultuserinfo.team = resultuserinfolist[0].team;
                resultuserinfo.nickName = resultuserinfolist[0].nickName;
                resultuserinfo.costumeCode = resultuserinfolist[0].costumeCode;
                resultuserinfo.isPlayer = false;
                resultuserinfo.isMyTeam = false;
                resultuserinfo.rewards = new LFResultReward[0];
                resultuserinfolist.Add(resultuserinfo);
            }
        }

        LFGameManager.resultData = new LFResultData(LFResultData.BattleType.Teambattle, resulttype, resultuserinfolist.ToArray());
        string befoTier = Singleton<LFUserData>.Instance.UserInfoV2.UserTier;
        int befoRP = Singleton<LFUserData>.Instance.UserInfoV2.UserPoint;

        if(myResult != null)
        {
            // Rating never drops below zero: 10 points with an updown of -25 becomes 0. An empty
            // tier from the server keeps the previous one, and without a result, before and after
            // are equal.
            int afterRP = Mathf.Max(0, befoRP + myResult.updown);
            string aftertier = myResult.tier;
            if (string.IsNullOrEmpty(aftertier))
                aftertier = befoTier;

            LFGameManager.resultData.SetTier(aftertier, befoTier, afterRP, befoRP);
        }
        else
        {
            LFGameManager.resultData.SetTier(befoTier, befoTier, befoRP, befoRP);
        }
        Debug.Log("Result:" + JsonUtility.ToJson(LFGameManager.resultData) + LFGameManager.resultData.mUserInfos.Length);

        // The base handler runs only after resultData has been replaced.
        base.OnReceiveUserGameResult(result);
    }

    /// <summary>
    /// Linear search that returns the first record with that API index in dictionary order. Records
    /// handed to AI all share 0, so that value matches whichever of them comes first.
    /// </summary>
    protected LFSquadPlayerData GetSquadPlayerDataByApiIdx(int idx)
    {
        foreach (KeyValuePair<int, LFSquadPlayerData> data in this.squadPlayerData)
        {
            if (data.Value.apiUserId == idx)
            {
                return data.Value;
            }
        }
        return null;
    }

    protected LFSquadPlayerData GetSquadPlayerDataByPhotonPlayerId(int id)
    {
        foreach (KeyValuePair<int, LFSquadPlayerData> data in this.squadPlayerData)
        {
            if (data.Value.photonPlayerId == id)
            {
                return data.Value;
            }
        }
        return null;
    }

    /// <summary>
    /// A pending spawn request: item index and the elapsed time at which it should be sent.
    /// </summary>
    private class ItemSpawnInfo
    {
        public int itemidx;
        public float sendTime;
    }

    List<ItemSpawnInfo> sendItemSpawnList = new List<ItemSpawnInfo>();

    /// <summary>
    /// Schedules the request relative to now: 30 s elapsed and a nextCreateTime of 15 gives a send
    /// time of 45.
    /// </summary>
    public override void RegistSpawnItem(LFServerPluginPickItemContainer.LFServerPluginPickItemData item)
    {
        ItemSpawnInfo data = new ItemSpawnInfo();
        data.itemidx = item.idx;
        data.sendTime = GetElapseTime(0) + item.nextCreateTime;

        Debug.Log("RegistSpawnItem :" + data.itemidx + ":" + data.sendTime + ":" + GetElapseTime(0));
        sendItemSpawnList.Add(data);
    }

    /// <summary>
    /// Sends at most one due request per call, the first due one in list order, and removes it. The
    /// break stops the loop right after the removal, and later due entries go out on following
    /// frames.
    /// </summary>
    void CheckSendItemSpawn()
    {
        if (IsGameStart == false) return;

        if (IsGameFinish) return;

        float elapseTime = GetElapseTime(0);
        for (int i = 0; i < sendItemSpawnList.Count; ++i)
        {
            if (sendItemSpawnList[i].sendTime <= elapseTime)
            {
                Singleton<LFNetworkManager>.Instance.SendServerPluginReqSpawnItem("A", sendItemSpawnList[i].itemidx);
                sendItemSpawnList.Remove(sendItemSpawnList[i]);
                break;
            }
        }
    }
}
