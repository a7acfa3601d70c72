/*
 * Runs a free-for-all survival match: every actor is on no team, can attack anyone but itself and
 * can heal only itself. GameStart reads the "survival_01" master row for rates and five fence
 * shut-off times and registers them as timed events; each Block event then asks the server plugin
 * to spawn "B" items. Player records sit in playingPlayer keyed by player ID; DiePlayer spends a
 * life and then either schedules a revive or takes the player out, and the match ends when one or
 * fewer players remain or time runs out. Server results are matched to records by API user index
 * to build the result data.
 */
using Photon;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
/// <summary>
/// 서바이벌 게임룰
/// 
/// </summary>
public class LFSurvivalRule : LFGameRule
{
    float mGameStartTime;
    /// <summary>
    /// Keyed by player ID; ChangePlayerToAI moves a record to the AI's ID. Each record's index is
    /// the dictionary's Count at the moment it was registered.
    /// </summary>
    Dictionary<int, LFSurvivalPlayerData> playingPlayer = new Dictionary<int, LFSurvivalPlayerData>();

    public LFSurvivalRule() : base() { }

    public override void GameStart(LFGameRule.OnGameFinish gameFinishEvent)
    {
        base.GameStart(gameFinishEvent);

        mGameStartTime = Time.time;
        // Master values are scaled by 0.001 and then 0.01, so a killrecovery of 20000 gives 0.2.
        // SetKillBonus multiplies MaxHp by this rate.
        killBonusRate = LFMasterData.Instance.survivalData["survival_01"].killrecovery * 0.001f * 0.01f;
        startSkillCollTimeRate = LFMasterData.Instance.survivalData["survival_01"].startskillcooltime * 0.001f * 0.01f;
        RegistGameBlockEvent();
        // The first "A" item spawn request is sent only while in a Photon room.
        if (PhotonNetwork.inRoom) Singleton<LFNetworkManager>.Instance.SendServerPluginReqSpawnItemAll("A");

        Debug.Log("start servival");
    }

    public override void Update()
    {
        if (IsGameStart == false) return;
        if (IsGameFinish == true) return;
        if (GetRemainTime() <= 0)
        {
            // A timeout ends the match with code 1, while DiePlayer uses code 0 for a
            // last-survivor finish. Setting IsGameFinish stops any later Update calls from ending
            // the match again.
            onGameFinish(1, PunTeams.Team.none);
            IsGameFinish = true;
            return;
        }

        // Runs on every frame of the last ten seconds, so ShowCountDownEffect is called
        // repeatedly.
        if (GetRemainTime() <= 10)
        {
            ShowCountDownEffect();
        }

        base.Update();
    }
    public override float GetRemainTime()
    {
        // Before the match starts, the full duration is shown. Once the game has started or ended,
        // elapsed time is subtracted.
        if(LFGameManager.Instance.isGameStart == false && LFGameManager.Instance.isGameEnd == false)
        {
            return GetGameDuration();
        }
        return GetGameDuration() - GetElapseTime(0);
    }

    public float GetGameDuration()
    {
        // time_end is in milliseconds, so 600000 gives 600 seconds. Without the row, the match
        // lasts 900 seconds.
        if(LFMasterData.Instance.survivalData.ContainsKey("survival_01")) {
            return ((float)LFMasterData.Instance.survivalData["survival_01"].time_end) * 0.001f;
        }
        else
        {
            return 900.0f;
        }        
    }

    public override bool IsAttackableTarget(LFActor me, LFActor other)
    {
        // A target is rejected if it is dead, invincible and non-targetable, or invisible. Any
        // other actor except the attacker itself is a valid target.
        if (other.statusEffectManager.CurrentDie()) return false;
        if (other.statusEffectManager.totalEffectData.invinclibleAndNonTarget) return false;
        if (other.statusEffectManager.HasEffect<LFPlayerEffectInvisible>()) return false;
        return me != other;
    }

