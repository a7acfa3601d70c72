/*
 * Drives the survival-mode in-game HUD. After the map loads it subscribes to the rule's
 * player-status and time-event callbacks. Each status report either fills the local player's
 * status panel or claims the next free character slot for another player. Every tracked player's
 * HP-change event goes to OnChangeHp, which refreshes the own panel or that player's slot using
 * the rule's remaining-life count. Slots live in charSlotDic keyed by player ID, and
 * ChangePlayerToAI moves a slot to a new ID. Being knocked out leads to watch mode or the finish
 * step three seconds later, and WatchPlayer marks which slot the camera follows.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LFSurvivalGameScene : LFGameScene
{
    public GameObject finishObj;
    public UILabel winLabel;

    public GameObject charList;
    public LFSurvivalStatusComponent myStatus;
    public LFSurvivalWatchModePanel watchPanel;

    /// <summary>
    /// Pool of slot objects gathered in Awake in index order; entries are handed out by position as
    /// other players appear.
    /// </summary>
    List<GameObject> uiCharSlotList = new List<GameObject>();
    /// <summary>
    /// Maps a player ID to the slot showing that player; its Count is also the index of the next
    /// unused pool entry.
    /// </summary>
    Dictionary<int, InGameCharSlot> charSlotDic = new Dictionary<int, InGameCharSlot>();

    protected override void Awake()
    {
        base.Awake();

        // Children are looked up by the name "CharSlot_" plus the index, so they must be named
        // CharSlot_0 up to childCount-1; a missing name makes Find return null and the next line
        // throws.
        for (int i = 0; i < charList.transform.childCount; ++i)
        {
            var obj = charList.transform.Find("CharSlot_" + i);
            obj.gameObject.SetActive(false);
            uiCharSlotList.Add(obj.gameObject);
        }
        // watchModeTextObj is inherited; pointing it at the watch panel lets base-class code
        // toggle this panel, which starts hidden.
        watchModeTextObj = watchPanel.gameObject;
        watchModeTextObj.SetActive(false);
    }

    public override void FinishGame(PunTeams.Team winTeam)
    {
        finishObj.SetActive(true);

        LFPlayer my = LFGameManager.Instance.ActorManager.GetMyPlayer();

        // Any team other than winTeam shows lose.
        if (my.team == winTeam) { winLabel.text = "win"; }
        else { winLabel.text = "lose"; }
    }

    /// <summary>
    /// Handler subscribed to each tracked player's onChangeHp. The hp argument feeds only the own
    /// HP bar; the 3D view and slots take the life count from the rule's survival data. delta is
    /// not used.
    /// </summary>
    private void OnChangeHp(int playerId, int hp, int delta)
    {
        LFPlayer player = LFGameManager.Instance.ActorManager.GetPlayer(playerId);
        if (player == null) { return; }
        LFSurvivalPlayerData data = LFGameManager.Instance.Rule.GetSurvivalPlayerData(playerId);
        if (data == null) { return; }
        player.GetView<LFActor3DView>().SetLife(data.remainLife);

        LFPlayer players = LFGameManager.Instance.ActorManager.GetMyPlayer();
        if (players != null && players == player)
        {
            myStatus.ChangeHp(hp);
        }
        else
        {
            InGameCharSlot inCharSlot = null;
            // Players that have no slot yet are skipped silently.
            if (charSlotDic.TryGetValue(playerId, out inCharSlot))
            {
                inCharSlot.UpdateSlotInfo(player, data.remainLife);
            }
        }
    }

    /// <summary>
    /// Forwards with grade "normal"; the argument order changes, so charName is passed as
    /// currentType and remainCount as remainLife.
    /// </summary>
    void SetSurvivalPlayer(int num, string charName, int remainCount, int playerId)
    {
        SetSurvivalPlayer(num, remainCount, charName, "normal", playerId);
    }

    /// <summary>
    /// Called by the rule for each player's status, through the subscription made in OnLoadMap.
    /// Does nothing until the local player exists.
    /// </summary>
    void SetSurvivalPlayer(int num, int remainLife, string currentType, string grade, int playerId)
    {
        LFPlayer myPlayer = LFGameManager.Instance.ActorManager.GetMyPlayer();
        if(myPlayer == null) { return; }
        bool isMy = (myPlayer.playerID == playerId);
        string costumCode = string.Empty;
        LFDBcostume msCostume;
        // currentType is a key into costume master data; an empty or unknown key leaves costumCode
        // empty, and the status panel then keeps its current icon.
        if (!string.IsNullOrEmpty(currentType) && LFMasterData.Instance.costumeData.TryGetValue(currentType, out msCostume))
            costumCode = msCostume.costumecode;

        if (isMy)
        {            
            myStatus.Set(costumCode, myPlayer.MaxHp, playerId, remainLife, isMy);
            // Removing before adding keeps exactly one subscription however often the rule reports
            // the same player.
            myPlayer.onChangeHp -= OnChangeHp;
            myPlayer.onChangeHp += OnChangeHp;
        }
        else
        {
            LFPlayer targetPlayer = LFGameManager.Instance.ActorManager.GetPlayerById(playerId);
            if (targetPlayer == null)
            {
                return;
            }

            InGameCharSlot slot = null;
            if (!charSlotDic.TryGetValue(targetPlayer.ID, out slot))
            {
                // Slots are assigned in order of first appearance: the first other player gets
                // CharSlot_0, the second CharSlot_1. More other players than pool entries makes
                // uiCharSlotList[idx] throw.
                int idx = charSlotDic.Count;
                slot = new InGameCharSlot();
                slot.Init(uiCharSlotList[idx]);
                charSlotDic.Add(targetPlayer.ID, slot);
                var type = InGameCharSlot.SlotType.OTHERTEAM;
                
                // New slots are always of type OTHERTEAM; later reports for the same player only
                // refresh the life count.
                slot.SetSlotData(targetPlayer, type);
            }
            else
            {
                var type = InGameCharSlot.SlotType.OTHERTEAM;
                slot.UpdateSlotInfo(targetPlayer, remainLife);
            }

            targetPlayer.onChangeHp -= OnChangeHp;
            targetPlayer.onChangeHp += OnChangeHp;
        }
    }

    /// <summary>
    /// Keeps a slot and its place on screen when a player is replaced by an AI: the entry moves
    /// from the old ID to the new player's ID, is repopulated, and the new player's HP events are
    /// subscribed. Unknown old IDs are ignored; Dictionary.Add throws if player.ID already has a
    /// slot.
    /// </summary>
    public override void ChangePlayerToAI(int oldPlayerID, LFPlayer player)
    {
        InGameCharSlot slot = null;
        if (charSlotDic.TryGetValue(oldPlayerID, out slot))
        {
            charSlotDic.Remove(oldPlayerID);
            charSlotDic.Add(player.ID, slot);
            slot.SetSlotData(player, slot.slotType);
            player.onChangeHp -= OnChangeHp;
            player.onChangeHp += OnChangeHp;
        }
    }

    public void SetGameOverSlot(LFPlayer player)
    {
        InGameCharSlot slot = null;
        if (charSlotDic.TryGetValue(player.ID, out slot))
        {
            slot.SetGameOver();
        }
    }
    
    /// <summary>
    /// With no survival data for id, shows the local player's costume with count 1. Otherwise the
    /// count is 2 minus the current costume index, so index 0 gives 2 and index 1 gives 1. A null
    /// current costume shows nothing.
    /// </summary>
    public override void ShowCard(int id)
    {
        LFSurvivalPlayerData data = LFGameManager.Instance.Rule.GetSurvivalPlayerData(id);
        if (data == null)
        {
            ShowCard(1, LFGameManager.Instance.ActorManager.GetMyPlayer().actorCostumeCode);
            return;
        }
        string costumeCode = data.getCurrentCostume();
        if (costumeCode == null) { return; }
        ShowCard(2 - data.GetCurrentIndex(), costumeCode);
    }
    
    public override void ShowCard(int remainCount, string charName)
    {
        base.ShowCard(remainCount, charName);
        // The master-data delay is scaled by 0.001, so 3000 becomes 3 seconds. The indexer throws
        // if the "survival_01" entry is absent.
        float revivalDelay = LFMasterData.Instance.survivalData["survival_01"].revivedelay * .001f;
        waitingPanel.ShowNextCharacter(charName, revivalDelay);
    }

    /// <summary>
    /// Rank 2 or more leads to watch mode after 3 seconds, and rank 0 or 1 leads to the finish
    /// step. Invoke finds methods by their string names, so renaming WatchModeOn or GameFinish
    /// stops these calls without a compile error.
    /// </summary>
    public void SurvivalOver(int rank)
    {
        HideCard();
        if (rank >= 2) { Invoke("WatchModeOn", 3); }
        else { Invoke("GameFinish", 3); }
    }
    
    public override void Win()
    {
        HideCard();
        Invoke("GameFinish", 3);
    }
    
    /// <summary>
    /// Runs through Invoke; if the game is no longer started after the three-second wait, it only
    /// hides the card.
    /// </summary>
    void WatchModeOn()
    {
        if (LFGameManager.Instance.isGameStart == false)
        {
            HideCard();
            return;
        }
        LFGameManager.Instance.ActiveWatchMode(true);
    }

    /// <summary>
    /// The camera icon on the own panel shows only when id is the local player. Every slot is
    /// cleared first, so at most one slot, the one for id, is marked as watched.
    /// </summary>
    public void WatchPlayer(int id)
    {
        LFPlayer my = LFGameManager.Instance.ActorManager.GetMyPlayer();
        if (my == null) { return; }
        bool isMine = my.playerID == id;
        myStatus.ShowCamIcon(isMine);

        foreach (var pid in charSlotDic.Keys)
        {
            charSlotDic[pid].UpdateWatchMode(false);
        }

        if (charSlotDic.ContainsKey(id))
        {
            charSlotDic[id].UpdateWatchMode(true);
        }
    }

    private void GameFinish()
    {
    }
    
    /// <summary>
    /// Detaches the handlers added in OnLoadMap; the null checks let it run when the manager or
    /// rule is already gone.
    /// </summary>
    protected override void UnregistDelegate()
    {
        base.UnregistDelegate();

        if (LFGameManager.Instance != null && LFGameManager.Instance.Rule != null)
        {
            LFGameManager.Instance.Rule.onChangePlayerStatus -= SetSurvivalPlayer;
            LFGameManager.Instance.Rule.onTimeEvent -= OnTimeEvent;
        }
    }

    /// <summary>
    /// For block warnings, param must hold at least two entries with an int at param[0], which is
    /// cast and also passed on with param[1]. The default null param would throw here. Other events
    /// are ignored.
    /// </summary>
    void OnTimeEvent(LFGameTimeEvent timeEvent, object[] param = null)
    {
        switch (timeEvent)
        {
            case LFGameTimeEvent.Block1Warning:
            case LFGameTimeEvent.Block2Warning:
            case LFGameTimeEvent.Block3Warning:
            case LFGameTimeEvent.Block4Warning:
            case LFGameTimeEvent.Block5Warning:
                ShowWarningPanel((int)param[0], new object[] { param[0], param[1] });
                break;
            default: break;
        }
    }

    /// <summary>
    /// Subscribing before RefreshPlayerStatus means any status reports the refresh raises reach
    /// SetSurvivalPlayer.
    /// </summary>
    public override void OnLoadMap()
    {
        base.OnLoadMap();
        LFGameManager.Instance.Rule.onChangePlayerStatus += SetSurvivalPlayer;
        LFGameManager.Instance.Rule.RefreshPlayerStatus();
        LFGameManager.Instance.Rule.onTimeEvent += OnTimeEvent;
    }

    public void OnClickWatchModeOn()
    {
    }

    public void OnClickPrevWatchPlayer()
    {
    }

    public void OnClickNextWatchPlayer()
    {
    }

    public override void GameStart()
    {
        base.GameStart();
    }

    /// <summary>
    /// Survival battle music starts at the ready-go step rather than in GameStart.
    /// </summary>
    public override void GameReadyGo()
    {
        base.GameReadyGo();
        LFBGM.Play("RM_IN_survival_battle", true, true);
    }

    protected override void Update()
    {
        base.Update();
    }

}
