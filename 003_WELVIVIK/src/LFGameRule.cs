/*
 * Base game mode for a match. Subclasses override the virtual hooks for teams, targeting, spawns,
 * scoring and flags, while this class keeps the shared clock, the global timed events and the
 * end-of-match flow. GameReadyGo clears the start flags. GameStart records the clock origin,
 * stores the finish callback and sorts the actors into our-team and other-team lists, and Update
 * then starts each time event that is due. In a Photon room a due event goes to the server plugin;
 * offline it goes straight to OnTimeEventFromServer, which marks it finished and notifies
 * listeners. GoToResultScene waits for the server's user result before it disconnects and loads
 * the result scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using IO.Swagger.V2.Models;


/// <summary>
/// Most virtual members here do nothing or return false, null, 0 or -1, so a mode keeps these
/// defaults for any hook it does not override. With the base IsMyTeam, for example, every player
/// lands in the other-team list.
/// </summary>
public class LFGameRule : MonoBehaviour
{
    public delegate void OnGameFinish(int endType, object param);
    protected OnGameFinish onGameFinish;
    public delegate void OnPlayerGameOver(LFPlayer gameOverPlayer, int rank);
    public OnPlayerGameOver onPlayerGameOver;
    public delegate void OnChangePlayerStatus(int num, string costumeName, int remainCount, int playerId);
    public OnChangePlayerStatus onChangePlayerStatus;
    public delegate void OnChangeTeamBattlePlayerStatus(int num, string costumeCode, bool isDie, PunTeams.Team team, int playerId);
    public OnChangeTeamBattlePlayerStatus onChangeTeamBattlePlayerStatus;

    public delegate void OnTimeEventDelegate(LFGameTimeEvent timeEvent, object[] param = null);
    public OnTimeEventDelegate onTimeEvent;

    public bool IsGameStart = false;
    public bool IsGameFinish = false;

    /// <summary>
    /// Set by OnReceiveUserGameResult and polled by WaitGoToResultSceneCo. GameReadyGo, GameStart
    /// and the end of that coroutine clear it.
    /// </summary>
    protected bool isReceiveUserResultFromServer = false;

    public float killBonusRate = 0;
    public float startSkillCollTimeRate = 0;

    //갯수가 적어서 리스트사용함.
    protected List<LFGameRuleTimeEventData> globalTimeEvents = new List<LFGameRuleTimeEventData>();
    protected Dictionary<LFPlayer, List<LFGameRuleTimeEventData>> playerTimeEvents = new Dictionary<LFPlayer, List<LFGameRuleTimeEventData>>();
    private Dictionary<LFPlayer, OnTimeEventDelegate> playerTimeEventDelegate = new Dictionary<LFPlayer, OnTimeEventDelegate>();

    protected List<LFActor> ourTeamActorList = new List<LFActor>();
    protected List<LFActor> otherTeamActorList = new List<LFActor>();
    protected bool isShowCountDownEffect = false;

    
    /// <summary>
    /// Clock origin in realtimeSinceStartup seconds, set by GameStart. Update pushes it forward
    /// while the system time-stop is on, so RealElapseTime holds still during the stop.
    /// </summary>
    protected float kz = 0;

    /// <summary>
    /// Seconds since GameStart on the unscaled real-time clock, or 0 before the start. For example,
    /// kz at 120.0 and realtimeSinceStartup at 150.5 give 30.5.
    /// </summary>
    protected float RealElapseTime
    {
        get {
            if (IsGameStart) {
                return Time.realtimeSinceStartup - kz;
            }
            return 0;
        }
    }
    public delegate void OnPlayerKill(string killerCode, int killerGrade, string killedCode, int killedGrade);
    public OnPlayerKill onPlayerKill;

    public float limitTime = 0;

    public string phaseType = string.Empty;

    protected Vector3 goalPos = Vector3.zero;
    public virtual Vector3 GoalPos
    {
        get { return goalPos; }
    }

    public enum RESULT
    {
        NONE,       //결과 없음
        WIN,        //A 승리
        LOSE,       //B 승리
        TIMEOVER,    //재대결해야함
        DRAW
    };

    public RESULT resultState = RESULT.NONE;

    public virtual bool IsAttackableTarget(LFActor me, LFActor other)
    {
        return false;
    }

    public virtual bool IsHealableTarget(LFActor me, LFActor other)
    {
        return false;
    }

    /// <summary>
    /// Resets the start, countdown and server-result flags before a round so that GameStart and
    /// GoToResultScene begin from a clean state. It leaves kz and the registered time events
    /// untouched.
    /// </summary>
    public virtual void GameReadyGo()
    {
        isReceiveUserResultFromServer = false;
        IsGameStart = false;
        LFGameManager.Instance.isGameStart = false;
        isShowCountDownEffect = false;
    }

    /// <summary>
    /// Marks the game started on this rule and on LFGameManager, then sets kz so that
    /// RealElapseTime counts from here. SetTeamActorList runs last, so it sorts only the actors
    /// that exist at this call.
    /// </summary>
    public virtual void GameStart(OnGameFinish gameFinishEvent)
    {
        IsGameStart = true;
        LFGameManager.Instance.isGameStart = true;
        isShowCountDownEffect = false;
        isReceiveUserResultFromServer = false;
        kz = Time.realtimeSinceStartup;
        onGameFinish = gameFinishEvent;
        SetTeamActorList();
    }

    public override string ToString()
    {
        return "LFGameRule";
    }


    //본 게임이 시작될 계임에서 플레이어의 캐릭을 세팅할때 
    public virtual void EnterActors(List<LFPlayer> actors)
    {
        
    }

    public virtual void SetTeam(LFActor actor, bool isai)
    {

    }


    protected bool checkTimeEnd = false;

    /// <summary>
    /// Checks every global time event on each frame and starts those that CheckEvent reports as
    /// due. In a room CheckEvent skips an event once it has been sent. Offline the event is
    /// dispatched at once and marked finished, so an event whose type is registered only once
    /// starts once.
    /// </summary>
    public virtual void Update()
    {
        // While time-stop is on, kz grows by the smoothed frame time, which removes the paused
        // span from the elapsed clock.
        if(LFDataManager.systemInfo.timeStop)
        {
            kz += Time.smoothDeltaTime;
        }
        for(int i=0;i<globalTimeEvents.Count;i++)
        {
            LFGameRuleTimeEventData evtdata = globalTimeEvents[i];
            if (evtdata.CheckEvent(RealElapseTime))
            {
                TimeEventStart(evtdata);
            }
        }
    }

    //원웨이로만 전달됨
    public List<LFGameRuleTimeEventData> GetGlobalTimeEvents()
    {
        // Returns the live list, not a copy, so changes made through it affect what Update checks.
        return globalTimeEvents;
    }

    #region 시간 이벤트
    //발생하는 클라이언트
    public void TimeEventStart(LFGameRuleTimeEventData eventData)
    {
        // Online, the event is flagged as sent and its id and parameters go to the server plugin;
        // the local handler runs only when OnTimeEventFromServer is later called with that id.
        // Offline, the handler runs immediately.
        if(PhotonNetwork.inRoom)
        {
            eventData.EventSendStart();
            LFNetworkManager.Instance.SendServerPluginRuleTimeEvent((int)eventData.mTimeEvent, eventData.mParam);
        }
        else
        {
            OnTimeEventFromServer((int)eventData.mTimeEvent);
        }
    }

    //각각의 클라이언트에서 발생함
    //PhotonNetwork.OnEventCall Processing 구문에서 실행됨.
    private LFGameRuleTimeEventData GetGlobalEventData(int eventId)
    {
        // Searches linearly by event type and returns the first match. If one type is registered
        // several times, later registrations are never returned here.
        for(int i=0;i<globalTimeEvents.Count;i++)
        {
            if((int)globalTimeEvents[i].mTimeEvent == eventId)
            {
                return globalTimeEvents[i];
            }
        }
        return null;
    }

    public void OnTimeEventFromServer(int eventId)
    {
        // Unknown ids and finished events are ignored, so a repeated call has no effect. Otherwise
        // the event is marked finished, then the listeners on onTimeEvent run, and then the
        // subclass hook OnTimeEvent.
        LFGameRuleTimeEventData eventData = GetGlobalEventData(eventId);
        if (eventData == null) return;
        if (eventData.mEventFinish) return;

        eventData.EventStart();
        if (onTimeEvent != null)
        {
            onTimeEvent(eventData.mTimeEvent, eventData.mParam);
        }
        OnTimeEvent(eventData.mTimeEvent, eventData.mParam);
    }

    protected virtual void OnTimeEvent(LFGameTimeEvent timeevent, object[] param)
    {
    }
    #endregion

    #region 팀 처리
    public virtual bool IsMyTeam(LFActor me, LFActor other)
    {
        return false;
    }
    public virtual bool IsMyTeam(LFActor other)
    {
        return false;
    }
    #endregion

    #region 시간 이벤트 추가
    /// <summary>
    /// Only appends to the list. An event is due once RealElapseTime passes eventElapseTime, so an
    /// event registered after that point starts on the next Update.
    /// </summary>
    public virtual void RegistGameTimeEvent(LFGameTimeEvent timeEvent, float eventElapseTime, params object[] param)
    {
        globalTimeEvents.Add(new LFGameRuleTimeEventData(timeEvent, eventElapseTime, param));
    }
    /// <summary>
    /// Creates the player's list on first use, or when the stored entry is null, before appending.
    /// </summary>
    public virtual void RegistPlayerGameTimeEvent(LFPlayer player, LFGameTimeEvent timeEvent, float eventElapseTime)
    {
        if(!playerTimeEvents.ContainsKey(player) || playerTimeEvents[player]==null)
        {
            playerTimeEvents[player] = new List<LFGameRuleTimeEventData>();
        }
        playerTimeEvents[player].Add(new LFGameRuleTimeEventData(timeEvent, eventElapseTime));
    }
    #endregion

    #region 이벤트 등록 함수
    public virtual void RegistPlayerGameOverDelegate(OnPlayerGameOver gameOverDelegate)
    {
        onPlayerGameOver += gameOverDelegate;
    }

    public virtual void RegistTimeEventDelegate(OnTimeEventDelegate timedelegate)
    {
        onTimeEvent += timedelegate;
    }
    #endregion

    #region 캐릭터 상태와 관련된 코드
    //캐릭터 죽음
    public virtual bool DiePlayer(LFPlayer player)
    {
        return true;
    }

    //캐릭터 부활
    public virtual void RevivePlayer(LFPlayer player)
    {
    }

    #endregion
    //참전자 등록
    public virtual void RegistPlayer(LFPlayer player, string costumecode)
    { }

    public virtual void ChangePlayerToAI(LFPlayer player, int oldid)
    {
    }

    //플레이어 정보 가져오기
    public virtual LFRulePlayerData GetPlayerData(int viewid)
    {
        return null;
    }

    public virtual LFRulePlayerData GetPlayerDataByPhotonPlayerId(int photonPlayerId)
    {
        return null;
    }

    //스폰 지점 구하기
    public virtual LFMapTrigger GetSpawn(bool bRevive, int index, PunTeams.Team team = PunTeams.Team.none)
    {
        return null;
    }

    //킬별도 추가
    public virtual void SetKillBonus(LFPlayer owner , LFPlayer target)
    {
        // The kill UI is shown only outside a Photon room. With a killer, the killer must be the
        // local player and a target must exist. With no killer, the target must be the local
        // player, and the killer fields are passed empty.
        LFGameScene scene = LFGameManager.Instance.uiScene as LFGameScene;
        if (owner != null)
        {


            if (!PhotonNetwork.inRoom)
            {
                if (owner.IsProcessIsMine() && scene != null)
                {
                    if (target != null)
                    {
                        scene.ShowKillUI(owner.team, owner.userName, owner.raceData.racecode, target.team, target.userName, target.raceData.racecode);
                    }
                }
            }
        }
        else {
            if (!PhotonNetwork.inRoom)
            {
                if (target != null && target.IsProcessIsMine() && scene != null) {

                    scene.ShowKillUI(PunTeams.Team.none, string.Empty, string.Empty, target.team, target.userName, target.raceData.racecode);
                }
            }
        }
    }

    //부활 추가 획득 추가
    public virtual void SetReviveBonus(LFPlayer owner)
    {

    }
    public virtual string GetPlayerCostumeCode(LFPlayer owner)
    {
        return "lu_train";
    }

    public virtual void AddKillCount(LFPlayer owner)
    {

    }

    public virtual LFSurvivalPlayerData GetSurvivalPlayerData(int id)
    {
        return null;
    }
    public virtual void RefreshPlayerStatus()
    {
    }

    public virtual void OnPhotonPlayerDisconnected(LFPlayer player)
    {

    }

    public virtual void OnPhotonPlayerDisconnected(PhotonPlayer player)
    {

    }

    public virtual void OnMasterClientSwitched(bool ismine)
    {

    }

    public virtual bool IsEnableGetFlag(LFActor actor) {
        return false;
    }
    public virtual bool HasFlagPlayer(LFActor actor) {
        return false;
    }

    public virtual void OnCreateFlag(Vector3 pos) {

    }

    //아군 베이스 가서 깃발 가져오기(가져가는 중 )
    public virtual void GainTeamBattleFlag(LFPlayer player) {
    }

    //가져가는 중 신호가 옴.(클라 신호)
    public virtual void OnGainTeamBattleFlag(LFPlayer player) {

    }

    //가져가는 중 취소
    public virtual void CancelGainTeamBattleFlag(LFPlayer player)
    {
    }

    //가져가는 중 취소 됨.(클라 신호)
    public virtual void OnCancelGainTeamBattleFlag(LFPlayer player)
    {

    }

    //적의 베이스에서 깃발 가져오기
    public virtual void GetTeamBattleFlag(LFPlayer player) {

    }

    //적의 베이스에서 깃발 가져옴.(클라 신호)
    public virtual void OnGetTeamBattleFlag(LFPlayer player) {

    }

    //깃발 드랍
    public virtual void DropTeamBattleFlag(LFPlayer player) {

    }

    //깃발 드랍 완료.(클라 신호)
    public virtual void OnDropTeamBattleFlag(LFPlayer player, Vector3 pos) {

    }
    //깃발 안들고 있으면 null 리턴
    public virtual LFTeamBattleFlag GetTeamBattleFlag()
    {
        return null;
    }

    //깃발 드랍시 플래그 생성
    public virtual void SetTeamBattleFlag(LFTeamBattleFlag flag) {

    }

    //포인트 획득
    public virtual void AddTeamBattlePoint(LFPlayer player, int addpoint) {

    }

    public virtual void AddTeamBattlePointAll(int addpoint)
    {
    }

    public virtual void OnSetTeamBattlePoint(int ateampoint, int bteampoint) {

    }

    public virtual float GetPlayerFlagGainTime(LFPlayer player) {
        return -1;
    }

    public virtual LFPlayer GetPlayerByGainFlag() {
        return null;
    }
    //보스가 생길때
    public virtual void SetBossPlayer(LFBossPlayer boss) {

    }

    //보스 정보 리턴
    public virtual LFBossPlayer GetBossPlayer() {
        return null;
    }

    //보스가 죽었을때
    public virtual void OnDieBoss() {

    }

    public virtual List<string> GetAllPlayerRace() {
        return null;
    }

    public virtual float GetRemainTime() {
        return 0;
    }

    /// <summary>
    /// Returns the same list instance that SetTeamActorList clears and refills, so a stored
    /// reference sees each rebuild.
    /// </summary>
    public List<LFActor> OurTeamList {
        get {
            return ourTeamActorList;
        }
    }

    public List<LFActor> OtherTeamList {
        get {
            return otherTeamActorList;
        }
    }

    /// <summary>
    /// Sorts every player, the local one included, by IsMyTeam against the local player. It then
    /// adds every NPC, and the boss if there is one, to the other-team list. When IsMyTeam returns
    /// false for everyone, as the base version does, the our-team list ends up empty.
    /// </summary>
    public virtual void SetTeamActorList() {
        ourTeamActorList.Clear();
        otherTeamActorList.Clear();
        LFPlayer myplayer = LFGameManager.Instance.ActorManager.GetMyPlayer();
        List<LFPlayer> Allplayers = LFGameManager.Instance.ActorManager.GetPlayerList();
        for (int i = 0; i < Allplayers.Count; i++) {
            if (IsMyTeam(myplayer, Allplayers[i]))
            {
                ourTeamActorList.Add(Allplayers[i]);
            }
            else
            {
                otherTeamActorList.Add(Allplayers[i]);
            }
        }

        List<LFNpc> Allnpcs = LFGameManager.Instance.ActorManager.GetNpcList();
        for (int i = 0; i < Allnpcs.Count; i++)
        {
            otherTeamActorList.Add(Allnpcs[i]);
        }

        if(LFGameManager.Instance.ActorManager.BossPlayer != null)
        {
            otherTeamActorList.Add(LFGameManager.Instance.ActorManager.BossPlayer);
        }



    }
    public List<LFActor> GetEnemyList() {
        return OtherTeamList;
    }

    /// <summary>
    /// Walks the enemy list once from a random start and skips dead, downed and airborne actors.
    /// The first eligible actor becomes the candidate, and a later one replaces it when its squared
    /// distance to myplayer is below senterm. Returns null when the list is empty or no actor
    /// qualifies.
    /// </summary>
    public LFActor GetEnemyListRandom(LFPlayer myplayer) {
        // With Count 5, Range(0,5) gives 0 to 4, then minus 1 gives -1 to 3. The first idx++ makes
        // it 0 to 4, so the walk may start on any entry.
        int idx = UnityEngine.Random.Range(0,OtherTeamList.Count)-1;
        LFActor actor = null;
        float senterm = 10000;
        for (int j = 0; j < OtherTeamList.Count; j++) {
            idx++;
            if (idx >= OtherTeamList.Count) {
                idx = 0;
            }
            if (OtherTeamList[idx].statusEffectManager.CurrentDie())
            {
                continue;
            }
            if(OtherTeamList[idx].statusEffectManager.IsDown() || OtherTeamList[idx].statusEffectManager.IsAir())
            {
                continue;
            }
            if(actor == null) {
                actor = OtherTeamList[idx];
                senterm = (myplayer.transform.position - OtherTeamList[idx].transform.position).sqrMagnitude;
            }
            else if( (myplayer.transform.position - OtherTeamList[idx].transform.position).sqrMagnitude < senterm) {
                actor = OtherTeamList[idx];
            }
        }
        return actor;
    }

    public virtual void OnReceiveTriggerEvent(LFGame_TriggerEvent eventinfo) {
        
    }

    public void OnChangePhase(string phase) {
        phaseType = phase;
    }

    /// <summary>
    /// Adds afterTime to the elapsed seconds; for example, 30.5 elapsed and an afterTime of 5 give
    /// 35.5. Before the start the elapsed part is 0.
    /// </summary>
    public float GetElapseTime(float afterTime = 0f) {
        return RealElapseTime + afterTime;
    }

    public virtual void OnReceiveGameEnd(LFServerPluginGameEnd enddata) {
        
    }

    /// <summary>
    /// Raising this flag releases WaitGoToResultSceneCo. Until it is raised, the coroutine keeps
    /// waiting and the result scene does not load.
    /// </summary>
    public virtual void OnReceiveUserGameResult(LFServerPluginResGameOverContainer result)
    {
        isReceiveUserResultFromServer = true;
    }

    protected bool isWaitGotoResultScene = false;

    //2초 후에 리절트 씬으로 이동(GameResultData.endType)
    public void GoToResultScene(int endType = 0)
    {
        // Only the first call does anything until the coroutine clears the guard at its end. A
        // negative endType skips the end effect but still starts the wait.
        if(isWaitGotoResultScene)
        {
            return;
        }
        else
        {
            isWaitGotoResultScene = true;
        }

        if (endType >= 0)
        {
            LFGameScene gameScene = LFGameManager.Instance.uiScene as LFGameScene;
            if (gameScene != null)
            {
                gameScene.ShowGameEndEffect(endType);
            }
        }
        StartCoroutine(WaitGoToResultSceneCo());
    }

    /// <summary>
    /// Waits at least two seconds, then until the server result has arrived. After that it requests
    /// the user info, fades the screen and the music, marks the game ended, clears the flags,
    /// leaves Photon, deactivates pooled objects and loads the result scene.
    /// </summary>
    IEnumerator WaitGoToResultSceneCo()
    {
        isWaitGotoResultScene = true;
        yield return new WaitForSeconds(2f);
        while (isReceiveUserResultFromServer == false)
        {
            yield return null;
        }
        Singleton<LFUserData>.Instance.GetMyUserInfoV2(null, null);

        LFGameScene gameScene = LFGameManager.Instance.uiScene as LFGameScene;
        if (gameScene)
        {
            gameScene.ShowResultFade();
        }

        LFBGM.FadeOut();
        LFGameManager.Instance.isGameEnd = true;
        IsGameFinish = true;
        isWaitGotoResultScene = false;
        isReceiveUserResultFromServer = false;
        PhotonNetwork.Disconnect();
        PhotonObjectPoolManager.instance.DeActiveAll();
        LFGameManager.Instance.LoadingManager.LoadResultScene();
    }

    /// <summary>
    /// Shows the end countdown once per round; GameReadyGo and GameStart clear the guard.
    /// </summary>
    protected void ShowCountDownEffect()
    {
        if (isShowCountDownEffect)
        {
            return;
        }
        isShowCountDownEffect = true;
        LFGameScene gameScene = LFGameManager.Instance.uiScene as LFGameScene;
        if (gameScene)
        {
            gameScene.ShowGameEndCountDownEffect();
        }
    }
    /// <summary>
    /// Maps RESULT to the result-screen enum, with TIMEOVER becoming Timeout; NONE and any other
    /// value give None.
    /// </summary>
    protected GameResultData.ResultEnum GetResult(LFGameRule.RESULT result)
    {
        switch (result)
        {
            case RESULT.WIN: return GameResultData.ResultEnum.Win;
            case RESULT.LOSE: return GameResultData.ResultEnum.Lose;
            case RESULT.DRAW: return GameResultData.ResultEnum.Draw;
            case RESULT.TIMEOVER: return GameResultData.ResultEnum.Timeout;
            default:
                return GameResultData.ResultEnum.None;
        }
    }

    protected LFResultData.BattleResult GetBattleResult(LFGameRule.RESULT result)
    {
        switch (result)
        {
            case RESULT.WIN: return LFResultData.BattleResult.Win;
            case RESULT.LOSE: return LFResultData.BattleResult.Lose;
            case RESULT.DRAW: return LFResultData.BattleResult.Draw;
            case RESULT.TIMEOVER: return LFResultData.BattleResult.TimeOver;
            default:
                return LFResultData.BattleResult.None;
        }
    }

    /// <summary>
    /// Matches the reward type string exactly, with case counting. Any other string, and null,
    /// falls back to MOM.
    /// </summary>
    protected LFResultData.RewardType GetRewardType(string type)
    {

        switch (type)
        {
            case "mom" : return LFResultData.RewardType.MOM;
            case "rank": return LFResultData.RewardType.RANK;
            case "card": return LFResultData.RewardType.CARD;
            case "win": return LFResultData.RewardType.WIN;
            case "lose": return LFResultData.RewardType.LOSE;
            default:
                return LFResultData.RewardType.MOM;
        }
    }
    public virtual void RegistSpawnItem(LFServerPluginPickItemContainer.LFServerPluginPickItemData data)
    {
    }
}