    public override bool IsHealableTarget(LFActor me, LFActor other)
    {
        if (other.statusEffectManager.CurrentDie()) return false;
        if (other.statusEffectManager.HasEffect<LFPlayerEffectInvisible>()) return false;

        return me == other;
    }
    public override void SetTeam(LFActor actor, bool isai)
    {
        actor.team = PunTeams.Team.none;

        // Only a non-AI actor also has its Photon owner's team set.
        if (isai == false) actor.photonView.owner.SetTeam(PunTeams.Team.none);
        SetTeamActorList();
    }
    void RegistGameBlockEvent()
    {
        // shutofftime is a ';'-separated list of seconds, and any entry that fails to parse
        // becomes 0. At least five entries are needed because times[0] to times[4] are read below.
        // For example, "120;240;360;480;600" puts Block1Warning at 115 and Block1 at 120.
        string[] timeStrs = LFMasterData.Instance.survivalData["survival_01"].shutofftime.Split(';');
        float[] times = new float[timeStrs.Length];
        for (int i = 0; i < timeStrs.Length; i++)
        {
            float.TryParse(timeStrs[i], out times[i]);
        }
        // Under the test flag, fences use fixed times ten seconds apart, and each warning comes
        // five seconds before its block.
        if(LFGLOBETestFlag.GetFlag(LFGLOGETESTDEFINE.SURVIVALFENCETEST))
        {
            RegistGameTimeEvent(LFGameTimeEvent.Block1Warning, 5.0f, 5, 1);
            RegistGameTimeEvent(LFGameTimeEvent.Block1, 10.0f);

            RegistGameTimeEvent(LFGameTimeEvent.Block2Warning, 15.0f, 5, 2);
            RegistGameTimeEvent(LFGameTimeEvent.Block2, 20.0f);

            RegistGameTimeEvent(LFGameTimeEvent.Block3Warning, 25.0f, 5, 3);
            RegistGameTimeEvent(LFGameTimeEvent.Block3, 30.0f);

            RegistGameTimeEvent(LFGameTimeEvent.Block4Warning, 35.0f, 5, 4);
            RegistGameTimeEvent(LFGameTimeEvent.Block4, 40.0f);

            RegistGameTimeEvent(LFGameTimeEvent.Block5Warning, 45.0f, 5, 5);
            RegistGameTimeEvent(LFGameTimeEvent.Block5, 50.0f);
        }
        else
        {
            RegistGameTimeEvent(LFGameTimeEvent.Block1Warning, times[0] - 5.0f, 5, 1);
            RegistGameTimeEvent(LFGameTimeEvent.Block1, times[0]);

            RegistGameTimeEvent(LFGameTimeEvent.Block2Warning, times[1] - 5.0f, 5, 2);
            RegistGameTimeEvent(LFGameTimeEvent.Block2, times[1]);

            RegistGameTimeEvent(LFGameTimeEvent.Block3Warning, times[2] - 5.0f, 5, 3);
            RegistGameTimeEvent(LFGameTimeEvent.Block3, times[2]);

            RegistGameTimeEvent(LFGameTimeEvent.Block4Warning, times[3] - 5.0f, 5, 4);
            RegistGameTimeEvent(LFGameTimeEvent.Block4, times[3]);

            RegistGameTimeEvent(LFGameTimeEvent.Block5Warning, times[4] - 5.0f, 5, 5);
            RegistGameTimeEvent(LFGameTimeEvent.Block5, times[4]);
        }
    }
    public override void RegistPlayer(LFPlayer player, string costumecode)
    {

        // A player who is already registered is ignored, so calling this twice keeps the first
        // record.
        if (GetSurvivalPlayerData(player.ID) == null)
        {
            int idx = player.ID;
            // The uuid parsed here becomes the record's apiUserId, which
            // GetSurvivalPlayerDataByApiIdx matches against server result user_idx values.
            int.TryParse(player.uuid, out idx);
            playingPlayer.Add(player.ID, new LFSurvivalPlayerData(
                idx, player.ID, costumecode, player.userName, playingPlayer.Count));
            RefreshPlayerStatus();
        }
    }
    public override void ChangePlayerToAI(LFPlayer player, int oldid)
    {
        // The UI is notified even when no record exists for oldid.
        LFGameManager.Instance.uiScene.ChangePlayerToAI(oldid, player);
        LFSurvivalPlayerData data = GetSurvivalPlayerData(oldid);
        if (data == null)
        {
            return;
        }
        // The same record object is re-keyed under the AI's ID, so it keeps its deaths, kills and
        // index.
        playingPlayer.Remove(oldid);
        playingPlayer.Add(player.ID, data);
        data.ID = player.ID;
    }

