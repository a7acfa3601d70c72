/*
 * Runs the story mode of a match: it turns the selected episode into an ordered list of chapters
 * and plays them one after another. Each player's lives and costume live in a story data record
 * keyed by actor ID. Ending a chapter either finishes the game with a win or hands the story scene
 * the old and new scene codes. Cutscene ("direct") coroutines, trigger events and server plugin
 * messages drive moves between chapters, and the per-frame Update checks the time limit and the
 * chapter mission. When the game ends, server results are matched to those player records to build
 * the result screen data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using socket.io;

/// <summary>
/// Players are always team A and every other actor is team B, so the attack and heal checks reduce
/// to comparing teams after the state filters.
/// </summary>
public class LFStoryRule : LFGameRule
{
    /// <summary>
    /// The four room kinds take the values 0 to 3, so Max equals 4 and can serve as a count of the
    /// kinds before it.
    /// </summary>
    public enum RandRoomType{
        Monster = 0,
        Object,
        Time,
        Treasure,

        Max
    }

    /// <summary>
    /// One-based once GameReadyGo has run: the current chapter is chapterDataList[curChapterIndex -
    /// 1], and a value above episodeData.chapter_cnt means the episode is won.
    /// </summary>
    public int curChapterIndex = 0;
    /// <summary>
    /// Set to 1 on ready and raised by one in each EndDirect call.
    /// </summary>
    public int directIndex = 1;
    /// <summary>
    /// Set by ChapterComplete and cleared by ChapterEnd.
    /// </summary>
    public bool chapterComplete = false;
	/// <summary>
	/// Stops CheckChapterComplete from starting the end cutscene more than once per chapter,
	/// because Update calls it every frame; ChapterEnd clears it.
	/// </summary>
	private bool sendChapterComplete = false;


	/// <summary>
	/// Assigned through SetBossPlayer; the GoalPos getter and the boss coroutines read it, and the
	/// coroutines wait until it is not null.
	/// </summary>
	protected LFBossPlayer		bossPlayer		= null;

    /// <summary>
    /// Keyed by the in-game actor ID, not the account ID; ChangePlayerToAI moves a record to the
    /// replacement actor's key.
    /// </summary>
    private Dictionary<int, LFStoryPlayerData> playingPlayer = new Dictionary<int, LFStoryPlayerData>();

    public LFDBepisode          episodeData     = null;
    public LFDBep_difficulty    episodeDifficultyData = null;
    public LFDBchapter curChapterData = null;
    /// <summary>
    /// Code of the chapter scene now loaded, passed as the outgoing scene when ChapterEnd asks the
    /// story scene to switch.
    /// </summary>
    private string curSceneName = string.Empty;
    //연출용
    public LFDirectActor directPlayer = null;
    public LFDirectActor directBossPlayer = null;
    public LFEffectResourceRoot directEffect = null;

    private List<int> listChapterPhotonPlayerID = new List<int>();
    /// <summary>
    /// Photon player IDs that have reported the end of the current cutscene; EndDirect empties it
    /// for the next one.
    /// </summary>
    private List<int> listDirectPhotonPlayerID = new List<int>();
    public bool isBossChapter = false;

    private Dictionary<int, int>         dicPortalPhotonPlayerID = new Dictionary<int, int>();

    /// <summary>
    /// While a boss is registered the goal follows the boss's live position; otherwise it is the
    /// stored goalPos taken from the first GOAL trigger, or zero.
    /// </summary>
    public override Vector3 GoalPos
    {
        get 
        {   
            if( bossPlayer == null ) return goalPos;
            return bossPlayer.transform.position;
        }
    }
    
    /// <summary>
    /// Same order as the semicolon-separated codes in the episode's map_name, so index 0 is chapter
    /// 1.
    /// </summary>
    public List<LFDBchapter> chapterDataList = new List<LFDBchapter>();
    protected LFGameRule.RESULT gameResult;

    /// <summary>
    /// Filled by OnReceiveGameEnd and read when OnReceiveUserGameResult builds the result data, so
    /// it stays None if the results arrive first.
    /// </summary>
    LFResultData.BattleResult battleResult = LFResultData.BattleResult.None;

	void Awake() {
    }

    /// <summary>
    /// Loads the episode and difficulty picked in matchmaking and resolves each chapter code to its
    /// master data. For example, a map_name of "a;b;c" gives three chapters in that order.
    /// </summary>
    public override void GameReadyGo() {
        base.GameReadyGo();

        episodeData = LFMasterData.Instance.episodeData[Singleton<LFMatchMakingManager>.Instance.episodeCode];
        episodeDifficultyData = LFMasterData.Instance.GetEpisodeDifficultyData(Singleton<LFMatchMakingManager>.Instance.episodeCode, Singleton<LFMatchMakingManager>.Instance.episodeDifficulty);
        string[] chaptersCode = episodeData.map_name.Split(';');
        for(int i=0; i<chaptersCode.Length; ++i) {
            LFDBchapter chapterData = LFMasterData.Instance.chapterData[chaptersCode[i]];
            chapterDataList.Add(chapterData);
        }

        // The first chapter's code doubles as the first scene name, which later becomes the
        // outgoing scene in ChapterEnd.
        curChapterData = chapterDataList[0];
        curSceneName = curChapterData.chapter_code;

        // Both counters start at 1 because chapters are numbered from one.
        curChapterIndex =  directIndex = 1;
        // Online, the server plugin is told this player is ready for chapter 1. Offline, the story
        // scene's chapter start coroutine runs at once.
        if (PhotonNetwork.inRoom) {
            LFPlayer me = LFGameManager.Instance.ActorManager.GetMyPlayer();
            Singleton<LFNetworkManager>.Instance.SendServerPluginChapterReady(me.uuid,curChapterIndex,curChapterData.chapter_code);
        }else{
            LFStoryGameScene sgs = LFGameManager.Instance.uiScene as LFStoryGameScene;
            StartCoroutine(sgs.ChapterStart(curChapterIndex));
        }

        // Funnel events are sent only for the two listed episode codes; any other episode sends
        // none.
        switch(episodeData.episode_code){
        case "ep1":
            LFGameManager.Instance.SendFunnel("Story_1_StoryModeChapter1Start");    
            break;
        case "ep2":
            LFGameManager.Instance.SendFunnel("Story_3_StoryModeChapter2Start");
            break;
        
        }

    }

    
    /// <summary>
    /// Takes the goal position from the first GOAL trigger in the loaded map, or zero when the map
    /// has none.
    /// </summary>
    public override void GameStart(LFGameRule.OnGameFinish gameFinishEvent) {
        base.GameStart(gameFinishEvent);
        List<LFTrigger> goalTrigger = LFGameManager.Instance.TriggerManager.GetTriggerListByType(MapTriggerType.GOAL);
        goalPos = goalTrigger.Count > 0 ? goalTrigger[0].transform.position : Vector3.zero;
        Debug.Log("start story");
    }
    
    /// <summary>
    /// The chapter is chosen by curChapterIndex, not by the parameter; the parameter only decides
    /// whether actors are repositioned. An index above the list size is pulled back to the last
    /// chapter, e.g. 4 with three chapters becomes 3 and uses chapterDataList[2].
    /// </summary>
    public void ChapterStart(int chapterIndex = 0) {
        if(curChapterIndex > chapterDataList.Count) {
            Debug.LogError("ChapterStart Index Error "+curChapterIndex);
            curChapterIndex = chapterDataList.Count;
        }
        curChapterData = chapterDataList[curChapterIndex-1];

        this.kz = Time.realtimeSinceStartup;
        // The chapter's time_limit becomes the budget that GetRemainTime counts down.
        limitTime = curChapterData.time_limit;

        // The first chapter keeps everyone where they are. Later chapters move the local player to
        // its slot spawn, or to the origin when there is none, and move AI players to their own
        // spawns.
        if(chapterIndex == 1) {

        }else{
            LFPlayer player = LFGameManager.Instance.ActorManager.GetMyPlayer();

            LFMapTrigger spawn = LFGameManager.Instance.curMap.GetPlayerSpawn(player.SlotIndex);
            if(player) {

                player.SetPos(spawn?spawn.transform.position : Vector3.zero);
            }



            Dictionary<int, LFStoryPlayerData> dic = GetPlayingPlayers();
            var enumerator = dic.GetEnumerator();
            // Steps the dictionary enumerator exactly Count times, which visits each record once,
            // just as a foreach would.
            for(int i=0;i<dic.Count;i++){
                enumerator.MoveNext();
                LFPlayer curPlayer = enumerator.Current.Value.player;

                LFMapOrderComponent orderCom = curPlayer.GetComponentInChildren<LFMapOrderComponent>();
                if (orderCom != null) {
                    orderCom.Init();
                }

                // Map order components are reset for every player, but only AI players are moved
                // here; remote humans place themselves.
                if( curPlayer.isAI == false ) continue;

                spawn = LFGameManager.Instance.curMap.GetPlayerSpawn(curPlayer.SlotIndex);
                if(spawn == null) continue;
                curPlayer.SetPos(spawn.transform.position);
            }
        }
        //몬스터 스폰
        List<LFTrigger> monsterSpawnTriggerList = LFGameManager.Instance.TriggerManager.GetTriggerListByType(MapTriggerType.MONSTERSPAWN);
        // Only Start-type spawn triggers create NPCs here, and only when the trigger has no
        // difficulty or matches the matchmaking difficulty.
        foreach(LFTrigger trigger in monsterSpawnTriggerList)
        {
                LFMonsterSpawnTrigger m_trigger = trigger as LFMonsterSpawnTrigger;
                if( m_trigger.type == LFMonsterSpawnTrigger.MonsterSpawnType.Start )
                {
                    if( m_trigger.difficulty == EPISODEDIFFICULTY.none || m_trigger.difficulty == Singleton<LFMatchMakingManager>.Instance.episodeDifficulty )
                        LFGameManager.Instance.CreateNpc(m_trigger);
                }
        }
        // The boss flag comes from the mission string, so only "boss_battle" chapters count as
        // boss chapters.
        isBossChapter = curChapterData.chapter_mission == "boss_battle";

        List<LFTrigger> goalTrigger = LFGameManager.Instance.TriggerManager.GetTriggerListByType(MapTriggerType.GOAL);


        // Recomputed from the new map's triggers, because ChapterEnd sets goalPos to zero.
        goalPos = goalTrigger.Count > 0 ? goalTrigger[0].transform.position : Vector3.zero;
    }

    /// <summary>
    /// Tears down the chapter and moves on to the next one, or ends the episode.
    /// </summary>
    public void ChapterEnd() {
        if (directPlayer != null &&  directPlayer.gameObject != null) {
            GameObject.Destroy(directPlayer.gameObject);
            directPlayer = null;
        }

        if (directBossPlayer != null &&  directBossPlayer.gameObject != null) {
            GameObject.Destroy(directBossPlayer.gameObject);
            directBossPlayer = null;          
        }

        if (directEffect != null && directEffect.gameObject != null) {
            GameObject.Destroy(directEffect.gameObject);
            directEffect = null;
        }
        // Before the increment, chapterDataList[curChapterIndex] is the next chapter: with
        // curChapterIndex 1 it reads the second entry. The music fades only when that chapter
        // names a BGM longer than one character.
        if(chapterDataList.Count > curChapterIndex && chapterDataList[curChapterIndex].bgm_sound.Length > 1)
            LFBGM.FadeOut();

        // Stops Update and gameplay until EndDirect resumes them after the next cutscene.
        IsGameStart = false;
        LFGameManager.Instance.isGameStart = false;
        
        sendChapterComplete = false;
        chapterComplete = false;
        goalPos = Vector3.zero;

        // After the increment, curChapterIndex points at the next chapter. If it passes
        // chapter_cnt, the win is reported through onGameFinish; otherwise the story scene is
        // asked to switch to the next chapter's scene.
        curChapterIndex++;

        if (curChapterIndex > episodeData.chapter_cnt) {
            //종료(win)
            if(onGameFinish != null) {
                RefreshResultData(LFGameRule.RESULT.WIN);
                onGameFinish(0, LFGameRule.RESULT.WIN);
            }
        }else{

            // Same one-based lookup as ChapterStart, so this is the code of the chapter just
            // entered.
            string nScene = chapterDataList[curChapterIndex-1].chapter_code;

            LFStoryGameScene storyScene = LFGameManager.Instance.uiScene as LFStoryGameScene;
            storyScene.ChapterEnd(curSceneName,nScene);

            curSceneName = nScene;
        }
    }
    
    /// <summary>
    /// Marks the mission done, shows the portal message when the story scene is present, and turns
    /// on every PORTAL trigger in the map.
    /// </summary>
    public void ChapterComplete() {
        chapterComplete = true;

        LFStoryGameScene storyScene = LFGameManager.Instance.uiScene as LFStoryGameScene;
        if( storyScene != null )
            storyScene.ShowNotifyMessage(LFMasterData.GetString("room_noti_portal_available"), LFColorDefine.BLUE, true);

        List<LFTrigger> portal = LFGameManager.Instance.TriggerManager.GetTriggerListByType(MapTriggerType.PORTAL);

        foreach (LFTrigger p in portal) {
            LFPortalTrigger pt = p as LFPortalTrigger;
            pt.EnablePortal();
        }
    }

    /// <summary>
    /// Only the "kill_enemy_all" mission is checked; any other mission string never completes the
    /// chapter through this method.
    /// </summary>
    public void CheckChapterComplete() {
		if (sendChapterComplete)
			return;

        switch(curChapterData.chapter_mission) {
            case "kill_enemy_all":
                bool goal = true;

                // An empty enemy list returns without completing, so a chapter whose NPCs are not
                // registered yet does not count as cleared.
                if(OtherTeamList.Count == 0) return;
                for(int i = 0 ; i < OtherTeamList.Count ; i ++) {
                    // Null entries count as defeated; one living enemy keeps the chapter open.
                    if (OtherTeamList[i] != null && !OtherTeamList[i].statusEffectManager.CurrentDie()) {
                        goal = false;
                        break;
                    }
                }
                if (goal) {
                    LFStoryGameScene storyScene = LFGameManager.Instance.uiScene as LFStoryGameScene;
                    StartCoroutine(storyScene.DirectEpisodeGStarEnd());
					// Raised right after the end cutscene starts, so later frames return at the
					// top of the method.
					sendChapterComplete = true;
                }
                break;
        }
    }

    /// <summary>
    /// Called when a cutscene finishes: it advances the cutscene counter, forgets who reported
    /// ready, and resumes play except in chapter 1, where this method leaves the game stopped.
    /// </summary>
    public void EndDirect() {
        directIndex++;

        listDirectPhotonPlayerID.Clear();

        if (curChapterIndex != 1) {
        	IsGameStart = true;
            LFGameManager.Instance.isGameStart = true;
        }
    }

    public int GetChapterIndex(){
        return curChapterIndex;
    }

    /// <summary>
    /// Dead targets, targets with the invincible and non-target flag, and invisible targets are
    /// refused before the team comparison.
    /// </summary>
    public override bool IsAttackableTarget(LFActor me, LFActor other) {
        if (other.statusEffectManager.CurrentDie()) return false; 
        if (other.statusEffectManager.totalEffectData.invinclibleAndNonTarget) return false; 
        if (other.statusEffectManager.HasEffect<LFPlayerEffectInvisible>()) return false; 
        return me.team != other.team;
    }

    /// <summary>
    /// Same filters as attacking except invincibility, then healing is allowed only inside one's
    /// own team.
    /// </summary>
    public override bool IsHealableTarget(LFActor me, LFActor other) {
        if (other.statusEffectManager.CurrentDie()) return false; 
        if (other.statusEffectManager.HasEffect<LFPlayerEffectInvisible>()) return false; 
        return me.team == other.team;
    }
    
    /// <summary>
    /// Every call rebuilds both team lists from the actor manager.
    /// </summary>
    public override void SetTeam(LFActor actor, bool isai){
        if(actor.type == ActorType.Player)     actor.team = PunTeams.Team.A;
        else                                    actor.team = PunTeams.Team.B;
        SetTeamActorList();
    }

    /// <summary>
    /// A player already registered under the same actor ID is ignored, so repeated calls add no
    /// second record.
    /// </summary>
    public override void RegistPlayer(LFPlayer player, string costumeCode) {
        if (GetStoryPlayerData(player.ID) == null) {
            
            int uuid = player.ID;
            // int.TryParse writes its out value on failure too, so a uuid that is not a number
            // gives 0 here, not the actor ID.
            int.TryParse(player.uuid, out uuid);

            // The display index is the count before the add, so players get 0, 1, 2 in
            // registration order.
            LFStoryPlayerData playerCostumeData = new LFStoryPlayerData(uuid, player, costumeCode, playingPlayer.Count,player.photonPlayerID);
            playingPlayer.Add(player.ID, playerCostumeData);

            // Subscribes the HP handler so the character slot is refreshed on every HP change.
            player.onChangeHp += OnChangeHp;
            
            RefreshPlayerStatus();

            LFStoryGameScene storyScene = GameObject.FindObjectOfType<LFScene>() as LFStoryGameScene;
            storyScene.AddCharSlot(player);
        }
    }

    /// <summary>
    /// Refreshes the character slot with the remaining lives from the story record, not with the HP
    /// values passed in. It returns quietly for actors that are unknown or unregistered.
    /// </summary>
    void OnChangeHp(int playerId, int hp, int deltaVal) {
        LFPlayer player = LFGameManager.Instance.ActorManager.GetPlayer(playerId);
        if (player == null)
            return;

        LFStoryPlayerData data = GetStoryPlayerData(playerId);
        if (data == null)
            return;

        // Finds the UI scene lazily when the game manager has none yet.
        if (null == LFGameManager.Instance.uiScene)
            LFGameManager.Instance.uiScene = GameObject.FindObjectOfType<LFGameScene>();

        LFStoryGameScene story = LFGameManager.Instance.uiScene as LFStoryGameScene;
        story.UpdateCharSlot(player, data.remainLife);
    }

    /// <summary>
    /// Moves the departing player's record onto the AI actor that replaces it, keeping lives and
    /// costume but re-keying the dictionary.
    /// </summary>
    public override void ChangePlayerToAI(LFPlayer player, int oldid) {

        LFGameManager.Instance.uiScene.ChangePlayerToAI(oldid, player);
        LFStoryPlayerData data = GetStoryPlayerData(oldid);
        if (data == null)
            return;

        playingPlayer.Remove(data.ID);
        playingPlayer.Add(player.ID, data);
        data.ID = player.ID;
        data.player = player;

        data.photonPlayerId = player.photonPlayerID;
        // Zeroing the account ID keeps the record from being matched to the departed user when
        // game results arrive.
        data.apiUserId = 0;

        // Removing before adding leaves exactly one subscription, even if this actor was already
        // subscribed.
        player.onChangeHp -= OnChangeHp;
        player.onChangeHp += OnChangeHp;
    }
    
    /// <summary>
    /// Sends slot index, costume, remaining lives and actor ID for each record, but only when a
    /// listener is attached.
    /// </summary>
    public override void RefreshPlayerStatus() {
        base.RefreshPlayerStatus();
        if(onChangePlayerStatus != null) {
            foreach (KeyValuePair<int, LFStoryPlayerData> playCostume in playingPlayer) {
                LFStoryPlayerData storyPlayCostume = playCostume.Value;
                onChangePlayerStatus(storyPlayCostume.index, storyPlayCostume.currentCostume,
                                     storyPlayCostume.remainLife, playCostume.Key);
            }
        }
    }

    /// <summary>
    /// Returns an empty string for actors without a story record.
    /// </summary>
    public override string GetPlayerCostumeCode(LFPlayer owner) {

        LFStoryPlayerData data = GetPlayerData(owner.ID) as LFStoryPlayerData;
        if(data == null) {
            return string.Empty;
        }

        return data.getCurrentCostume();
    }

    /// <summary>
    /// Returns null instead of throwing for IDs not in the dictionary.
    /// </summary>
    public LFStoryPlayerData GetStoryPlayerData(int id) {
        if (playingPlayer.ContainsKey(id)) {
            return playingPlayer[id];
        } else {
            return null;
        }
    }
    
    /// <summary>
    /// Hands out the live dictionary, so changes made by callers change this rule's state.
    /// </summary>
    public Dictionary<int, LFStoryPlayerData> GetPlayingPlayers() {
        return playingPlayer;
    }
    
    /// <summary>
    /// Returns true when this death took the player's last life. A player who is out while others
    /// are still in goes to watch mode on its own client, which tells the server plugin. When every
    /// record is dead, the game ends as a loss.
    /// </summary>
    public override bool DiePlayer(LFPlayer player) {
        LFStoryPlayerData data = GetPlayerData(player.ID) as LFStoryPlayerData;
        if(data == null)
            return false;

        bool gameOverPlayer = data.Die();

        if (gameOverPlayer) {
            LFStoryGameScene storyScene = LFGameManager.Instance.uiScene as LFStoryGameScene;
            storyScene.SetGameOverSlot(player);
            bool allDie = true;
            foreach (KeyValuePair<int, LFStoryPlayerData> playCostume in playingPlayer) {
                // Checks every record, including AI replacements, so the loss needs all of them
                // out.
                if (!playCostume.Value.isDie) {
                    allDie = false;
                    break;
                }
            }

            if (!allDie) {
                //몬스터만 살아있을때에는 게임오버가 아님 내가 죽었는가

                //죽은거쪼이팅~ 관전
                if(player.IsMine){
                    LFGameManager.Instance.ActiveWatchMode(true);
                    Singleton<LFNetworkManager>.Instance.SendServerPluginStoryGameOver(player.uuid,GetChapterIndex(),curChapterData.chapter_code);
                }
            }else{
                //모두 사망
                if(onGameFinish != null)
                {
                    RefreshResultData(LFGameRule.RESULT.LOSE);
                    onGameFinish(0, LFGameRule.RESULT.LOSE);
                }
            }
        } else {
            // 부활
        }

        RefreshPlayerStatus();

        

        // Runs on the owning client even when the player is not out: at one life left or fewer, a
        // usable "bst_cross" item is used.
        if (player.IsProcessIsMine() && data.remainLife <= 1 && Singleton<LFUserData>.Instance.IsUseableInGameItem("bst_cross")) {
            player.UseInGameItem("bst_cross");
        }
        return gameOverPlayer;
    }

    /// <summary>
    /// Returns null when no map is loaded or when reviving; otherwise it returns the player spawn
    /// for the given index. The team argument is not used.
    /// </summary>
    public override LFMapTrigger GetSpawn(bool bRevive, int index, PunTeams.Team team = PunTeams.Team.none) {
        LFMapComponent map = LFGameManager.Instance.curMap;
        if (!map) {
            return null;
        }

        if (bRevive) {
            return null;
        }

        return map.GetPlayerSpawn(index);
    }

    /// <summary>
    /// A revive resets the actor's skills when it has a skill component.
    /// </summary>
    public override void SetReviveBonus(LFPlayer owner) {
        LFSkillBase skillManager = owner.GetComponent<LFSkillBase>();
        if (skillManager != null) {
            skillManager.SkillReset();
        }
    }

    /// <summary>
    /// Players compare teams directly; other actors fall back to the base rule.
    /// </summary>
    public override bool IsMyTeam(LFActor me, LFActor other) {
        if(me is LFPlayer)
            return me.team == other.team;
        return base.IsMyTeam(me, other);
    }

    /// <summary>
    /// Online, the local Photon player's team is compared. Offline, the local player actor's team
    /// is used, and the answer is false when there is none.
    /// </summary>
    public override bool IsMyTeam(LFActor other) {
        if (PhotonNetwork.inRoom)
            return PhotonNetwork.player.GetTeam() == other.team;
        LFPlayer player = LFGameManager.Instance.ActorManager.GetMyPlayer();
        if (player == null)
            return false;

        return player.team == other.team;
    }

    public override LFRulePlayerData GetPlayerData(int viewid) {
        return GetStoryPlayerData(viewid);
    }
    
    protected override void OnTimeEvent(LFGameTimeEvent timeevent, object[] param) {
        if (!PhotonNetwork.inRoom)
            return;
    }

    /// <summary>
    /// All players go to our team; NPCs and the boss, when present, go to the other team that
    /// CheckChapterComplete scans.
    /// </summary>
    public override void SetTeamActorList() {
        ourTeamActorList.Clear();
        otherTeamActorList.Clear();

        LFPlayer mMyPlayer = LFGameManager.Instance.ActorManager.GetMyPlayer();
        List<LFPlayer> mplayerActorList = LFGameManager.Instance.ActorManager.GetPlayerList();
        for (int i = 0; i < mplayerActorList.Count; ++i)  {
            ourTeamActorList.Add(mplayerActorList[i]);
        }

        List<LFNpc> npcList = LFGameManager.Instance.ActorManager.GetNpcList();
        for (int i = 0; i < npcList.Count; ++i) {
            otherTeamActorList.Add(npcList[i]);
        }

        if (LFGameManager.Instance.ActorManager.BossPlayer != null) {
            otherTeamActorList.Add(LFGameManager.Instance.ActorManager.BossPlayer);
        }
    }


    /// <summary>
    /// A goal entry asks the matching goal trigger to send its finish. A goal finish ends the
    /// chapter only when the trigger key equals the current chapter code.
    /// </summary>
    public override void OnReceiveTriggerEvent(LFGame_TriggerEvent eventinfo) {
        LFTrigger.EVENTID eventid = (LFTrigger.EVENTID)eventinfo.eventId;
        switch (eventid) {
            case LFTrigger.EVENTID.GOAL_ENTERPLAYER: {
                    LFGoalTrigger goal = LFGameManager.Instance.TriggerManager.GetTriggerWithKey<LFGoalTrigger>(MapTriggerType.GOAL, eventinfo.triggerKey);
                    if (goal != null) {
                        goal.SendGoalFinish(eventinfo.targetViewID);
                    }
                }
                break;
            case LFTrigger.EVENTID.GOAL_FINISH: {
                    if (curChapterData != null && curChapterData.chapter_code == eventinfo.triggerKey) {
                        ChapterEnd();
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Server plugin trigger keys arrive as strings; a key that cannot be parsed becomes 0 before
    /// lookup. Unknown triggers are ignored, and only INVOKE triggers are acted on.
    /// </summary>
    public void OnReceiveTriggerEvent(LFServerPluginResTriggerEventContainer triggerEvent) {

        int triggerkey = 0;
        int.TryParse(triggerEvent.triggerKey, out triggerkey);

        LFTrigger trigger = LFGameManager.Instance.TriggerManager.GetTrigger<LFTrigger>(triggerkey);

        if(trigger == null)
            return;

        switch(trigger.mapTriggerType) {
            case MapTriggerType.INVOKE:
            {
                LFInvokeTrigger invoketrigger = trigger as LFInvokeTrigger;
                // Fires the invoke trigger, then shows a fixed yellow alert when the story scene
                // is present.
                invoketrigger.Invoke();

                LFStoryGameScene storyScene = LFGameManager.Instance.uiScene as LFStoryGameScene;
                
                if( storyScene != null )
                    storyScene.ShowNotifyMessage("경보 발생! 적 등장!", LFColorDefine.YELLOW, true);

            }
            break;
        }
    }

    /// <summary>
    /// Broadcasts OnRegistBoss to the UI scene's components so they can bind to the new boss.
    /// </summary>
    public override void SetBossPlayer(LFBossPlayer boss) {
        bossPlayer = boss;

        LFGameManager.Instance.uiScene.BroadcastMessage("OnRegistBoss");
    }

    public override LFBossPlayer GetBossPlayer() {
        return bossPlayer;
    }
    public override void OnDieBoss() {
        StartCoroutine(OnDieBossCo());
    }

    /// <summary>
    /// Blocks input and stops gameplay, then waits for the boss death cutscene to finish before
    /// deciding the outcome.
    /// </summary>
    IEnumerator OnDieBossCo(){
        LFStoryGameScene storyScene = LFGameManager.Instance.uiScene as LFStoryGameScene;
        LFChargeControlPanel chargeControlPanel = null;
        if (storyScene != null) {
            chargeControlPanel = storyScene.inputControlPanel as LFChargeControlPanel;
            chargeControlPanel.BlockInput(true);
        }

        IsGameStart = false;
        LFGameManager.Instance.isGameStart = false;

        //ElapseTime 흐름 멈추기

        string bossCode = bossPlayer.bossData.Bosscode;

        yield return StartCoroutine(bossPlayer.customLogic.DieDirectCo());

        // When the current chapter is the last one counted by chapter_cnt, the game is won at once
        // and the episode funnel event is sent.
        if(episodeData.chapter_cnt <= curChapterIndex && onGameFinish != null) {
            IsGameFinish = true;
            RefreshResultData(LFGameRule.RESULT.WIN);
            onGameFinish(0, LFGameRule.RESULT.WIN);

                switch(episodeData.episode_code){
                    case "ep1":
                        LFGameManager.Instance.SendFunnel("Story_2_StoryModeChapter1End");    
                        break;
                    case "ep2":
                        LFGameManager.Instance.SendFunnel("Story_4_StoryModeChapter2End");
                        break;
                    
                }
        }else
        {   
            // Otherwise, online, only the master client sends the trigger event with the chapter
            // code. Offline, the chapter ends right away.
            if(PhotonNetwork.inRoom == true) {
                if(PhotonNetwork.isMasterClient){
                    Singleton<LFNetworkManager>.Instance.SendTriggerEvent(1,curChapterData.chapter_code,0,string.Empty,string.Empty);
                } 
            }else{
                ChapterEnd();
            }
        }
    }

    /// <summary>
    /// Takes each costume code's text before the first underscore, e.g. "abc_01" gives "abc". A
    /// code with no underscore is returned whole.
    /// </summary>
    public override List<string> GetAllPlayerRace() {
        List<string> result = new List<string>();

        foreach (KeyValuePair<int, LFStoryPlayerData> playerCostume in playingPlayer) {
            LFStoryPlayerData data = playerCostume.Value;
            result.Add(data.getCurrentCostume().Split('_')[0]);
        }

        return result;
    }


    /// <summary>
    /// Does nothing until the game is started. Time over is reported once, because checkTimeEnd
    /// then short-circuits later frames.
    /// </summary>
    public override void Update() {
        if (!IsGameStart)
            return;

        base.Update();

        if(checkTimeEnd)
            return;
        
        if(!checkTimeEnd && GetRemainTime() <= 0) {
            if(onGameFinish != null) {
                RefreshResultData(LFGameRule.RESULT.TIMEOVER);
                onGameFinish(1, LFGameRule.RESULT.TIMEOVER);
            }
            checkTimeEnd = true;
            return;
        }

        // The countdown effect is shown on every frame with ten seconds or less left, before the
        // mission check.
        if(GetRemainTime() <= 10){
            ShowCountDownEffect();
        }

        CheckChapterComplete();
    }

    /// <summary>
    /// Before the game starts, and while it has not ended, the full limit is returned. After that
    /// the value is clamped at zero, e.g. limit 180 and elapsed 175.5 give 4.5, which is inside the
    /// countdown window.
    /// </summary>
    public override float GetRemainTime() {
        if (!LFGameManager.Instance.isGameStart && !LFGameManager.Instance.isGameEnd) {
            return limitTime;
        }
        if (limitTime < RealElapseTime) {
            return 0;
        }
        return limitTime - RealElapseTime;
    }

    //보스 찾아서 등장로직 수행 
    public IEnumerator Episode1BossLoadCo() {

        //몬스터 스폰
        List<LFTrigger> bossTriggerList = LFGameManager.Instance.TriggerManager.GetTriggerListByType(MapTriggerType.BOSSSPAWN);
        // Spawns every boss trigger that has no difficulty or matches the chosen difficulty, then
        // waits until SetBossPlayer has stored the boss.
        foreach(LFTrigger trigger in bossTriggerList)
        {
                LFBossSpawnTrigger m_trigger = trigger as LFBossSpawnTrigger;
                if( m_trigger.difficulty == EPISODEDIFFICULTY.none || m_trigger.difficulty == Singleton<LFMatchMakingManager>.Instance.episodeDifficulty )
                m_trigger.SpawnBoss();
        }

        //보스 락 온 세팅(보스 로딩 끝난다음 바로간다)
        while(null == bossPlayer) {
            yield return null;
        }
    }

    //보스 등장연출 시작
    public IEnumerator Episode1BossStartCo() {
        // Starts the boss entrance cutscene without waiting for it, then waits for the local
        // player to exist before walking the party forward.
        StartCoroutine(bossPlayer.customLogic.StartDirectCo());

        LFPlayer player = LFGameManager.Instance.ActorManager.GetMyPlayer();

        while(player == null) {
            yield return null;
            player = LFGameManager.Instance.ActorManager.GetMyPlayer();
        }
        yield return null;

        Vector3 forceGoalPos = player.transform.position;
        // The offset is 5 units along world +Z, applied to the local player and to each AI player.
        Vector3 deltaPos = new Vector3(0, 0.0f, 5);
        player.Controller.ForceMove(forceGoalPos + deltaPos, true);

        Dictionary<int, LFStoryPlayerData> dic = GetPlayingPlayers();
        var enumerator = dic.GetEnumerator();
        for(int i=0;i<dic.Count;i++){
            enumerator.MoveNext();
            LFPlayer curPlayer = enumerator.Current.Value.player;
            if( curPlayer.isAI == false ) continue;

            forceGoalPos = curPlayer.transform.position;
            curPlayer.Controller.ForceMove(forceGoalPos + deltaPos, true);
        }

        yield return null;

        float timeCheck = 0f;
        // Waits until the local player is within 0.1 of its destination, or until about two
        // seconds of smoothed frame time have passed, then stops every forced move.
        while (player.navMeshAgent.remainingDistance > 0.1f) {
            timeCheck += Time.smoothDeltaTime;
            if (timeCheck > 2f) { // 2초 이상걸리면 강제로준다.
                break;
            }

            yield return null;
        }
        player.Controller.StopForceMove();
        enumerator = dic.GetEnumerator();
        for(int i=0;i<dic.Count;i++){
            enumerator.MoveNext();
            LFPlayer curPlayer = enumerator.Current.Value.player;
            if( curPlayer.isAI == false ) continue;

            curPlayer.Controller.StopForceMove();
        }
    }

    private void RefreshResultData(LFGameRule.RESULT end) {
    }

	/// <summary>
	/// Maps the winner code: "U" is a win, "T" is a time over, and anything else is a loss; the
	/// battle result is derived from it.
	/// </summary>
	public override void OnReceiveGameEnd(LFServerPluginGameEnd enddata) {
		gameResult = LFGameRule.RESULT.LOSE;
        if (enddata.winner == "U") {
			gameResult = LFGameRule.RESULT.WIN;
		}else if(enddata.winner == "T"){
            gameResult = LFGameRule.RESULT.TIMEOVER;
        }

		battleResult = GetBattleResult(gameResult);
	}
	/// <summary>
	/// Builds the result screen data from the server's per-user results, the story records and the
	/// local tier and rating.
	/// </summary>
	public override void OnReceiveUserGameResult(LFServerPluginResGameOverContainer result) {
		List<LFResultUserInfo> resultUserInfos = new List<LFResultUserInfo>();
		LFPlayer me = LFGameManager.Instance.ActorManager.GetMyPlayer();
		LFServerPluginResResult myResult = null;

		// Starts as a copy of every story record; records matched to a server result are removed,
		// so the remainder are players the server did not report.
		List<LFStoryPlayerData> recordDatas = new List<LFStoryPlayerData>();
		foreach(KeyValuePair<int, LFStoryPlayerData> keyValuePair in playingPlayer) {
			recordDatas.Add(keyValuePair.Value);
			Debug.LogWarning("LFStoryPlayerData:" + keyValuePair.Value.userName + ":" + keyValuePair.Value.apiUserId);
		}

		for (int i = 0; i < result.resResultOfGame.Count; ++i) {

            if(MonoSingleton<LFSocketManager>.Instance.groupData != null) {
                // The group score update runs for every result, before the record lookup, so it
                // also runs for users with no matching record.
                MonoSingleton<LFSocketManager>.Instance.groupData.AddScore(result.resResultOfGame[i].user_idx.ToString(), result.resResultOfGame[i].updown);
            }

			LFServerPluginResResult userResult = result.resResultOfGame[i];
			// The local user's own result is found by account index and later drives the tier and
			// rating change.
			if (userResult != null && userResult.user_idx == Singleton<LFUserData>.Instance.UserInfoV2.UserIdx) {
				myResult = userResult;
			}

			LFStoryPlayerData data = GetStoryPlayerDataByApiIdx(userResult.user_idx);
			if (data == null) {
				Debug.LogError("OnReceiveGameResult Error : not find useridx "+userResult.user_idx);
				continue;
			}

			recordDatas.Remove(data);

			LFResultUserInfo userInfo = new LFResultUserInfo();
			userInfo.isMine = data.ID == me.ID;
			userInfo.userIdx = data.apiUserId;
			userInfo.team = PunTeams.Team.A;
			userInfo.nickName = data.userName;
			userInfo.costumeCode = data.currentCostume;
			userInfo.isPlayer = true;
			LFPlayer gameResultPlayer = LFGameManager.Instance.ActorManager.GetPlayer(data.ID);
			if (gameResultPlayer == null || gameResultPlayer.isAI) {
				userInfo.isPlayer = false;
			}
			userInfo.isMyTeam = true;
			List<LFResultReward> rewards = new List<LFResultReward>();
			for (int j = 0; j < userResult.rewards.Count; j ++) {
				// Rank rewards are left out of the per-user reward list.
				if (GetRewardType(userResult.rewards[j].type) == LFResultData.RewardType.RANK) {
					continue;
				}

				LFResultReward r = new LFResultReward();
				r.type = GetRewardType(userResult.rewards[j].type);
				r.rank = userResult.rewards[j].rank;
				r.badge = userResult.rewards[j].badge;
				r.cardcode = userResult.rewards[j].card;
				r.userIdx = userResult.user_idx;
				r.cardValue = userResult.rewards[j].card_value;

				rewards.Add(r);
			}
			userInfo.rewards = rewards.ToArray();
			resultUserInfos.Add(userInfo);
		}

		// Players with no server result still appear, marked as not the local player and with no
		// rewards.
		if (recordDatas.Count > 0) {
			for (int j = 0; j < recordDatas.Count; j ++) {

				LFResultUserInfo userInfo = new LFResultUserInfo();
				userInfo.isMine = false;
				userInfo.userIdx = recordDatas[j].apiUserId;
				userInfo.team = PunTeams.Team.A;
				userInfo.nickName = recordDatas[j].userName;
				userInfo.costumeCode = recordDatas[j].getCurrentCostume();
				userInfo.isPlayer = true;
				LFPlayer gameResultPlayer = LFGameManager.Instance.ActorManager.GetPlayer(recordDatas[j].ID);
				if (gameResultPlayer == null || gameResultPlayer.isAI) {
					userInfo.isPlayer = false;
				}
				userInfo.isMyTeam = true;
				userInfo.rewards = new LFResultReward[0];
				resultUserInfos.Add(userInfo);
			}
		}

		// The list is padded to three entries with copies of the first entry's identity, marked as
		// non-players.
		if (resultUserInfos.Count < 3) {
			for (int i = resultUserInfos.Count; i < 3; ++i) {

				LFResultUserInfo userInfo = new LFResultUserInfo();
				userInfo.isMine = false;
				userInfo.userIdx = resultUserInfos[0].userIdx;
				userInfo.team = resultUserInfos[0].team;
				userInfo.nickName = resultUserInfos[0].nickName;
				userInfo.costumeCode = resultUserInfos[0].costumeCode;
				userInfo.isPlayer = false;
				userInfo.isMyTeam = true;
				userInfo.rewards = new LFResultReward[0];
				resultUserInfos.Add(userInfo);
			}
		}

		LFGameManager.resultData = new LFResultData(LFResultData.BattleType.Story, battleResult, resultUserInfos.ToArray());
		string myBeforeTier = Singleton<LFUserData>.Instance.UserInfoV2.UserTier;
		int myBeforeRating = Singleton<LFUserData>.Instance.UserInfoV2.UserPoint;

		if (myResult != null) {
			string myTierResult = myResult.tier;
			if (myTierResult == null || myTierResult.Length <= 0) {
				myTierResult = myBeforeTier;
			}
			// The new rating is clamped at zero, e.g. 20 plus an updown of -35 gives 0. An empty
			// tier from the server keeps the previous tier.
			int myRatingResult = (int) Mathf.Max(0, myBeforeRating + myResult.updown);
			LFGameManager.resultData.SetTier(
				myTierResult,
				myBeforeTier,
				myRatingResult,
				myBeforeRating);
		}
		else {
			// Without the local user's own result, tier and rating are shown unchanged.
			LFGameManager.resultData.SetTier(
				myBeforeTier,
				myBeforeTier,
				myBeforeRating,
				myBeforeRating);
		}

		Debug.Log("Result:" + JsonUtility.ToJson(LFGameManager.resultData) + LFGameManager.resultData.mUserInfos.Length);

		base.OnReceiveUserGameResult(result);
	}

	/// <summary>
	/// Linear search by account ID; returns the first match, or null.
	/// </summary>
	protected LFStoryPlayerData GetStoryPlayerDataByApiIdx(int idx) {
		foreach(KeyValuePair<int, LFStoryPlayerData> keyValuePair in playingPlayer) {
			if (keyValuePair.Value.apiUserId == idx) {
				return keyValuePair.Value;
			}
		}
		return null;
	}




    /// <summary>
    /// Records a player's end-of-cutscene report once, and warns on duplicates. Nothing is shown
    /// until the local player has reported; after that, the number of players still missing is
    /// displayed, e.g. 3 players with 2 reports shows 1.
    /// </summary>
    public void RecvEndDirectReady(int playerID) {

        if(listDirectPhotonPlayerID.Contains(playerID) == false) {
            listDirectPhotonPlayerID.Add(playerID);
        }
        else {
            Debug.LogWarning("Already RecvEndDirectReady : "+playerID);
        }

        if(listDirectPhotonPlayerID.Contains(PhotonNetwork.player.ID) == false) return; 

        int wait = playingPlayer.Count - listDirectPhotonPlayerID.Count;

        if( wait > 0 ) {
            LFStoryGameScene storyScene = LFGameManager.Instance.uiScene as LFStoryGameScene;
            storyScene.ShowNotifyMessage(string.Format(LFMasterData.GetString("room_noti_waitplayer"), wait), LFColorDefine.YELLOW, false);
        }
    }

    /// <summary>
    /// Only the team list is updated; the player's story record stays in the dictionary.
    /// </summary>
    public override void OnPhotonPlayerDisconnected(LFPlayer player)
    {
        if(null == player) {
            return;
        }

        ourTeamActorList.Remove(player);
    }


	/// <summary>
	/// Waits one frame, then creates two cutscene actors from the same Player_Direct prefab, from
	/// asset bundles or Resources depending on the system setting. It gives them different models
	/// and start positions and the same angle. ChapterEnd destroys both.
	/// </summary>
	public IEnumerator DirectEpisode1() {
        yield return null;

        GameObject playerObj = null;
        if(LFDataManager.systemInfo.useAssetBundles) {
            string filePath = "Player_Direct";
            playerObj = LFGameManager.Resource.GetAssetPreLoad<GameObject>(filePath.ToLower(), filePath.ToLower());
        }else{
            playerObj = Instantiate(Resources.Load("AssetBundle/Character/Player_Direct")) as GameObject;            
        }

        directPlayer = playerObj.GetComponent<LFDirectActor>();

        string filePathName = "Pc/my_origin";
        Vector3 startPos = new Vector3(0, 2, 0);
        float angle = 200;
        directPlayer.Init(filePathName, startPos, angle, 1);




        if(LFDataManager.systemInfo.useAssetBundles) {
            string filePath = "Player_Direct";
            playerObj = LFGameManager.Resource.GetAssetPreLoad<GameObject>(filePath.ToLower(), filePath.ToLower());
        }else{
            playerObj = Instantiate(Resources.Load("AssetBundle/Character/Player_Direct")) as GameObject;            
        }

        directBossPlayer = playerObj.GetComponent<LFDirectActor>();

        filePathName = "Boss/bh_hand";
        startPos = new Vector3(0.5f, 1, 1);
        directBossPlayer.Init(filePathName, startPos, angle, 1);
    }

    /// <summary>
    /// Waits until at least one player is registered, then spawns the boss triggers for the chosen
    /// difficulty.
    /// </summary>
    public IEnumerator DirectEpisode2() {

        while(playingPlayer.Count == 0) {
            yield return null;
        }

         //몬스터 스폰
        List<LFTrigger> bossTriggerList = LFGameManager.Instance.TriggerManager.GetTriggerListByType(MapTriggerType.BOSSSPAWN);
        foreach(LFTrigger trigger in bossTriggerList)
        {
                LFBossSpawnTrigger m_trigger = trigger as LFBossSpawnTrigger;
                if( m_trigger.difficulty == EPISODEDIFFICULTY.none || m_trigger.difficulty == Singleton<LFMatchMakingManager>.Instance.episodeDifficulty )
                m_trigger.SpawnBoss();
        }

        // After a pause the party is walked forward, the same way as in Episode1BossStartCo.
        yield return new WaitForSeconds(1.75f);

        //이렌 달려가게 하자
        LFPlayer player = LFGameManager.Instance.ActorManager.GetMyPlayer();
        
        while(player == null) {
            yield return null;
            player = LFGameManager.Instance.ActorManager.GetMyPlayer();
        }
        yield return null;

        Vector3 forceGoalPos = player.transform.position;
        Vector3 deltaPos = new Vector3(0, 0.0f, 5);
        player.Controller.ForceMove(forceGoalPos + deltaPos, true);

        Dictionary<int, LFStoryPlayerData> dic = GetPlayingPlayers();
        var enumerator = dic.GetEnumerator();
        for(int i=0;i<dic.Count;i++){
            enumerator.MoveNext();
            LFPlayer curPlayer = enumerator.Current.Value.player;
            if( curPlayer.isAI == false ) continue;

            forceGoalPos = curPlayer.transform.position;
            curPlayer.Controller.ForceMove(forceGoalPos + deltaPos, true);
        }

        // Waits one second, then up to about two seconds more for the local player to arrive,
        // before stopping every forced move.
        yield return new WaitForSeconds(1);
        float timeCheck = 0f;
        while (player.navMeshAgent.remainingDistance > 0.1f) {
            timeCheck += Time.smoothDeltaTime;
            if (timeCheck > 2f) { // 2초 이상걸리면 강제로준다.
                break;
            }

            yield return null;
        }
        player.Controller.StopForceMove();
        enumerator = dic.GetEnumerator();
        for(int i=0;i<dic.Count;i++){
            enumerator.MoveNext();
            LFPlayer curPlayer = enumerator.Current.Value.player;
            if( curPlayer.isAI == false ) continue;

            curPlayer.Controller.StopForceMove();
        }

        yield return new WaitForSeconds(1);

        //보스 락 온 세팅(보스 로딩 끝난다음 바로간다)
        while(null == bossPlayer) {
            yield return null;
        }

        yield return StartCoroutine(bossPlayer.customLogic.StartDirectCo());
    }

    /// <summary>
    /// Linear search by Photon player ID that logs each record it checks; returns null when none
    /// matches.
    /// </summary>
    protected LFStoryPlayerData GetStoryPlayerDataByPhotonPlayerId(int id) {
        foreach(KeyValuePair<int, LFStoryPlayerData> keyValuePair in playingPlayer) {
            Debug.LogWarning("GetStoryPlayerDataByPhotonPlayerId :"+keyValuePair.Value.photonPlayerId+":"+keyValuePair.Key);
            if (keyValuePair.Value.photonPlayerId == id) {
                return keyValuePair.Value;
            }
        }
        return null;
    }


}
