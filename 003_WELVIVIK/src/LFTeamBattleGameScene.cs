/*
 * Runs the team-battle HUD. Once GameReadyGo has fetched the team-battle rule, Update refreshes
 * the two team gauges, the countdown, an on-screen pointer toward the flag, the base conquest
 * markers and the flag-gain gauge every frame. Blue always means the local player's team and red
 * the other, so GameReadyGo places the base markers by the local team. Player status reports from
 * the rule, subscribed in OnLoadMap, fill character slots whose pool index depends on team.
 * OnChangeHp refreshes those slots, and the music switches on the sudden-death time event.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LFTeamBattleGameScene : LFGameScene
{
    /// <summary>
    /// Null until GameReadyGo, and null there too if the active rule is not an LFTeamBattleRule,
    /// because of the as cast; Update does nothing while it is null.
    /// </summary>
    LFTeamBattleRule rule;

    public UISlider blueTeamGauge;
    public UISlider redTeamGauge;
    public UILabel gameTimeLabel;

    public UILabel blueTeamPercentage;
    public UILabel redTeamPercentage;
    public GameObject noneTeamflagIndicatror;
    public GameObject redTeamflagIndicatror;
    public GameObject blueTeamflagIndicatror;

    public GameObject noneTeamflagRot;
    public GameObject blueTeamflagRot;
    public GameObject redTeamflagRot;

    public GameObject redTeamflagConqustIndicator;
    public GameObject blueTeamflagConqustIndicator;
    
    public TextMesh blueTeamTextOn;
    public TextMesh blueTeamTextOff;
    public GameObject blueTeamConquestOn;
    public GameObject blueTeamConquestOff;
    public GameObject blueTeamBaseView;

    public TextMesh redTeamTextOn;
    public TextMesh redTeamTextOff;
    public GameObject redTeamConquestOn;
    public GameObject redTeamConquestOff;
    public GameObject redTeamBaseView;
    
    public GameObject blueTeamFlagGainGuage;
    public GameObject redTeamFlagGainGuage;
    
    public UISprite blueTeamGuageSprite;
    public UISprite redTeamGuageSprite;

    public GameObject charList;

    private LFPlayer myPlayer;
    /// <summary>
    /// Set once the local player's own status has been handled; it shifts teammate slot indexes by
    /// one.
    /// </summary>
    private bool myPlayerAdd = false;
    /// <summary>
    /// Counts enemy status reports handled; each enemy takes pool index 3 plus this count.
    /// </summary>
    public int otherTeamCount = 0;

    List<GameObject> uiCharSlotList = new List<GameObject>();
    Dictionary<int, InGameCharSlot> charSlotDic = new Dictionary<int, InGameCharSlot>();

    protected override void Awake()
    {
        base.Awake();

        for (int i = 0; i < charList.transform.childCount; ++i)
        {
            var obj = charList.transform.Find("CharSlot_" + i);
            obj.gameObject.SetActive(false);
            uiCharSlotList.Add(obj.gameObject);
        }

        // Gauges start at 0 percent before any points arrive.
        SetMyTeamGauge(0);
        SetEnemyTeamGauge(0);
    }

    protected override void Update()
    {
        base.Update();
        if(rule == null)
        {
            return;
        }

        // Fetched lazily because the local player may not exist yet when Update first runs.
        if(myPlayer == null)
        {
            myPlayer = LFGameManager.Instance.ActorManager.GetMyPlayer();
        }

        // ゲーム開始前
        if(LFGameManager.Instance.isGameStart == false && LFGameManager.Instance.isGameEnd == false)
        {
            // Before start the label shows the whole phase-3 start time; after start it shows that
            // time minus the elapsed time, clamped at zero by SetGameTime.
            SetGameTime(rule.GetPhase3StartTime());
        }
        // ゲーム開始後
        else
        {
            // Points are divided by 100, so 45 points fill 45% of the gauge.
            SetMyTeamGauge(rule.GetMyTeamPoint() / 100f);
            SetEnemyTeamGauge(rule.GetOtherTeamPoint() / 100f);
            SetGameTime(rule.GetPhase3StartTime() - rule.GetElapseTime());
            if(myPlayer != null)
            {
                // A zero-vector result makes SetFlagPosIndicator hide all pointers.
                Vector3 targetPos = CalculateFlagPosToScreenPos(LFGameManager.Instance.Rule.GoalPos, myPlayer.transform.position);
                SetFlagPosIndicator(targetPos);
            }
            SetBase();
            SetFlagGainGuage();
        }
    }

    public override void GameReadyGo()
    {
        base.GameReadyGo();
        
        rule = LFGameManager.Instance.Rule as LFTeamBattleRule;

        LFPlayer my = LFGameManager.Instance.ActorManager.GetMyPlayer();

        // Base trigger keys are "teambattlebase" plus A or B. The blue view goes to the local
        // team's base and the red view to the other; with no local player, team A counts as own. A
        // team that is neither A nor B leaves both keys without a suffix.
        string blueTeamKey = "teambattlebase";
        string redTeamKey = blueTeamKey;
        if (my == null)
        {
            blueTeamKey += "A";
            redTeamKey += "B";
        }
        else if(my.team == PunTeams.Team.A)
        {
            blueTeamKey += "A";
            redTeamKey += "B";
        }
        else if(my.team == PunTeams.Team.B)
        {
            blueTeamKey += "B";
            redTeamKey += "A";
        }

        var blueTeamBase = LFGameManager.Instance.TriggerManager.GetTriggerWithKey<LFTeamBattleBaseTrigger>(MapTriggerType.TEAMBATTLEBASE, blueTeamKey);
        if (blueTeamBase != null)
        {
            var pos = blueTeamBase.transform.position;
            // Markers take the trigger's x and z but a fixed height of -1.2.
            pos.y = -1.2f;
            blueTeamBaseView.transform.position = pos;
            // Only when inverse is enabled in system info and the view is inverted is the marker
            // turned 180 degrees about y.
            if(LFDataManager.systemInfo.enableInverse && LFGameManager.Instance.isInverseView)
            {
                blueTeamBaseView.transform.localEulerAngles = new Vector3(0,-180,0);
            }
            else
            {
                blueTeamBaseView.transform.localEulerAngles = Vector3.zero;
            }
        }

        var redTeamBase = LFGameManager.Instance.TriggerManager.GetTriggerWithKey<LFTeamBattleBaseTrigger>(MapTriggerType.TEAMBATTLEBASE, redTeamKey);
        if (redTeamBase != null)
        {
            var pos = redTeamBase.transform.position;
            pos.y = -1.2f;
            redTeamBaseView.transform.position = pos;
            if(LFDataManager.systemInfo.enableInverse && LFGameManager.Instance.isInverseView)
            {
                redTeamBaseView.transform.localEulerAngles = new Vector3(0,-180,0);
            }
            else
            {
                redTeamBaseView.transform.localEulerAngles = Vector3.zero;
            }
        }
    }

    public override void GameStart()
    {
        base.GameStart();
        // Status reports raised by this refresh reach SetTeamBattlePlayer through the subscription
        // made in OnLoadMap.
        LFGameManager.Instance.Rule.RefreshPlayerStatus();
        LFBGM.Play("RM_IN_team_battle_Normal", true, true);

    }

    /// <summary>
    /// Handler for the rule's team-battle status reports. Pool layout: index 0 is the local player,
    /// teammates follow from 1 and enemies start at 3. The local player and targetPlayer must
    /// exist, and costumeCode must be a master-data key, since the indexer throws otherwise.
    /// </summary>
    void SetTeamBattlePlayer(int num, string costumeCode, bool isDie, PunTeams.Team team, int playerId)
    {
        LFPlayer myPlayer = LFGameManager.Instance.ActorManager.GetMyPlayer();
        bool isMyTeam = (myPlayer.team == team);


        LFDBcostume msCostume = LFMasterData.Instance.costumeData[costumeCode];

        LFPlayer targetPlayer = LFGameManager.Instance.ActorManager.GetPlayerById(playerId);

        bool isMy = myPlayer.playerID == playerId;

        var type = InGameCharSlot.SlotType.MY;
        int idx = 0;
        if (isMy)
        {
            myPlayerAdd = true;
        }
        else if (isMyTeam)
        {
            type = InGameCharSlot.SlotType.OURTEAM;
            // Count minus otherTeamCount is the number of own-team reports so far. If the local
            // player is already in, that number includes it: with me and one teammate, the next
            // teammate gets 2. If not, one is added to keep index 0 free: with one teammate, the
            // next gets 2.
            idx = myPlayerAdd ? charSlotDic.Count - otherTeamCount : charSlotDic.Count - otherTeamCount + 1;
        }
        else
        {
            type = InGameCharSlot.SlotType.OTHERTEAM;
            idx = 3 + otherTeamCount;
            otherTeamCount++;
        }
        InGameCharSlot slot = null;
        // A repeat report reuses the existing slot and only refreshes its data.
        if (!charSlotDic.TryGetValue(targetPlayer.ID, out slot))
        {
            slot = new InGameCharSlot();
            slot.Init(uiCharSlotList[idx]);
            charSlotDic.Add(targetPlayer.ID, slot);
        }

        slot.SetSlotData(targetPlayer, type);
        targetPlayer.onChangeHp -= OnChangeHp;
        targetPlayer.onChangeHp += OnChangeHp;
    }

    /// <summary>
    /// Moves the slot from the old ID to the AI player's ID, repopulates it and subscribes to the
    /// new player's HP events; unknown old IDs are ignored.
    /// </summary>
    public override void ChangePlayerToAI(int oldPlayerID, LFPlayer player)
    {
        InGameCharSlot slot = null;
        if(charSlotDic.TryGetValue(oldPlayerID, out slot))
        {
            charSlotDic.Remove(oldPlayerID);
            charSlotDic.Add(player.ID, slot);
            slot.SetSlotData(player, slot.slotType);
            player.onChangeHp -= OnChangeHp;
            player.onChangeHp += OnChangeHp;
        }
    }

    public override void ShowCard(int id)
    {
        // id is ignored: the card always shows the local player's costume with count 0.
        ShowCard(0, LFGameManager.Instance.ActorManager.GetMyPlayer().actorCostumeCode);
    }

    public override void ShowCard(int remainCount, string charName)
    {
        base.ShowCard(remainCount, charName);
        // The master-data delay is scaled by 0.001, so 5000 becomes 5 seconds.
        float revivalDelay = LFMasterData.Instance.teambattleData["teambattle_01"].revivedelay * .001f;
        waitingPanel.ShowNextCharacter(charName, revivalDelay);
    }

    private void OnChangeHp(int playerId, int hp, int delta)
    {
        LFPlayer player = LFGameManager.Instance.ActorManager.GetPlayer(playerId);
        if (player == null) { return; }
        
        InGameCharSlot inCharSlot = null;
        if (charSlotDic.TryGetValue(playerId, out inCharSlot))
        {
            // Team-battle slots get 0 as the life count and are refreshed from the player object.
            inCharSlot.UpdateSlotInfo(player, 0);
        }
    }

    /// <summary>
    /// Hides all five indicators first, so only the pointer matching the flag holder stays on:
    /// none, the local team (blue) or the other team (red).
    /// </summary>
    void SetFlagPosIndicator(Vector3 pos)
    {
        noneTeamflagIndicatror.SetActive(false);
        blueTeamflagIndicatror.SetActive(false);
        redTeamflagIndicatror.SetActive(false);

        redTeamflagConqustIndicator.SetActive(false);
        blueTeamflagConqustIndicator.SetActive(false);

        if (pos.Equals(Vector3.zero))
        {
            return;
        }

        var teamHasFlag = rule.GetCurrentFlagHasTeam();

        GameObject targetObject = null;
        GameObject targetRotateObejct = null;
        if (teamHasFlag == PunTeams.Team.none)
        {
            targetObject = noneTeamflagIndicatror;
            targetRotateObejct = noneTeamflagRot;
        }
        else if (teamHasFlag == myPlayer.team)
        {
            targetObject = blueTeamflagIndicatror;
            targetRotateObejct = blueTeamflagRot;
        }
        else
        {
            targetObject = redTeamflagIndicatror;
            targetRotateObejct = redTeamflagRot;
        }

        targetObject.SetActive(true);
        targetObject.transform.position = pos;

        // Vector3.Angle gives an unsigned 0 to 180 angle between the two positions taken as
        // vectors from the world origin, and the sign of the cross product's y picks the side.
        // Inverse view adds 180, and the z rotation subtracts 270, so an angle of 90 becomes -180.
        float angle = Vector3.Angle(myPlayer.transform.position, pos);
        if (Vector3.Cross(myPlayer.transform.position, pos).y < 0)
        {
            angle = -angle;
        }

        if(LFGameManager.Instance.isInverseView)
        {
            angle = angle + 180;
        }
        targetRotateObejct.transform.eulerAngles = Vector3.forward * (angle - 270);
    }

    void SetBase()
    {
        var teamHasFlag = rule.GetCurrentFlagHasTeam();

        // While rule.isConquest is true exactly one side is lit: blue when the local team holds
        // the flag, red otherwise, including when no team holds it.
        bool b = (teamHasFlag == myPlayer.team) && rule.isConquest;
        bool r = (teamHasFlag != myPlayer.team) && rule.isConquest;

        // Objects are toggled only when the value changes.
        if (blueConquest != b)
        {
            blueConquest = b;
            blueTeamConquestOn.SetActive(blueConquest);
            blueTeamConquestOff.SetActive(!blueConquest);
        }

        if (redConquest != r)
        {
            redConquest = r;
            redTeamConquestOn.SetActive(redConquest);
            redTeamConquestOff.SetActive(!redConquest);
        }
    }

    /// <summary>
    /// Both start true, so a first SetBase with false switches the markers off, while a first call
    /// with true leaves them as set in the scene.
    /// </summary>
    bool blueConquest = true;
    bool redConquest = true;

    /// <summary>
    /// Does nothing without a gauge; the label floors the value, so 0.456 shows "45%".
    /// </summary>
    void SetMyTeamGauge(float value)
    {
        if (blueTeamGauge == null) { return; }
        blueTeamGauge.value = value;

        string percentage = string.Format("{0}%", Mathf.FloorToInt(value * 100));
        blueTeamPercentage.text = percentage;
        blueTeamTextOn.text = percentage;
        blueTeamTextOff.text = percentage;
    }

    void SetEnemyTeamGauge(float value)
    {
        if (redTeamGauge == null) { return; }
        redTeamGauge.value = value;

        string percentage = string.Format("{0}%", Mathf.FloorToInt(value * 100));
        redTeamPercentage.text = percentage;
        redTeamTextOn.text = percentage;
        redTeamTextOff.text = percentage;
    }

    void SetGameTime(float time)
    {
        // Truncates to whole seconds: 12.9 shows 12, and negatives show 0.
        int gameTime = (int)time;
        if(gameTime < 0)
        {
            gameTime = 0;
        }
        if(gameTimeLabel != null)
        {
            gameTimeLabel.text = gameTime.ToString();
        }
    }

    public override void FinishGame(PunTeams.Team winTeam)
    {
        base.FinishGame(winTeam);

        HideCard();

        // Invoke looks GameFinish up by name and runs it one second later.
        Invoke("GameFinish", 1);
    }

    void GameFinish()
    {
        HideCard();
    }

    public override void OnLoadMap()
    {
        base.OnLoadMap();
        LFGameManager.Instance.Rule.onChangeTeamBattlePlayerStatus += SetTeamBattlePlayer;
        LFGameManager.Instance.Rule.onTimeEvent += OnTimeEvent;
    }


    /// <summary>
    /// Only SuddenDeath is handled; it switches to the sudden-death music.
    /// </summary>
    void OnTimeEvent(LFGameTimeEvent timeEvent, object[] param)
    {
        switch (timeEvent)
        {
            case LFGameTimeEvent.SuddenDeath:
                LFBGM.Play("RM_IN_team_battle_Suddendeath", true, true);
                break;
            default: break;
        }
    }

    protected override void UnregistDelegate()
    {
        base.UnregistDelegate();

        // Null checks let this run after the manager or rule is gone.
        if (LFGameManager.Instance != null && LFGameManager.Instance.Rule != null)
        {
            LFGameManager.Instance.Rule.onChangeTeamBattlePlayerStatus -= SetTeamBattlePlayer;
        }
    }
    
    /// <summary>
    /// Shows one gauge above the player currently taking the flag, blue for a local-team player and
    /// red otherwise, and hides the other. Both hide when nobody is taking the flag or the gain
    /// time is not positive.
    /// </summary>
    private void SetFlagGainGuage()
    {
        LFPlayer player = rule.GetPlayerByGainFlag();
        if (player == null)
        {
            blueTeamFlagGainGuage.SetActive(false);
            redTeamFlagGainGuage.SetActive(false);
        }
        else
        {
            float time = rule.GetPlayerFlagGainTime(player);
            if (time > 0)
            {
                // fillAmount is the gain time itself, so 0.5 fills half the gauge.
                var amount = time / 1f;
                if (player.team == myPlayer.team)
                {
                    blueTeamFlagGainGuage.SetActive(true);
                    blueTeamGuageSprite.fillAmount = amount;
                    // The player's position is offset one unit in z, projected to the screen by
                    // the main camera and back into the NGUI camera's world space; z is then
                    // zeroed to keep the gauge on the UI plane.
                    var gaugePos = Camera.main.WorldToScreenPoint(player.transform.position + new Vector3(0, 0, 1));
                    Vector3 pos = UICamera.mainCamera.ScreenToWorldPoint(gaugePos); // NGUIカメラに変換
                    pos.z = 0;
                    blueTeamFlagGainGuage.transform.position = pos;
                    redTeamFlagGainGuage.SetActive(false);
                }
                else
                {
                    redTeamFlagGainGuage.SetActive(true);
                    redTeamGuageSprite.fillAmount = amount;
                    var gaugePos = Camera.main.WorldToScreenPoint(player.transform.position + new Vector3(0, 0, 1));
                    Vector3 pos = UICamera.mainCamera.ScreenToWorldPoint(gaugePos); // NGUIカメラに変換
                    pos.z = 0;
                    redTeamFlagGainGuage.transform.position = pos;
                    blueTeamFlagGainGuage.SetActive(false);
                }
            }
            else
            {
                blueTeamFlagGainGuage.SetActive(false);
                redTeamFlagGainGuage.SetActive(false);
            }
        }

    }
}