    public override void RefreshPlayerStatus()
    {
        if (onChangePlayerStatus == null) return;
        foreach (KeyValuePair<int, LFSurvivalPlayerData> kv in playingPlayer)
        {
            LFSurvivalPlayerData data = kv.Value;
            // 3 - GetCurrentIndex() is the number of lives left: 3 at the start and 0 after the
            // third death.
            onChangePlayerStatus((int)data.index, data.getCurrentCostume(), 3 - data.GetCurrentIndex(), kv.Key);
        }
    }

    public string GetCurrentCharacter(LFPlayer player)
    {
        if(GetSurvivalPlayerData(player.ID) != null)
        {
            return GetSurvivalPlayerData(player.ID).getCurrentCostume();
        }
        return string.Empty;
    }

    public override string GetPlayerCostumeCode(LFPlayer owner)
    {
        return GetPlayerData(owner.ID).getCurrentCostume();
    }

    public override LFSurvivalPlayerData GetSurvivalPlayerData(int id)
    {
        if (playingPlayer.ContainsKey(id))
        {
            return playingPlayer[id];

        }

        return null;
    }

    public Dictionary<int, LFSurvivalPlayerData> GetPlayingPlayers() { return playingPlayer; }
    /// <summary>
    /// Returns records sorted by CompareFunc and writes ranks as it goes.
    /// </summary>
    public List<LFSurvivalPlayerData> GetPlayingPlayerRankSortList()
    {
        List<LFSurvivalPlayerData> playerList = new List<LFSurvivalPlayerData>();
        foreach (KeyValuePair<int, LFSurvivalPlayerData> kv in playingPlayer)
        {
            playerList.Add(kv.Value);
        }
        playerList.Sort(LFSurvivalPlayerData.CompareFunc);
        // Only game-over records get rank i + 1. When a game-over record lands second, the first
        // record is set to rank 1. For example, if A is alive, B died at t = 100 and C died at t =
        // 50, the order is A, B, C and the ranks are 1, 2, 3.
        for (int i = 0; i < playerList.Count; i++)
        {
            if (playerList[i].gameOver == true)
            {
                playerList[i].rank = i + 1;
                if (playerList[i].rank == 2) playerList[0].rank = 1;
            }
        }
        return playerList;
    }
    public override bool DiePlayer(LFPlayer player)
    {
        // After the match has finished, every death reports true and changes nothing.
        if (IsGameFinish == true) return true;

        LFSurvivalPlayerData data = GetSurvivalPlayerData(player.ID);
        if (data == null) return false;
        bool bOver = data.Die();
        if (bOver == true)
        {
            // The scene is cast to LFSurvivalGameScene and used without a null check.
            LFSurvivalGameScene scene = LFGameManager.Instance.uiScene as LFSurvivalGameScene;
            scene.SetGameOverSlot(player);
            if (onPlayerGameOver != null)
            {
                // The last-survivor finish is checked only when onPlayerGameOver has a subscriber.
                // A count of 1 or 0 ends the match with code 0.
                int remainPlayer = RemainPlayerCount();
                Debug.Log(remainPlayer + ":" + bOver);
                onPlayerGameOver(player, remainPlayer);
                if (remainPlayer <= 1 && onGameFinish != null)
                {
                    onGameFinish(0, PunTeams.Team.none);
                    IsGameFinish = true;
                }
            }
            // Called so that rank is written on the game-over records.
            List<LFSurvivalPlayerData> playerlist = GetPlayingPlayerRankSortList();
        }
        else
        {
            // A player who still has lives left gets a Revive time event.
            RegistGameTimeEvent(LFGameTimeEvent.Revive, GetElapseTime(5
                ));
        }

        if (onChangePlayerStatus != null)
        {
            // The slot sent here is the player's position in the dictionary's key order.
            onChangePlayerStatus(playingPlayer.Keys.ToList().IndexOf(player.ID), data.getCurrentCostume(), 3 - data.GetCurrentIndex(), player.ID);
        }
        return bOver;
    }

