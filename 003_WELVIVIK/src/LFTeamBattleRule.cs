/*
 * Runs a two-team flag battle: players channel to pick up a single flag, carry it and drop it,
 * while both team totals climb toward a cap of 100 that decides the match. Each flag step has a
 * request method that, inside a networked room, sends the action to the server plugin and,
 * offline, calls the matching On... handler directly; the On... handlers hold the channelling
 * player, carrier and carrier-team state. Point changes follow the same split and end in
 * OnSetTeamBattlePoint, which clamps and stores both totals, arms the conquest timer read by
 * Update, and raises UI alerts. Once the game starts, Update ends conquest after a quiet interval,
 * adds sudden-death points to both teams, keeps the flag under its carrier and checks for a
 * winner. A dictionary of per-player records feeds the status UI and the result screen built from
 * server results.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class LFTeamBattleRule : LFGameRule {

    /// <summary>
    /// Adds the two phase ends from master data and scales the sum by 0.001; phase_01_end 120000
    /// and phase_02_end 60000 give 180. Returns 0 when no master data was loaded.
    /// </summary>
    public float GetPhase3StartTime() {
        if (teamBattleData == null)
            return 0.0f;
        return (teamBattleData.phase_01_end + teamBattleData.phase_02_end) * 0.001f;
    }

    /// <summary>
    /// Static tuning values shared by every instance. Awake and GameStart overwrite
    /// INC_POINT_DURATION from master data, and Update uses it as the quiet interval after the last
    /// point change before conquest ends.
    /// </summary>
    public static float INC_POINT_DURATION = 0.5f;
    public static int INC_POINT_VALUE = 1;
    /// <summary>
    /// ProcessSuddendeath adds INC_POINT_PHASE3_VALUE to both teams each time this many seconds
    /// have accumulated.
    /// </summary>
    public static float INC_POINT_PHASE3_DURATION = 1.0f;
    public static int INC_POINT_PHASE3_VALUE = 1;

    /// <summary>
    /// OnSetTeamBattlePoint clamps totals to this cap, and CheckGameEnd treats reaching it as a
    /// win, or as a draw when both teams reach it.
    /// </summary>
    public const int MAXGAINPOINT = 100;

    /// <summary>
    /// The value is cast to int and sent to the server plugin by SendFlagAction, so renumbering
    /// changes what goes over the network.
    /// </summary>
    public enum FLAGACTION
    {
        TRY = 1,
        CANCEL = 2,
        GET = 3,
        DROP = 4
    }

    /// <summary>
    /// Normal until the SuddenDeath time event fires in OnTimeEvent; the int value is sent with
    /// each team point raise.
    /// </summary>
    public enum PHASE
    {
        Normal,
        Suddendeath
    }

    /// <summary>
    /// Team totals are written only by OnSetTeamBattlePoint, which caps them at MAXGAINPOINT.
    /// </summary>
    private int ATeamGainPoint = 0;
    private int BTeamGainPoint = 0;
    private LFTeamBattleBaseTrigger aTeamBase;
    private LFTeamBattleBaseTrigger bTeamBase;
    /// <summary>
    /// Team of the current carrier; set on pickup and reset to none on drop and at game start.
    /// </summary>
    private PunTeams.Team curFlagTeam = PunTeams.Team.none;
    public PunTeams.Team WinTeam = PunTeams.Team.none;
    /// <summary>
    /// Raised by every point update; ApplyConquest needs two false calls to lower it, and
    /// conqeustTime holds the time of the latest update.
    /// </summary>
    public bool isConquest = false;
    private float conqeustTime = 0f;
    private int unConquest = 0;
    /// <summary>
    /// View ID of the player channelling a pickup; 0 means nobody, and GainTeamBattleFlag refuses
    /// new attempts while it is positive.
    /// </summary>
    private int curGainFlagPlayerViewID = 0;
    /// <summary>
    /// View ID of the carrier; 0 means nobody holds the flag.
    /// </summary>
    private int curFlagPlayerViewID = 0;
    public LFTeamBattleFlag curFlag = null;
    private LFTeamBattleFlagSpawnTrigger flagSpawnTrigger = null;

    public PHASE curPhase = PHASE.Normal;
    /// <summary>
    /// Seconds accumulated toward the next sudden-death tick.
    /// </summary>
    private float phase3IncPointRemainTime = 0;
    private float uiRootScale = 1.0f;

    /// <summary>
    /// Per-player records keyed by player.ID; ChangePlayerToAI moves a record to a new key.
    /// </summary>
    private Dictionary<int, LFTeamBattlePlayerData> teamBattlePlayerData = new Dictionary<int, LFTeamBattlePlayerData>();

    private LFDBteambattle teamBattleData = null;
    /// <summary>
    /// Set from the server's game-end message and read when building results; WinTeam is set
    /// separately by the local CheckGameEnd.
    /// </summary>
    private PunTeams.Team winteam;

    /// <summary>
    /// Gives the origin instead of failing when no flag exists.
    /// </summary>
    public override Vector3 GoalPos
    {
        get
        {
            if (curFlag == null)
                return Vector3.zero;

            return curFlag.transform.position;
        }
    }

    private void Awake()
    {
        uiRootScale = UIRoot.list[0].transform.localScale.x;

        // Resets the static per-team counters so RegistPlayer numbers each team's slots from 0 in
        // this match.
        LFTeamBattlePlayerData.ATeamIndex = 0;
        LFTeamBattlePlayerData.BTeamIndex = 0;

        if (LFMasterData.Instance.isLoaded)
        {
            teamBattleData = LFMasterData.Instance.teambattleData["teambattle_01"];
            INC_POINT_DURATION = teamBattleData.baseoccupationspeed * 0.001f;
            // Scaled by 0.001 and then 0.01, so a stored 50000 gives 0.5, the fraction of max HP
            // restored in SetKillBonus offline.
            killBonusRate = teamBattleData.killrecovery*0.001f * 0.01f;
            startSkillCollTimeRate = teamBattleData.startskillcooltime * 0.001f * 0.01f;
        }
        else
        {
            // Fallback values without master data; GameStart and RegistRuleEvent retry the load
            // later.
            teamBattleData = null;
            INC_POINT_DURATION = 0.5f;
            killBonusRate = 0.5f;
            startSkillCollTimeRate = 0.5f;
        }

    }
    public override void GameReadyGo()
    {
        base.GameReadyGo();
    }

    public override void GameStart(OnGameFinish gameFinishEvent)
    {
        // Retries the master-data load in case it finished after Awake.
        if (teamBattleData == null && LFMasterData.Instance.isLoaded)
        {
            teamBattleData = LFMasterData.Instance.teambattleData["teambattle_01"];
            INC_POINT_DURATION = teamBattleData.baseoccupationspeed * 0.001f;
        }

        flagSpawnTrigger = LFGameManager.Instance.TriggerManager.GetTriggerWithKey<LFTeamBattleFlagSpawnTrigger>(MapTriggerType.TEAMBATTLEFLAGSPAWN, "teambattleflagspawn");
        // Clears flag and holder state left from an earlier round before the base start runs.
        curFlag = null;
        curFlagPlayerViewID = 0;
        curGainFlagPlayerViewID = 0;

        base.GameStart(gameFinishEvent);

        // Without a spawn trigger no flag is requested, curFlag stays null and the flag sends and
        // position updates do nothing.
        if (flagSpawnTrigger != null)
        {
            flagSpawnTrigger.OnSpawnFlag(3f);
        }

        phase3IncPointRemainTime = 0;
        curPhase = PHASE.Normal;
        curFlagTeam = PunTeams.Team.none;
        // Registered after the phase reset, so every match starts in Normal and switches only when
        // the event fires.
        RegistRuleEvent();
    }

    private void RegistRuleEvent()
    {
        if (teamBattleData == null && LFMasterData.Instance.isLoaded)
        {
            teamBattleData = LFMasterData.Instance.teambattleData["teambattle_01"];
            INC_POINT_DURATION = teamBattleData.baseoccupationspeed * 0.001f;
        }

        // Schedules SuddenDeath at phase_01_end scaled by 0.001, e.g. 120000 gives 120;
        // OnTimeEvent then switches the phase.
        RegistGameTimeEvent(LFGameTimeEvent.SuddenDeath, teamBattleData.phase_01_end * 0.001f, LFGameTimeEvent.SuddenDeath);
    }

    public override void Update()
    {
        if (!IsGameStart)
            return;

        base.Update();

        // The branches are exclusive: while conquest is active, sudden-death time does not
        // accumulate.
        if (isConquest)
        {
            // With the latest point update at 10.0 and a duration of 0.5, ApplyConquest(false) is
            // called every frame from just after 10.5 on.
            if (Time.time - INC_POINT_DURATION > conqeustTime)
            {
                conqeustTime = 0f;
                ApplyConquest(false);
            }
        }
        else if (curPhase == PHASE.Suddendeath)
        {
            ProcessSuddendeath();
        }

        FollowPlayerFlag();

        CheckGameEnd();
    }

    /// <summary>
    /// Turning conquest on, or re-confirming it, resets the pending counter. Turning it off from
    /// the on state takes two calls: the first sets unConquest to 1, the second clears isConquest.
    /// A false call while already off only resets the counter.
    /// </summary>
    public void ApplyConquest(bool conquest)
    {
        if (isConquest && !conquest)
        {
            if (unConquest == 0)
                unConquest = 1;
            else if (unConquest > 0)
                isConquest = false;
        }
        else
        {
            isConquest = conquest;
            unConquest = 0;
        }
    }

    private void ProcessSuddendeath()
    {
        // On reset, any time beyond the duration is discarded, so ticks can fall slightly later
        // than exact intervals.
        phase3IncPointRemainTime += Time.smoothDeltaTime;
        if (phase3IncPointRemainTime >= INC_POINT_PHASE3_DURATION)
        {
            // Online this only sends a raise request; offline both totals change at once.
            AddTeamBattlePointAll(INC_POINT_PHASE3_VALUE);
            phase3IncPointRemainTime = 0;
        }

    }

    /// <summary>
    /// While the flag is carried it is moved onto the carrier every frame, flattened to y = 0.
    /// </summary>
    private void FollowPlayerFlag()
    {
        if (curFlag != null)
        {
            if (curFlag.ownerPlayer != null)
            {
                Vector3 pos = curFlag.ownerPlayer.transform.position;
                pos.y = 0;
                curFlag.transform.position = pos;
            }
        }

    }

    public override LFTeamBattleFlag GetTeamBattleFlag()
    {
        return curFlag;
    }

    public override void SetTeamBattleFlag(LFTeamBattleFlag flag)
    {
        curFlag = flag;
    }

    /// <summary>
    /// Non-targetable invincibility blocks every attacker first; enemies are then attackable unless
    /// dead or invisible, and same-team pairs go to the base rule.
    /// </summary>
    public override bool IsAttackableTarget(LFActor me, LFActor other)
    {
        if (me == other)
            return false;

        if (other.statusEffectManager.totalEffectData.invinclibleAndNonTarget)
            return false;

        if (me.team != other.team)
        {
            if (other.statusEffectManager.CurrentDie())
                return false;

            if(other.statusEffectManager.HasEffect<LFPlayerEffectInvisible>())
                return false;

            return true;
        }

        return base.IsAttackableTarget(me, other);
    }

    /// <summary>
    /// Heals only allies other than oneself, excluding dead and invisible allies; enemies are never
    /// healable.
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
    /// AI slots alternate by parity: slot 0 goes to A, 1 to B, 2 to A. Humans take the team stored
    /// on their network owner, and offline everyone joins A.
    /// </summary>
    public override void SetTeam(LFActor actor, bool isai)
    {
        LFPlayer player = actor as LFPlayer;
        if (isai)
        {
            player.team = (player.SlotIndex % 2 == 0)?PunTeams.Team.A:PunTeams.Team.B;
        }
        else
        {
            if (PhotonNetwork.inRoom)
            {
                player.team = player.photonView.owner.GetTeam();
            }
            else
            {
                player.team = PunTeams.Team.A;
            }
        }

        // Team actor lists are rebuilt after every assignment.
        SetTeamActorList();
    }
    public override bool IsMyTeam(LFActor me, LFActor other)
    {
        // Only player actors compare teams directly; others defer to the base rule.
        if (me is LFPlayer)
            return me.team == other.team;

        return base.IsMyTeam(me, other);
    }

    /// <summary>
    /// Compares against the local player and answers false before one exists.
    /// </summary>
    public override bool IsMyTeam(LFActor other)
    {
        LFPlayer player = LFGameManager.Instance.ActorManager.GetMyPlayer();
        if (player == null)
            return false;

        return player.team == other.team;
    }

    public override void RegistGameTimeEvent(LFGameTimeEvent timeEvent, float eventElapseTime, params object[] param)
    {
        base.RegistGameTimeEvent(timeEvent, eventElapseTime, param);
    }

    public void EnterGoal(LFPlayer player)
    {
    }

    /// <summary>
    /// Initial spawns use the fixed index; revives pick a random spawn for the given team, with the
    /// current player list passed in.
    /// </summary>
    public override LFMapTrigger GetSpawn(bool bRevive, int index, PunTeams.Team team = PunTeams.Team.none)
    {
        var map = LFGameManager.Instance.curMap;
        if (!map)
            return null;

        if (!bRevive)
        {
            return map.GetPlayerSpawn(index);
        }
        else
        {
            return map.GetRandomSpawn(team, LFGameManager.Instance.ActorManager.GetPlayerList());
        }
    }

    /// <summary>
    /// Only a locally controlled, non-AI, living, idle player may pick up the flag, and any of the
    /// listed power-up, super move, invisible, immutability, self-bomber or ice effects blocks it.
    /// </summary>
    public override bool IsEnableGetFlag(LFActor player)
    {
        if (player == null)
            return false;

        if (player.isAI)
            return false;

        if (!player.IsProcessIsMine())
            return false;

        if (player.statusEffectManager.CurrentDie())
            return false;

        if (!player.statusEffectManager.IsIdle())
            return false;

        if (player.statusEffectManager.HasEffect<LFPlayerEffectPowerUp>() != null)
            return false;

        if (player.statusEffectManager.HasEffect<LFPlayerEffectSuperMove>() != null)
            return false;

        if (player.statusEffectManager.HasEffect<LFPlayerEffectInvisible>() != null)
            return false;

        if (player.statusEffectManager.HasEffect<LFPlayerEffectImmutability>() != null)
            return false;

        if (player.statusEffectManager.HasEffect<LFPlayerEffectImmutabilityPALA>() != null)
            return false;

        if (player.statusEffectManager.HasEffect<LFPlayerEffectSelfBomber>() != null)
            return false;

        if (player.statusEffectManager.HasEffect<LFPlayerEffectIce>() != null)
            return false;

        return true;
    }

    public override bool HasFlagPlayer(LFActor player)
    {
        // Matches only while this actor's view ID is the recorded carrier.
        return player.photonView.viewID == curFlagPlayerViewID;
    }

    public LFPlayer GetHasFlagPlayer()
    {
        return LFGameManager.Instance.ActorManager.GetPlayer(curFlagPlayerViewID);
    }

    /// <summary>
    /// Online only the master client spawns the flag as a network object; other clients return
    /// without touching curFlag. Offline the flag is also placed and initialised here.
    /// </summary>
    public override void OnCreateFlag(Vector3 pos)
    {
        if (PhotonNetwork.inRoom && !PhotonNetwork.isMasterClient)
            return;

        GameObject go = LFGameManager.EffectPrefabs.CreateGameObjectWithPhotonMaster("ITEM/TeamBattleFlag", pos, Vector3.zero);
        LFTeamBattleFlag flag = go.GetComponent<LFTeamBattleFlag>();
        if (!PhotonNetwork.inRoom && flag != null)
        {
            go.transform.position = pos;
            flag.Init(1);
        }

        curFlag = flag;
    }

    /// <summary>
    /// Only the local controller starts an attempt, and only while no other pickup is channelling.
    /// </summary>
    public override void GainTeamBattleFlag(LFPlayer player)
    {
        if (player == null || !player.IsProcessIsMine())
            return;

        if (curGainFlagPlayerViewID > 0)
            return;

        // 방장한테 요청 전송
        if (PhotonNetwork.inRoom)
        {
            // The request carries the uuid, action code and the flag's current x and z.
            SendFlagAction(player.uuid, FLAGACTION.TRY);
        }
        else
        {
            OnGainTeamBattleFlag(player);
        }

    }

    public override void OnGainTeamBattleFlag(LFPlayer player)
    {
        // Records the channelling player and starts the flag's gain process.
        curGainFlagPlayerViewID = player.photonView.viewID;
        if (curFlag != null)
            curFlag.SetGainFlag(player);
    }

    public override void CancelGainTeamBattleFlag(LFPlayer player)
    {
        if (player == null || !player.IsProcessIsMine())
            return;

        // Only the player recorded as channelling can cancel.
        if (curGainFlagPlayerViewID < 0 || curGainFlagPlayerViewID != player.photonView.viewID)
            return;

        // 방장한테 요청 전송
        if (PhotonNetwork.inRoom)
        {
            SendFlagAction(player.uuid, FLAGACTION.CANCEL);
        }
        else
        {
            OnCancelGainTeamBattleFlag(player);
        }
    }

    public override void OnCancelGainTeamBattleFlag(LFPlayer player)
    {
        curGainFlagPlayerViewID = 0;
        if (curFlag != null)
            curFlag.CancelGainFlag();
    }

    public override void GetTeamBattleFlag(LFPlayer player)
    {
        if (!player.IsProcessIsMine())
            return;

        // Refuses while someone already carries the flag.
        if (curFlagPlayerViewID > 0)
            return;
        // 방장한테 요청 전송
        if (PhotonNetwork.inRoom)
        {
            SendFlagAction(player.uuid, FLAGACTION.GET);
        }
        else
        {
            OnGetTeamBattleFlag(player);
        }
    }

    /// <summary>
    /// Ends channelling, hides the flag on its carrier and switches curFlagTeam to the carrier's
    /// team, which HasFlagFromTeam reads.
    /// </summary>
    public override void OnGetTeamBattleFlag(LFPlayer player)
    {
        curFlagPlayerViewID = player.photonView.viewID;
        curGainFlagPlayerViewID = 0;
        if (curFlag != null)
            curFlag.HideFlag(player);

        curFlagTeam = player.team;
    }

    public override void DropTeamBattleFlag(LFPlayer player)
    {
        if (!player.IsProcessIsMine())
            return;

        // Only the current carrier may drop.
        if (curFlagPlayerViewID != player.photonView.viewID)
            return;


        Vector3 pos = player.transform.position;
        pos.y = 0;
        Vector3 createpos = pos;
        // Tries up to five random directions at 1 to 3 units; NavMesh.Raycast returns false when
        // the path reaches its end unblocked, and the first such end becomes the drop point. If
        // all five are blocked, the flag drops at the carrier's flattened position.
        for (int i = 0; i < 5; ++i)
        {


            Vector2 v = Util.DegreeToVector2(Random.Range(0.0f, 360.0f));
            v *= Random.Range(1.0f, 3.0f);
            NavMeshHit hit;
            if (!NavMesh.Raycast(pos, pos + new Vector3(v.x, 0, v.y), out hit, NavMesh.AllAreas))
            {
                createpos = pos + new Vector3(v.x, 0, v.y);
                break;
            }
        }
        
        if (PhotonNetwork.inRoom)
        {
            // The chosen point is sent with the DROP code in place of the flag's position.
            SendFlagActionDrop(player.uuid, createpos);
        }
        else
        {
            OnDropTeamBattleFlag(player, createpos);
        }
    }

    public override void OnDropTeamBattleFlag(LFPlayer player, Vector3 pos)
    {
        // Clears carrier, channelling player and carrier team, and shows the flag again at pos.
        curFlagPlayerViewID = 0;
        if (curFlag != null)
            curFlag.ShowFlag(pos);
        curFlagTeam = PunTeams.Team.none;
        curGainFlagPlayerViewID = 0;
    }

    /// <summary>
    /// Online only the local controller sends, tagged with the current phase. Offline the player's
    /// team total grows: A at 40, B at 35 and an A player adding 3 gives OnSetTeamBattlePoint(43,
    /// 35).
    /// </summary>
    public override void AddTeamBattlePoint(LFPlayer player, int addpoint)
    {
        if (PhotonNetwork.inRoom)
        {
            if (!player.IsProcessIsMine())
                return;

            LFNetworkManager.Instance.SendServerPluginRaiseTeamPoint(player.uuid, (int)curPhase, addpoint);
        }
        else
        {
            int ateampoint = ATeamGainPoint + (player.team == PunTeams.Team.A ? addpoint : 0);
            int bteampoint = BTeamGainPoint + (player.team == PunTeams.Team.B ? addpoint : 0);
            OnSetTeamBattlePoint(ateampoint, bteampoint);
        }
    }

    /// <summary>
    /// Adds to both teams; offline, A at 98 and B at 99 with 1 added become 99 and 100, and
    /// CheckGameEnd then reports a B win.
    /// </summary>
    public override void AddTeamBattlePointAll(int addpoint)
    {
        if (PhotonNetwork.inRoom)
        {
            LFNetworkManager.Instance.SendServerPluginRaiseSuddenPoint(addpoint);
        }
        else
        {
            int ateampoint = ATeamGainPoint + addpoint;
            int bteampoint = BTeamGainPoint + addpoint;
            OnSetTeamBattlePoint(ateampoint, bteampoint);
        }
    }

    /// <summary>
    /// Values above the cap are clamped, e.g. 103 becomes 100. Each call turns conquest on and
    /// stamps conqeustTime, so Update keeps conquest active until INC_POINT_DURATION after the
    /// latest update.
    /// </summary>
    public override void OnSetTeamBattlePoint(int ateampoint, int bteampoint)
    {
        if (ateampoint > MAXGAINPOINT)
            ateampoint = MAXGAINPOINT;

        if (bteampoint > MAXGAINPOINT)
            bteampoint = MAXGAINPOINT;

        ATeamGainPoint = ateampoint;
        BTeamGainPoint = bteampoint;

        ApplyConquest(true);
        conqeustTime = Time.time;

        // Runs on every update, not only when a threshold is first crossed.
        CheckAlertText();
    }

    /// <summary>
    /// Runs each frame until the game is marked finished; testing both caps first makes a
    /// simultaneous cap a draw instead of an A win.
    /// </summary>
    private void CheckGameEnd()
    {
        if (IsGameFinish)
            return;

        // 비김
        if (ATeamGainPoint >= MAXGAINPOINT && BTeamGainPoint >= MAXGAINPOINT)
        {
            IsGameFinish = true;

            Debug.Log("draw");
            // Without a finish handler the game is still marked finished, but nothing is reported
            // and WinTeam stays unchanged.
            if (onGameFinish != null)
            {
                RefreshResultData(PunTeams.Team.none);
                onGameFinish(0, PunTeams.Team.none);
            }
        }
        // A승
        else if (ATeamGainPoint >= MAXGAINPOINT)
        {
            IsGameFinish = true;

            Debug.Log("A win");
            if (onGameFinish != null)
            {
                WinTeam = PunTeams.Team.A;
                RefreshResultData(WinTeam);
                onGameFinish(0, PunTeams.Team.A);
            }
        }
        // B승
        else if (BTeamGainPoint >= MAXGAINPOINT)
        {
            IsGameFinish = true;

            Debug.Log("B win");
            if (onGameFinish != null)
            {
                WinTeam = PunTeams.Team.B;
                RefreshResultData(WinTeam);
                onGameFinish(0, PunTeams.Team.B);
            }
        }
    }

    /// <summary>
    /// Maps totals to the local player's side: an enemy at 80 or more gives RedOver_80, 50 to 79
    /// gives RedOver_50, and the own side gets the Blue alerts in the same way. A B player at 55
    /// facing A at 82 sees both RedOver_80 and BlueOver_50; AlertMax means no alert.
    /// </summary>
    void CheckAlertText()
    {
        var uiScene = LFGameManager.Instance.uiScene as LFGameScene;
        if (uiScene == null)
            return;

        var player = LFGameManager.Instance.ActorManager.GetMyPlayer();
        if (player == null)
            return;

        float myGainPoint = (float)ATeamGainPoint;
        float enemyGainPoint = (float)BTeamGainPoint;

        if(player.team == PunTeams.Team.A)
        {
            enemyGainPoint = (float)BTeamGainPoint;
            myGainPoint = (float)ATeamGainPoint;
        }
        else
        {
            enemyGainPoint = ATeamGainPoint;
            myGainPoint = BTeamGainPoint;
        }

        AlertTextType _alertGainPoint = AlertTextType.AlertMax;

        if (enemyGainPoint >= 80)
        {
            _alertGainPoint = AlertTextType.RedOver_80;
        }
        else if (enemyGainPoint >= 50)
        {
            _alertGainPoint = AlertTextType.RedOver_50;
        }

        if (_alertGainPoint != AlertTextType.AlertMax)
            uiScene.teamBattleNotifyPanel.ShowAlertText(_alertGainPoint);

        _alertGainPoint = AlertTextType.AlertMax;

        if (myGainPoint >= 80)
        {
            _alertGainPoint = AlertTextType.BlueOver_80;
        }
        else if (myGainPoint >= 50)
        {
            _alertGainPoint = AlertTextType.BlueOver_50;
        }

        if (_alertGainPoint != AlertTextType.AlertMax)
            uiScene.teamBattleNotifyPanel.ShowAlertText(_alertGainPoint);
    }

    /// <summary>
    /// Returns null when the ID has no record.
    /// </summary>
    public LFTeamBattlePlayerData GetTeamBattlePlayerData(int viewid)
    {
        LFTeamBattlePlayerData data;
        if (teamBattlePlayerData.TryGetValue(viewid, out data))
            return data;
        return null;
    }

    /// <summary>
    /// Schedules a revive time event, marks an existing record dead and refreshes the status UI;
    /// unknown IDs leave the records unchanged.
    /// </summary>
    public override bool DiePlayer(LFPlayer player)
    {
        RegistGameTimeEvent(LFGameTimeEvent.Revive, GetElapseTime(5.0f));

        LFTeamBattlePlayerData data;
        if (teamBattlePlayerData.TryGetValue(player.ID, out data))
            teamBattlePlayerData[player.ID].isDie = true;

        RefreshPlayerStatus();

        return false;
    }
    /// <summary>
    /// Clears the death mark and refreshes the UI before the base revive runs.
    /// </summary>
    public override void RevivePlayer(LFPlayer player)
    {
        LFTeamBattlePlayerData data;
        if (teamBattlePlayerData.TryGetValue(player.ID, out data))
            teamBattlePlayerData[player.ID].isDie = false;

        RefreshPlayerStatus();

        base.RevivePlayer(player);
    }

    public override string GetPlayerCostumeCode(LFPlayer owner)
    {
        // Requires a record registered for owner.ID through RegistPlayer.
        return GetPlayerData(owner.ID).getCurrentCostume();
    }

    protected override void OnTimeEvent(LFGameTimeEvent timeevent, params object[] param)
    {
        // Switches to sudden death and restarts the tick counter, then shows the effect and alert
        // only when the game scene is present.
        if (timeevent == LFGameTimeEvent.SuddenDeath)
        {
            curPhase = PHASE.Suddendeath;
            phase3IncPointRemainTime = 0;

            var uiScene = LFGameManager.Instance.uiScene as LFGameScene;

            if (uiScene != null)
            {
                if(uiScene.matchGameEffect != null)
                    uiScene.matchGameEffect.ShowEffect(LFInGameUIMatchGameEffect.TYPE.DEATHMATCH);

                uiScene.teamBattleNotifyPanel.ShowAlertText(AlertTextType.DeathMatch);
            }


            Debug.Log("Team Battle Change Phase3");
        }

    }

    /// <summary>
    /// Any team other than A or B gives 0.
    /// </summary>
    public float GetTeamPoint(PunTeams.Team team)
    {
        if (team == PunTeams.Team.A)
            return ATeamGainPoint;
        else if (team == PunTeams.Team.B)
            return BTeamGainPoint;

        return 0;
    }

    public bool HasFlagFromTeam(PunTeams.Team team)
    {
        return team == curFlagTeam;
    }

    public PunTeams.Team GetCurrentFlagHasTeam()
    {
        return curFlagTeam;
    }

    /// <summary>
    /// Both helpers read the local player's team, so they need a local player.
    /// </summary>
    public float GetMyTeamPoint()
    {
        LFPlayer me = LFGameManager.Instance.ActorManager.GetMyPlayer();
        return GetTeamPoint(me.team);
    }

    public float GetOtherTeamPoint()
    {
        LFPlayer me = LFGameManager.Instance.ActorManager.GetMyPlayer();
        return GetTeamPoint(me.team == PunTeams.Team.A ? PunTeams.Team.B : PunTeams.Team.A);
    }

    public override void RegistPlayer(LFPlayer player, string costumecode)
    {
        // Registers each ID once. userid becomes the parsed uuid, and the index is the next
        // per-team counter, so the first A player gets 0 and the second gets 1.
        if (GetSurvivalPlayerData(player.ID) == null)
        {
            int userid = player.ID;
            int.TryParse(player.uuid, out userid);
            teamBattlePlayerData.Add(player.ID, new LFTeamBattlePlayerData(userid, player.ID, costumecode, player.userName, player.team, (player.team == PunTeams.Team.A)?LFTeamBattlePlayerData.ATeamIndex++: LFTeamBattlePlayerData.BTeamIndex++));
            RefreshPlayerStatus();
        }
    }

    /// <summary>
    /// Moves a record from the departing ID to the AI's ID, keeping its data; an unknown old ID is
    /// ignored.
    /// </summary>
    public override void ChangePlayerToAI(LFPlayer player, int oldid)
    {
        LFTeamBattlePlayerData data = GetTeamBattlePlayerData(oldid);

        if (data == null)
            return;
        teamBattlePlayerData.Remove(oldid);
        teamBattlePlayerData.Add(player.ID, data);
        data.ID = player.ID;
    }

    /// <summary>
    /// Does nothing without a listener; otherwise it zeroes the scene's enemy count and reports
    /// each record's index, costume, death state, team and key.
    /// </summary>
    public override void RefreshPlayerStatus()
    {
        if (onChangeTeamBattlePlayerStatus == null)
            return;

        var teamBattleGameScene = LFGameManager.Instance.uiScene as LFTeamBattleGameScene;
        if (teamBattleGameScene != null)
            teamBattleGameScene.otherTeamCount = 0;


        foreach (KeyValuePair<int, LFTeamBattlePlayerData> rankPlayeData in teamBattlePlayerData)
        {
            var data = rankPlayeData.Value;
            onChangeTeamBattlePlayerStatus(data.index, data.currentCostume, data.isDie, data.team, rankPlayeData.Key);
        }
    }

    /// <summary>
    /// Any team other than A or B is ignored.
    /// </summary>
    public void SetBase(PunTeams.Team team, LFTeamBattleBaseTrigger teamBase)
    {
        if (team == PunTeams.Team.A)
            aTeamBase = teamBase;
        else if (team == PunTeams.Team.B)
            bTeamBase = teamBase;
    }

    public LFTeamBattleBaseTrigger GetBase(PunTeams.Team team)
    {
        if (team == PunTeams.Team.A)
            return aTeamBase;
        else if (team == PunTeams.Team.B)
            return bTeamBase;

        return null;
    }

    /// <summary>
    /// After the base bonus, the kill is broadcast by view IDs and reported. Offline, a locally
    /// controlled killer also shows the kill, gains MaxHp times killBonusRate (1000 times 0.5 gives
    /// 500) and adds a kill count; target must be set whenever owner is.
    /// </summary>
    public override void SetKillBonus(LFPlayer owner, LFPlayer target)
    {
        base.SetKillBonus(owner, target);

        if (owner != null)
        {
            LFNetworkManager.Instance.SendKillBonus(owner.photonView.viewID, target.photonView.viewID);

            if(onPlayerKill != null)
            {
                onPlayerKill(owner.raceData.racecode, owner.costumeData.borngrade, target.raceData.racecode, target.costumeData.borngrade);
            }

            if (!PhotonNetwork.inRoom && owner.IsProcessIsMine())
            {
                owner.GetView<LFActor3DView>().ShowKill();
                owner.IncreaseHp((int)(owner.MaxHp * LFGameManager.Instance.Rule.killBonusRate));
                owner.AddKillCount();
            }
        }
    }

    public override LFRulePlayerData GetPlayerData(int viewid)
    {
        return GetTeamBattlePlayerData(viewid);
    }

    public override float GetPlayerFlagGainTime(LFPlayer player)
    {
        // Returns -1 while no flag exists.
        if(curFlag == null)
            return -1f;

        return curFlag.GetPlayerFlagGainTime(player);
    }

    public override LFPlayer GetPlayerByGainFlag()
    {
        if (curFlag == null)
            return null;

        return curFlag.GetPlayerByGainFlag();
    }

    /// <summary>
    /// Releases a departing player's flag state locally: a channelling pickup is cancelled, and a
    /// carried flag drops at the player's raw position, without the y flattening or navmesh search
    /// of DropTeamBattleFlag.
    /// </summary>
    public override void OnPhotonPlayerDisconnected(LFPlayer player)
    {
        if (player == null)
            return;

        // 플래그 처리
        if (curGainFlagPlayerViewID == player.photonView.viewID)
        {
            OnCancelGainTeamBattleFlag(player);
        }
        if (curFlagPlayerViewID == player.photonView.viewID)
        {
            OnDropTeamBattleFlag(player, player.transform.position);
        }
    }
    public override void OnMasterClientSwitched(bool ismine)
    {
    }
    /// <summary>
    /// Team lists are filtered from every record by team equality; the first two use the local
    /// player's team.
    /// </summary>
    public List<LFTeamBattlePlayerData> GetMyTeamPlayers()
    {
        List<LFTeamBattlePlayerData> players = new List<LFTeamBattlePlayerData>();
        LFPlayer myplayer = LFGameManager.Instance.ActorManager.GetMyPlayer();
        foreach(var data in teamBattlePlayerData.Values)
        {
            if (data.team.Equals(myplayer.team))
            {
                players.Add(data);
            }
        }
        return players;
    }

    public List<LFTeamBattlePlayerData> GetEnemyTeamPlayers()
    {
        List<LFTeamBattlePlayerData> players = new List<LFTeamBattlePlayerData>();
        LFPlayer myplayer = LFGameManager.Instance.ActorManager.GetMyPlayer();
        foreach (var data in teamBattlePlayerData.Values)
        {
            if (!data.team.Equals(myplayer.team))
            {
                players.Add(data);
            }
        }
        return players;
    }

    public List<LFTeamBattlePlayerData> GetPlayersByTeam(PunTeams.Team team)
    {
        List<LFTeamBattlePlayerData> players = new List<LFTeamBattlePlayerData>();
        foreach (var data in teamBattlePlayerData.Values)
        {
            if (data.team.Equals(team))
            {
                players.Add(data);
            }
        }
        return players;
    }


    void RefreshResultData(PunTeams.Team winteam)
    {
    }
    #region Loogin server
    // 점령할 플래그가 들었을때
    public void SendFlagAction(string uuid, FLAGACTION action)
    {
        // 내 uuid와 액션 넣어서 보내줌
        if (curFlag == null)
            return;

        // Sends the flag's current x and z with the action code; nothing is sent while no flag
        // exists.
        LFNetworkManager.Instance.SendServerPluginActionOnFlag(uuid, (int)action, curFlag.transform.position.x, curFlag.transform.position.z);
    }

    public void SendFlagActionDrop(string uuid, Vector3 newpos)
    {
        // 내 uuid와 액션 넣어서 보내줌
        if (curFlag == null)
            return;

        // Same message as SendFlagAction, but with DROP and the chosen drop point.
        LFNetworkManager.Instance.SendServerPluginActionOnFlag(uuid, (int)FLAGACTION.DROP, newpos.x, newpos.z);
    }

    public override void OnReceiveGameEnd(LFServerPluginGameEnd enddata)
    {
        // Winner "A" or "B" picks a team; any other value counts as a draw.
        winteam = PunTeams.Team.none;
        if (enddata.winner == "A")
            winteam = PunTeams.Team.A;
        else if (enddata.winner == "B")
            winteam = PunTeams.Team.B;

        GoToResultScene(0);
    }

    /// <summary>
    /// Builds one entry per server result matched by API user index, logging and skipping unmatched
    /// ones, then appends registered players absent from the results with no rewards, then pads the
    /// list. The local entry decides win, lose or draw against winteam; if the local player is
    /// absent the result stays Draw.
    /// </summary>
    public override void OnReceiveUserGameResult(LFServerPluginResGameOverContainer result)
    {
        List<LFResultUserInfo> resultinfo = new List<LFResultUserInfo>();
        LFPlayer player = LFGameManager.Instance.ActorManager.GetMyPlayer();
        LFResultData.BattleResult battleresult = LFResultData.BattleResult.Draw;



        // Starts with every registered record; each matched server result removes its record,
        // leaving those the server did not report.
        List< LFTeamBattlePlayerData> notfindlist = new List<LFTeamBattlePlayerData>();
        foreach (var data in teamBattlePlayerData)
        {
            notfindlist.Add(data.Value);
            Debug.LogWarning("teamBattlePlayerData:" + data.Value.userName +":"+data.Value.apiUserId);
        }

        for (int i = 0; i < result.resResultOfGame.Count; i++)
        {
            LFServerPluginResResult playerresult = result.resResultOfGame[i];
            LFTeamBattlePlayerData data = GetTeamBattlePlayerDataByApiIdx(playerresult.user_idx);
            if(data == null)
            {
                Debug.LogError("OnReceiveGameResult Error : not find useridx "+playerresult.user_idx);
                continue;
            }
            else if(notfindlist.Contains(data))
                notfindlist.Remove(data);


            LFResultUserInfo info = new LFResultUserInfo();
            info.isMine = (data.ID == player.ID);
            info.userIdx = data.apiUserId;
            Debug.Log("OnReceiveGameResult : " + info.userIdx);
            info.team = data.team;
            info.nickName = data.userName;
            info.costumeCode = data.getCurrentCostume();

            if (info.isMine)
            {
                if (winteam == PunTeams.Team.none)
                    battleresult = LFResultData.BattleResult.Draw;
                else
                    battleresult = (winteam == info.team) ? LFResultData.BattleResult.Win : LFResultData.BattleResult.Lose;
            }

            List<LFResultReward> rewards = new List<LFResultReward>();
            for(int j=0; j<playerresult.rewards.Count; j++)
            {                
                // Rank-type rewards are left out of the reward list.
                if( GetRewardType(playerresult.rewards[j].type) == LFResultData.RewardType.RANK)
                {
                    continue;
                }
                LFResultReward reward = new LFResultReward();
                reward.type = GetRewardType(playerresult.rewards[j].type);
                reward.rank = playerresult.rewards[j].rank;
                reward.badge = playerresult.rewards[j].badge;
                reward.cardcode = playerresult.rewards[j].card;
                reward.cardValue = playerresult.rewards[j].card_value;
                reward.userIdx = playerresult.user_idx;
                rewards.Add(reward);
            }
            info.rewards = rewards.ToArray();
            resultinfo.Add(info);
        }

        if (notfindlist.Count > 0)
        {
            for (int i = 0; i < notfindlist.Count; i++)
            {
                LFResultUserInfo info = new LFResultUserInfo();
                info.isMine = false;
                info.userIdx = notfindlist[i].apiUserId;
                info.team = notfindlist[i].team;
                info.nickName = notfindlist[i].userName;
                info.costumeCode = notfindlist[i].getCurrentCostume();
                info.rewards = new LFResultReward[0];
                resultinfo.Add(info);
            }
        }

        // Pads to six entries with copies of the first entry, not marked as the local player and
        // without rewards; four entries gain two copies.
        if(resultinfo.Count < 6)
        {
            for (int i = resultinfo.Count; i < 6; ++i)
            {
                LFResultUserInfo info2 = new LFResultUserInfo();
                info2.isMine = false;
                info2.userIdx = resultinfo[0].userIdx;
                info2.team = resultinfo[0].team;
                info2.nickName = resultinfo[0].nickName;
                info2.costumeCode = resultinfo[0].costumeCode;
                info2.rewards = new LFResultReward[0];
                resultinfo.Add(info2);
            }
        }

        LFGameManager.resultData = new LFResultData(LFResultData.BattleType.Teambattle, battleresult, resultinfo.ToArray());

        Debug.Log("Result:"+JsonUtility.ToJson(LFGameManager.resultData) +LFGameManager.resultData.mUserInfos.Length);
        // The base handler runs only after resultData has been set.
        base.OnReceiveUserGameResult(result);
    }

    /// <summary>
    /// Linear search returning the first record with a matching API user index, or null.
    /// </summary>
    protected LFTeamBattlePlayerData GetTeamBattlePlayerDataByApiIdx(int idx)
    {
        foreach(var data in teamBattlePlayerData)
        {
            if (data.Value.apiUserId == idx)
                return data.Value;
        }
        return null;
    }
    #endregion
}