    /// <summary>
    /// Counts every record that is not game over, AI records included.
    /// </summary>
    public int RemainPlayerCount()
    {
        int count = 0;
        foreach(KeyValuePair<int, LFSurvivalPlayerData> kv in playingPlayer)
        {
            if( kv.Value.gameOver == false)
            {
                count++;
            }
        }
        return count;

    }
    public override LFMapTrigger GetSpawn(bool bRevive, int index, PunTeams.Team team = PunTeams.Team.none)
    {
        LFMapComponent map = LFGameManager.Instance.curMap;
        if (map == null) return null;
        // A revive picks a random spawn, with the current player list passed to the map. The first
        // spawn uses the fixed player spawn for the index.
        if (bRevive == true)
        {
            return map.GetRandomSpawn(PunTeams.Team.none, LFGameManager.Instance.ActorManager.GetPlayerList());
        }
        else
        {
            return map.GetPlayerSpawn(index);
        }
    }

    public override void SetKillBonus(LFPlayer owner, LFPlayer target)
    {
        base.SetKillBonus(owner, target);
        if (owner != null)
        {
            // The kill bonus is always sent over the network when there is a killer. The local
            // path below runs only when offline.
            Singleton<LFNetworkManager>.Instance.SendKillBonus(owner.photonView.viewID, target.photonView.viewID);
            if (onPlayerKill != null) onPlayerKill(owner.raceData.racecode, owner.costumeData.borngrade, target.raceData.racecode, target.costumeData.borngrade);

            // Offline, and only for the locally controlled killer, this shows the kill effect,
            // heals MaxHp * killBonusRate (for example, 1000 * 0.2 = 200 HP) and adds a kill.
            if (!PhotonNetwork.inRoom && owner.IsProcessIsMine() == true)
            {
                owner.GetView<LFActor3DView>().ShowKill();
                owner.IncreaseHp((int)(owner.MaxHp * LFGameManager.Instance.Rule.killBonusRate), null);
                owner.AddKillCount();
            }
        }

    }

    public override void AddKillCount(LFPlayer owner)
    {
        if (owner != null)
        {
            // Kills by an actor with no survival record are dropped.
            if (GetSurvivalPlayerData(owner.ID) != null)
            {
                LFSurvivalPlayerData pData = GetSurvivalPlayerData(owner.ID);
                pData.AddKillCount();

                Debug.Log("Add Kill Count :" + pData.userName + ":" + pData.killCount);
            }
        }
    }

    public override void SetReviveBonus(LFPlayer owner)
    {
        // On revive, the player's skills are reset when a skill component is present.
        LFSkillBase skillComp = owner.GetComponent<LFSkillBase>();
        if (skillComp != null)
        {
            skillComp.SkillReset();
        }
    }
    //아군확인
    public override bool IsMyTeam(LFActor me, LFActor other)
    {
        // In survival, the only ally an actor has is itself.
        if (me == other) return true;
        return false;
    }
    public override bool IsMyTeam(LFActor other)
    {
        // True only when other is the local player.
        LFPlayer myPlayer = LFGameManager.Instance.ActorManager.GetMyPlayer();
        return myPlayer == other;
    }

    private void UpdatePlayerInfo()
    {
    }

    public override LFRulePlayerData GetPlayerData(int viewid)
    {
        return GetSurvivalPlayerData(viewid);
    }

    protected override void OnTimeEvent(LFGameTimeEvent timeevent, params object[] param)
    {
        // Fence events do nothing offline. Each of the five Block events sends the same "B" spawn
        // request.
        if (!PhotonNetwork.inRoom) return;
        switch (timeevent)
        {
            case LFGameTimeEvent.Block1:
            case LFGameTimeEvent.Block2:
            case LFGameTimeEvent.Block3:
            case LFGameTimeEvent.Block4:
            case LFGameTimeEvent.Block5:
                {
                    Debug.LogWarning("Send Spawn Req");
                    // 서바이벌 모드(서버에서 체크)
                    Singleton<LFNetworkManager>.Instance.SendServerPluginReqSpawnItemAll("B");
                    break;
                }
        }
    }

    void RefreshResultData()
    {
    }

    public override void OnReceiveGameEnd(LFServerPluginGameEnd enddata)
    {
        GoToResultScene(enddata.endType);
    }

    public override void OnReceiveUserGameResult(LFServerPluginResGameOverContainer result)
    {
        // An empty result list is logged and ignored.
        if (result.resResultOfGame.Count <= 0)
        {
            Debug.LogError("OnReceiveGameResult : No Data ");
            return;
        }

        // The whole message is ignored unless its first entry's user_idx equals the local user's
        // uuid.
        if(Singleton<LFUserData>.Instance.GetUuid() != result.resResultOfGame[0].user_idx.ToString())
        {
            Debug.Log("Other Player Result Receive");
            return; 
        }

        List<LFResultUserInfo> infos = new List<LFResultUserInfo>();
        LFPlayer myPlayer = LFGameManager.Instance.ActorManager.GetMyPlayer();
        int rank = 0;
        LFServerPluginResResult tierResult = null;
        // Each entry adds its updown to the group score when group data exists, and is then
        // matched to a record by API index. Entries with no matching record are logged and left
        // out of the results.
        for (int i = 0; i < result.resResultOfGame.Count; i++)
        {
            // 그룹 포인트
            if(socket.io.MonoSingleton<LFSocketManager>.Instance.groupData != null) {
                socket.io.MonoSingleton<LFSocketManager>.Instance.groupData.AddScore(result.resResultOfGame[i].user_idx.ToString(), result.resResultOfGame[i].updown);
            }
            
            var resUserdata = result.resResultOfGame[i];
            if (resUserdata != null && resUserdata.user_idx == Singleton<LFUserData>.Instance.UserInfoV2.UserIdx)
            {
                // The entry matching the local user's UserIdx supplies the tier change applied
                // after the loop.
                tierResult = resUserdata;
            }
            LFSurvivalPlayerData data = GetSurvivalPlayerDataByApiIdx(resUserdata.user_idx);
            if (data == null)
            {
                Debug.LogError("OnReceiveGameResult Error : not find useridx " + resUserdata.user_idx);
            }
            else
            {
                var userInfo = new LFResultUserInfo();
                userInfo.isMine = data.ID == myPlayer.ID;
                userInfo.userIdx = (int)data.apiUserId;
                userInfo.team = PunTeams.Team.none;
                userInfo.nickName = data.userName;
                userInfo.costumeCode = data.getCurrentCostume();
                userInfo.isPlayer = true;
                var player = LFGameManager.Instance.ActorManager.GetPlayer(data.ID);
                // Entries whose actor is missing or AI-controlled are marked as not players.
                if (player == null || player.isAI == true)
                {
                    userInfo.isPlayer = false;
                }
                userInfo.isMyTeam = false;
                int playerRank = data.rank;
                // An unset rank (-1 by default) or 0 shows as 1.
                if (playerRank <= 0) playerRank = 1;
                if (userInfo.isMine) rank = playerRank;
                userInfo.rewards = new LFResultReward[resUserdata.rewards.Count];

                for (int x = 0; x < resUserdata.rewards.Count; x++)
                {
                    userInfo.rewards[x] = new LFResultReward();
                    userInfo.rewards[x].type = GetRewardType(resUserdata.rewards[x].type);
                    userInfo.rewards[x].rank = resUserdata.rewards[x].rank;

                    userInfo.rewards[x].badge = resUserdata.rewards[x].badge;
                    userInfo.rewards[x].cardcode = resUserdata.rewards[x].card;
                    userInfo.rewards[x].cardValue = resUserdata.rewards[x].card_value;
                    userInfo.rewards[x].userIdx = resUserdata.user_idx;
					// A RANK reward for the local user overrides the rank taken from the local
					// record.
					if(userInfo.isMine && GetRewardType(resUserdata.rewards[x].type) == LFResultData.RewardType.RANK) {
						rank = resUserdata.rewards[x].rank;
					}
                }
                infos.Add(userInfo);
            }
        }

        LFGameManager.resultData = new LFResultData(LFResultData.BattleType.Survival, rank, infos.ToArray());

        string starttier = Singleton<LFUserData>.Instance.UserInfoV2.UserTier;
        int startpoint = Singleton<LFUserData>.Instance.UserInfoV2.UserPoint;
        if (tierResult != null)
        {
            string endtier = tierResult.tier;
            // An empty end tier keeps the starting tier. Points are clamped at 0, so a start of 30
            // with an updown of -50 ends at 0.
            if (endtier == null || endtier.Length <= 0) endtier = starttier;
            int endpoint = Mathf.Max(0, startpoint + tierResult.updown);
            LFGameManager.resultData.SetTier(endtier, starttier, endpoint, startpoint);
        }
        else
        {
            // Without the user's own result entry, tier and points stay unchanged.
            LFGameManager.resultData.SetTier(starttier, starttier, startpoint, startpoint);
        }
        Debug.Log("Result:" + JsonUtility.ToJson(LFGameManager.resultData) + LFGameManager.resultData.mUserInfos.Length);
        base.OnReceiveUserGameResult(result);
    }

    /// <summary>
    /// A linear search that returns the first record whose apiUserId equals idx, or null if none
    /// matches.
    /// </summary>
    protected LFSurvivalPlayerData GetSurvivalPlayerDataByApiIdx(int idx)
    {
        foreach (KeyValuePair<int, LFSurvivalPlayerData> kv in playingPlayer)
        {
            if (kv.Value.apiUserId == idx)
            {
                return kv.Value;
            }
        }

        return null;
    }
    public override void RegistSpawnItem(LFServerPluginPickItemContainer.LFServerPluginPickItemData item)
    {
        // Unity's Invoke calls ReqSpawnItem on the game manager after nextCreateTime seconds.
        LFGameManager.Instance.Invoke("ReqSpawnItem", item.nextCreateTime);
    }

}
/// <summary>
/// Per-player survival record. The third death, when currentIndex reaches 3, takes the player out,
/// and CompareFunc orders records for ranking.
/// </summary>
public class LFSurvivalPlayerData : LFRulePlayerData
{
    string currentCostume;
    public int currentIndex = 0;
    public int remainLife = 3;
    public float gameoverTime;
    public int index;
    public int rank = -1;

    public LFSurvivalPlayerData(int apiid, int id, string costumecode, string name, int idx)
    {
        apiUserId = apiid;
        ID = id;
        this.currentIndex = 0;
        this.currentCostume = costumecode;
        this.gameOver = false;
        this.gameoverTime = 0;
        this.userName = name;
        killCount = 0;
        index = idx;
    }

    public override bool Die()
    {
        remainLife--;
        currentIndex++;
        Debug.Log("Player Data : Die Event:" + ID);
        // After game over, each later call still returns true and moves gameoverTime to the
        // current time.
        if (currentIndex >= 3)
        {
            gameOver = true;
            gameoverTime = Time.time;
            return true;
        }
        return false;
    }

    public int GetCurrentIndex() { return currentIndex; }

    public void AddKillCount()
    {
        killCount++;
        Debug.Log("Change KillCount" + userName + ":" + killCount.ToString());
    }

    public override string getCurrentCostume()
    {
        return currentCostume;
    }

    /// <summary>
    /// A negative result puts a first. Records not yet out come before game-over records. Among
    /// game-over records, the later gameoverTime comes first. Among the others, records are ordered
    /// by currentIndex and then by more kills first. Records that tie in every case compare equal.
    /// </summary>
    public static int CompareFunc(LFSurvivalPlayerData a, LFSurvivalPlayerData b)
    {
        if(a.gameOver != b.gameOver) { return a.gameOver ? 1 : -1; }
        if(a.gameOver == true)
        {
            if (a.gameoverTime != b.gameoverTime) { return a.gameoverTime < b.gameoverTime ? 1 : -1; }

        }
        else
        {
            if (a.currentIndex != b.currentIndex) { return a.currentIndex < b.currentIndex ? 1 : -1; }
            if(a.killCount != b.killCount) { return a.killCount < b.killCount ? 1 : -1; }
        }

        return 0;
    }
}
