/*
 * Runs the story-mode in-game screen: each frame it points an on-screen indicator at the goal or
 * boss, hides the item buttons while item input is blocked, and updates the countdown label with
 * its 60/30/20-second alerts. It keeps one team slot per player ID and draws the boss HP as three
 * stacked gauge sprites, each covering a third of the HP, with a delayed red bar showing recent
 * damage. Chapter flow goes ChapterEnd, then LoadNextChapterCo, then ChapterStart. ChapterStart
 * runs the chapter's scripted direction coroutine by name, then SendEndDirect and EndDirect
 * unblock input. StoryModeFinish runs an episode ending and invokes GameFinish, which moves to the
 * result scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using JsonFx.Json;

using System;
using DG.Tweening;
using G;
using com.cyletix.mpub;

public partial class LFStoryGameScene : LFGameScene
{
    /// <summary>
    /// Stages of the remaining-time alert in the order they fire; UpdateRemainTime advances
    /// alertState with ++, so the declaration order is the firing order.
    /// </summary>
    public enum RemainTimeAlertState
    {
        RemainTime_60 = 0,
        RemainTime_30,
        TweenColor_20,
        CountDown_10,
        Max
    }
    /// <summary>
    /// Slot GameObjects collected in Awake by child index from "CharSlot_0" upward; index 0 is
    /// always given to the local player by AddCharSlot.
    /// </summary>
    private List<GameObject> uiCharSlotList = new List<GameObject>();
    /// <summary>
    /// Slot controllers keyed by player ID; ChangePlayerToAI moves an entry to a new key when a
    /// player is replaced.
    /// </summary>
    private Dictionary<int, InGameCharSlot> charSlotDic = new Dictionary<int, InGameCharSlot>();

    public GameObject bossUIObject;
    public UISlider bossHpGauge;
    public UISlider hitRedGauge;
    public Animator bossHitUIAnimator;
    public UISprite gaugeSprite1;
    public UISprite gaugeSprite2;
    public UISprite gaugeSprite3;
    /// <summary>
    /// Boss maximum HP, set in OnRegistBoss; while it is 0, OnChangeHp draws an empty gauge instead
    /// of dividing by it.
    /// </summary>
    private int maxHp;
    /// <summary>
    /// Fill of the currently active gauge third (0..1) from the previous OnChangeHp call, used as
    /// the start value of the red hit bar.
    /// </summary>
    private float prevHitGuagetVal = 1f;
    public UILabel bossHpLabel;

    public UILabel bossRemainTimeLabel;

    public TweenColor remainTimeTweenColor;
    public TweenScale remainTimeTweenScale;
    public GameObject remainTimeAlert;
    public UILabel remainTimeAlertLabel;
    public UISprite bossThumbnailSprite;

    public GameObject timeCountDown;
    public UILabel timeCountDownLabel;

    public GameObject charList;
    public GameObject itemList;
    /// <summary>
    /// Resting position of the item list, captured in InitInGameItemList; Update offsets from it to
    /// hide the list without deactivating it.
    /// </summary>
    protected Vector3 oldItemListPosition;
    public UILabel remainTimeLabel;

	//목표 지점
	public GameObject bossIndicator, bossIndicatorRot, goalIndicator, goalIndicatorRot;

    public GameObject notifyMessage;
    public UILabel notifyMessageLabel;
    /// <summary>
    /// Next alert stage to check; each stage fires once and the value only moves forward.
    /// </summary>
    private RemainTimeAlertState alertState = RemainTimeAlertState.RemainTime_60;
    /// <summary>
    /// Running red-bar tween; while it exists, new hits retarget it instead of starting another,
    /// and its OnComplete sets it back to null.
    /// </summary>
    private Tweener hitBarTween;
    /// <summary>
    /// True once the local player's slot is assigned; AddCharSlot uses it to leave slot 0 free for
    /// the local player.
    /// </summary>
    private bool myPlayerAdd;
    /// <summary>
    /// Local player, fetched lazily in Update; ChapterEnd, LoadNextChapterCo, SendEndDirect and
    /// SetFlagPosIndicator read it without fetching it again.
    /// </summary>
    private LFPlayer player = null;

    /// <summary>
    /// Set once by StoryModeFinish; stops timer updates and makes later StoryModeFinish calls
    /// return at once.
    /// </summary>
    protected bool isFinishAnimation;
    /// <summary>
    /// Seconds EndDirect waits before its final input unblock; ChapterStart resets it to 0 and a
    /// direction coroutine sets it to 4 when it leaves a 4-second camera move running.
    /// </summary>
    private float directCameraTime = 0;

    public string testEpisodeCode = "ep1";

    /// <summary>
    /// Puts every alert, slot, boss and notify widget into its hidden start state, then creates the
    /// watch-mode label once from Resources.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();

        remainTimeAlert.SetActive(false);

        remainTimeTweenColor.enabled = false;
        remainTimeTweenScale.enabled = false;

        timeCountDown.SetActive(false);
        alertState = RemainTimeAlertState.RemainTime_60;

        // Assumes each child index i has a child named "CharSlot_" + i; Find returns null
        // otherwise and the next line would throw.
        for (int i = 0; i < charList.transform.childCount; i++)
        {
            var slot = charList.transform.Find("CharSlot_" + i);
            slot.gameObject.SetActive(false);
            
            uiCharSlotList.Add(slot.gameObject);
        }
        bossUIObject.SetActive(false);
        remainTimeLabel.gameObject.SetActive(false);
        notifyMessage.SetActive(false);
        hitRedGauge.gameObject.SetActive(false);
        InitInGameItemList();

        // The watch-mode label is only created when none exists yet, and it stays hidden until
        // watch mode turns it on.
        if (watchModeTextObj == null)
        {
            var watchModeObj = Resources.Load<GameObject>("Prefabs/UI/watching_text");
            if (watchModeObj != null)
            {
                watchModeTextObj = GameObject.Instantiate(watchModeObj);
                if (watchModeTextObj != null)
                {
                    watchModeTextObj.transform.parent = transform;
                    LFExtensionMethods.GameObjectExtensionMethods.ResetTransformation(watchModeTextObj, true, true, true);
                    // The label sits lower in portrait layout (y -820) than in landscape (y -420).
                    watchModeTextObj.transform.localPosition = LFDataManager.systemInfo.isPortrait ? new Vector3(21, -820, 0) : new Vector3(21, -420, 0);
                    watchModeTextObj.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Empty override, so the base ready-go step is not run in story mode.
    /// </summary>
    public override void GameReadyGo()
    {
    }
    public override void GameStart()
    {
        base.GameStart();

        ShowNotifyMessage("목표 지점까지 이동 하세요!", LFColorDefine.YELLOW);
    }

	/// <summary>
	/// Per frame: cache the local player, place the goal or boss indicator, refresh the timer, and
	/// move the item list on or off screen.
	/// </summary>
	protected override void Update()
	{
        base.Update();
        // The local player may not exist yet in the first frames, so it is looked up again until
        // found.
        if(player == null)
        {
            player = LFGameManager.Instance.ActorManager.GetMyPlayer();
        }

		if (player != null)
		{
			// SetFlagPosIndicator treats a Vector3.zero result as "nothing to show" and hides both
			// indicators.
			Vector3 pos = CalculateFlagPosToScreenPos(LFGameManager.Instance.Rule.GoalPos, player.transform.position);
			SetFlagPosIndicator(pos);
		}
        UpdateRemainTime();

        // itemList 위치를 업데이트한다.
        if (player != null) {
            // The list is moved 10000 units down rather than deactivated, so the active state set
            // by ShowCard, HideCard and StoryModeFinish is left alone.
            if (player.statusEffectManager.totalEffectData.noActiveItemInput) {
                itemList.transform.localPosition = oldItemListPosition + new Vector3(0, -10000, 0);
            } else {
                itemList.transform.localPosition = oldItemListPosition;
            }
        }
    }

    /// <summary>
    /// Writes the timer text and fires the timed alerts; it does nothing before the rule starts,
    /// after it finishes, or once the finish animation has begun.
    /// </summary>
    private void UpdateRemainTime()
    {
        LFStoryRule rule = LFGameManager.Instance.Rule as LFStoryRule;
        if (rule == null || rule.IsGameStart == false)
            return;

        if (rule.IsGameFinish == true)
            return;

        if (isFinishAnimation) return;

        // Example: a RemainTime of 75.37 gives minute 1 and second 15. In the boss chapter the
        // extra field shows hundredths (37).
        float RemainTime = LFGameManager.Instance.Rule.GetRemainTime();
        int minute = (int)RemainTime / 60;
        int second = ((int)RemainTime - minute * 60) % 60;
        if (rule.isBossChapter == true)
        {
            // The fractional part of the time times 100 gives the hundredths, so 75.37 shows as
            // 01:15:37 on the boss label.
            int hundredths = (int)((RemainTime - System.Math.Truncate(RemainTime)) * 100);
            bossRemainTimeLabel.text = string.Format("{0:00}:{1:00}:{2:00}", minute, second, hundredths);
        }
        else
        {
            remainTimeLabel.text = string.Format("{0:00}:{1:00}", minute, second);
        }

        // Only the 60 and 30 stages have a threshold; later stages keep 0, so the alert below
        // cannot fire for them while the time stays at or above zero.
        float remainTimeCount = 0;
        switch (alertState)
        {
            case RemainTimeAlertState.RemainTime_60:
                remainTimeCount = 60;
                break;
            case RemainTimeAlertState.RemainTime_30:
                remainTimeCount = 30;
                break;
        }
        // Each crossing shows "N초!", schedules HideTimeAlert in 3 s and advances the stage. If the
        // time is already 25 at start, the 60 alert fires on one frame and the 30 alert on the
        // next, and each advances alertState.
        if (RemainTime < remainTimeCount)
        {
            remainTimeAlert.SetActive(true);
            remainTimeAlertLabel.text = remainTimeCount.ToString() + "초!";
            Invoke("HideTimeAlert", 3.0f);
            ++alertState;
        }

        float remainTimeCountAlert = 20;
        // Third stage: below 20 s it starts the color and scale tweens and replays the alert
        // tween, then moves to CountDown_10, which has no branch here, so no further alerts
        // follow.
        if (alertState == RemainTimeAlertState.TweenColor_20)
        {
            if (RemainTime < remainTimeCountAlert)
            {
                remainTimeTweenColor.enabled = true;
                remainTimeTweenScale.enabled = true;
                LFGUtil.PlayTweenAnimation(remainTimeAlert, true);
                alertState = RemainTimeAlertState.CountDown_10;
            }
        }
    }

    /// <summary>
    /// The local player always gets slot 0 and teammates get the next free index. If a teammate
    /// arrives first, Count 0 + 1 gives index 1, which keeps 0 free. Then the local player takes 0,
    /// and the next teammate gets Count 2, which is index 2. A repeated player ID makes
    /// Dictionary.Add throw.
    /// </summary>
    public void AddCharSlot(LFPlayer player)
    {
        InGameCharSlot.SlotType slotType = InGameCharSlot.SlotType.MY;
        int index = 0;
        if (!player.IsMine)
        {
            slotType = InGameCharSlot.SlotType.OURTEAM;
            index = myPlayerAdd ? charSlotDic.Count : charSlotDic.Count + 1;
        }
        else
        {
            myPlayerAdd = true;
        }        
        
        InGameCharSlot slot = new InGameCharSlot();
        slot.Init(uiCharSlotList[index]);
        slot.SetSlotData(player, slotType);
        
        charSlotDic.Add(player.ID, slot);
    }
    /// <summary>
    /// Updates the slot and the 3D view's life display; IDs without a slot are ignored.
    /// </summary>
    public void UpdateCharSlot(LFPlayer player, int lifeCount)
    {
        InGameCharSlot slot = null;
        if (charSlotDic.TryGetValue(player.ID, out slot))
        {
            slot.UpdateSlotInfo(player, lifeCount);

            player.GetView<LFActor3DView>().SetLife(lifeCount);
        }
    }
    /// <summary>
    /// Moves an existing slot from the leaving player's ID to the AI player's ID and keeps its slot
    /// type, so the UI position does not change.
    /// </summary>
    public override void ChangePlayerToAI(int oldPlayerID, LFPlayer player)
    {
        InGameCharSlot slot = null;
        if (charSlotDic.TryGetValue(oldPlayerID, out slot))
        {
            charSlotDic.Remove(oldPlayerID);
            charSlotDic.Add(player.ID, slot);
            
            slot.SetSlotData(player, slot.slotType);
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
    /// Redraws the boss gauge in boss chapters only. The HP ratio picks one of three stacked
    /// sprites, each a third of the HP. Lower sprites are forced full or empty, and hpVal is
    /// rescaled to 0..1 within the chosen third. Example: 90/100 gives 0.9, which uses sprite1 at
    /// (0.9-0.6666)*3 = 0.70; 50/100 empties sprite1 and uses sprite2 at about 0.50.
    /// </summary>
    private void OnChangeHp(int playerId, int hp, int deltaVal)
    {
        LFStoryRule rule = LFGameManager.Instance.Rule as LFStoryRule;

        if (rule.isBossChapter == false)
        {
            return;
        }

        float hpVal = 0;
        // hp 0 or an unset maxHp gives 0, which falls into the last branch and leaves all three
        // sprites empty.
        if (maxHp == 0 || hp == 0)
        {
            hpVal = 0;
        }
        else
        {
            hpVal = (float)hp / (float)maxHp;
        }

        bossHpLabel.text = string.Format("{0}/{1}", hp, maxHp);

        // Full HP: all three sprites are set to 1, one after another, and sprite3 stays the
        // foreground.
        if (hpVal >= 1)
        {
            bossHpGauge.foregroundWidget = gaugeSprite1;
            bossHpGauge.value = 1f;
            bossHpGauge.ForceUpdate();
            bossHpGauge.foregroundWidget = gaugeSprite2;
            bossHpGauge.value = 1f;
            bossHpGauge.ForceUpdate();
            bossHpGauge.foregroundWidget = gaugeSprite3;
            bossHpGauge.value = 1f;
            bossHpGauge.ForceUpdate();
        }
        else if (hpVal > 0.6666f)
        {
            bossHpGauge.foregroundWidget = gaugeSprite1;
            hpVal = (hpVal - 0.6666f) * 3f;
        }
        else if (hpVal > 0.3333f)
        {
            bossHpGauge.foregroundWidget = gaugeSprite1;
            bossHpGauge.value = 0f;
            bossHpGauge.ForceUpdate();
            bossHpGauge.foregroundWidget = gaugeSprite2;
            hpVal = (hpVal - 0.3333f) * 3f;
        }
        else
        {
            bossHpGauge.foregroundWidget = gaugeSprite1;
            bossHpGauge.value = 0f;
            bossHpGauge.ForceUpdate();
            bossHpGauge.foregroundWidget = gaugeSprite2;
            bossHpGauge.value = 0f;
            bossHpGauge.ForceUpdate();
            bossHpGauge.foregroundWidget = gaugeSprite3;
            hpVal *= 3f;
        }

        // Only damage (a negative delta) shows the red bar, which is drawn one depth behind the
        // active sprite so the loss shows between the old and new values.
        if (deltaVal < 0)
        {
            hitRedGauge.gameObject.SetActive(true);
            hitRedGauge.foregroundWidget.depth = bossHpGauge.foregroundWidget.depth - 1;

            bool isPrevHitGuageFull = false;
            // A rescaled value that rises means the hit crossed into a lower third, so the red bar
            // restarts from full. Example: prev 0.10 (about 70% HP), and a hit to 60% gives
            // (0.6-0.3333)*3 = 0.80, so the bar tweens from 1 to 0.80.
            if (prevHitGuagetVal < hpVal)
            {
                prevHitGuagetVal = 1;
                isPrevHitGuageFull = true;
            }
            // A running tween is retargeted with ChangeValues to end at the new value over 0.5 s,
            // starting from full after a band change or from the red bar's current value
            // otherwise.
            if (hitBarTween != null)
            {
                if (isPrevHitGuageFull == true)
                {
                    hitBarTween.ChangeValues(1f, hpVal, 0.5f);
                    hitRedGauge.value = 1;
                    hitRedGauge.ForceUpdate();
                }
                else
                {
                    hitBarTween.ChangeValues(hitRedGauge.value, hpVal, 0.5f);
                }
            }
            else
            {
                // A new tween waits 0.2 s and then runs 0.5 s; on completion it clears hitBarTween
                // and hides the bar, so the next hit builds a new tween.
                hitBarTween = DOTween.To(x => hitRedGauge.value = x, prevHitGuagetVal, hpVal, 0.5f);
                hitBarTween.SetDelay(0.2f);
                hitBarTween.OnComplete(() =>
                {
                    hitBarTween = null;
                    hitRedGauge.gameObject.SetActive(false);
                });
            }

            // Sets the hit animator's "on" flag only when it is not already set.
            bool bossHitUIAnimatorOn = bossHitUIAnimator.GetBool(LFAnimatorHash.on);
            if (!bossHitUIAnimatorOn)
            {
                bossHitUIAnimator.SetBool(LFAnimatorHash.on, true);
            }
        }
        // The stored value is the rescaled fill within the current third; it is compared again on
        // the next hit.
        prevHitGuagetVal = hpVal;
        bossHpGauge.value = hpVal;
    }

    /// <summary>
    /// The id is ignored; the card shows the local player's costume with a remaining count of 0.
    /// </summary>
    public override void ShowCard(int id)
    {
		ShowCard(0, LFGameManager.Instance.ActorManager.GetMyPlayer().actorCostumeCode);
	}
    /// <summary>
    /// Shows the next character for 5 s and hides the item list; HideCard brings the list back
    /// through RefreshInGameItemList.
    /// </summary>
    public override void ShowCard(int remainCount, string charName)
    {
        base.ShowCard(remainCount, charName);
        float waitTime = 5f;
        waitingPanel.ShowNextCharacter(charName, waitTime);
        itemList.SetActive(false);
    }

    public override void HideCard()
    {
        base.HideCard();
        RefreshInGameItemList();
    }

    /// <summary>
    /// Runs once per game; a second call returns at once. HideCard runs before itemList is hidden
    /// because HideCard reactivates the list.
    /// </summary>
    public void StoryModeFinish(LFGameRule.RESULT result)
    {
        Debug.Log("StoryModeFinish");
        if (isFinishAnimation) return;
        HideCard();

        isFinishAnimation = true;
        itemList.SetActive(false);
        ShowInputSkillBtn(false);
        timeCountDown.SetActive(false);
        remainTimeAlert.SetActive(false);
        if (watchModeTextObj != null)
        {
            watchModeTextObj.SetActive(false);
        }
        LFChargeControlPanel controlPanel = inputControlPanel as LFChargeControlPanel;
        if (controlPanel != null)
        {
            controlPanel.BlockInput(true);
        }
        // Clearing the manager's start flag ends normal play before the ending sequence runs.
        LFGameManager.Instance.isGameStart = false;

        StartCoroutine(StoryModeFinishCo(result));
    }

    /// <summary>
    /// WIN tracks completion, plays the camera end animation, and grants Winning to the watched
    /// player if it is local and alive. TIMEOVER shows the time-over effect. Any other result skips
    /// both. After 1 s it plays the episode ending (ep1, or ep2 and gstar, which both use
    /// DirectEpisode2End; other codes play none), then GameFinish is invoked 1 s later.
    /// </summary>
    IEnumerator StoryModeFinishCo(LFGameRule.RESULT result)
    {
        if(result == LFGameRule.RESULT.WIN)
        {
            if(NXAds.instance != null)
            {
                NXAds.instance.trackingEvent("06_EP1_Complete");
            }
            LFCameraFollow2D mainCamera = Camera.main.GetComponent<LFCameraFollow2D>();
            if (mainCamera != null)
            {
                yield return mainCamera.GameEndAnim(true);
            }
            LFPlayer  myplayer = LFGameManager.Instance.GetCurrentWatchPlayer();
            // Winning is applied only to a locally owned player that is neither game-over nor
            // dead.
            if (myplayer != null && myplayer.IsProcessIsMine() == true && myplayer.isGameOver == false && myplayer.statusEffectManager.CurrentDie() == false)
            {  
                myplayer.statusEffectManager.ApplyStatus(PlayerStatus.Winning, 1);
            }
            ShowGameEndEffect(0);
        }
        else if (result == LFGameRule.RESULT.TIMEOVER)
        {
            TimeOver();
        }
        
        yield return new WaitForSeconds(1f);
        LFStoryRule storyRule = LFGameManager.Instance.Rule as LFStoryRule;
        switch (storyRule.episodeData.episode_code)
        {
            case "ep1":
                yield return StartCoroutine(DirectEpisode1End(result));
                break;
            case "ep2":
            case "gstar":
                yield return StartCoroutine(DirectEpisode2End(result));
                break;
        }

        Invoke("GameFinish", 1f );
    }

    public override void FinishGame(PunTeams.Team winTeam)
    {
        base.FinishGame(winTeam);
    }

    /// <summary>
    /// Hides the timer UI, blocks input and clears the local player's state before loading. It
    /// expects the cached player and a LFChargeControlPanel, since neither is null-checked here.
    /// </summary>
    public void ChapterEnd(string curSceneName, string nextSceneName)
    {
        timeCountDown.SetActive(false);
        remainTimeAlert.SetActive(false);
        remainTimeLabel.gameObject.SetActive(false);
        HideNotifyMessage();
        LFChargeControlPanel controlPanel = inputControlPanel as LFChargeControlPanel;
        controlPanel.BlockInput(true);
        player.ClearState();
        StartCoroutine(LoadNextChapterCo(curSceneName, nextSceneName));
    }
    /// <summary>
    /// Dims for 0.5 s and loads the next scene. Online, the server is then told this client's
    /// chapter is ready; offline, chapter 0 starts at once.
    /// </summary>
    IEnumerator LoadNextChapterCo(string curSceneName, string nextSceneName)
    {
        startdim.Init();
        startdim.StartDim(LFGameStartDim.DimType.StoryModeChapter);
        yield return new WaitForSeconds(0.5f);

        // 로딩이 끝나면 서버에 완료 되었다고 알림.
        yield return LFGameManager.Instance.LoadingManager.LoadStoryNextSceneCo(curSceneName, nextSceneName);

        if (PhotonNetwork.inRoom)
        {
            LFStoryRule storyRule = LFGameManager.Instance.Rule as LFStoryRule;
            Singleton<LFNetworkManager>.Instance.SendServerPluginChapterReady(player.uuid, storyRule.GetChapterIndex(), storyRule.curChapterData.chapter_code);
        }
        else
        {
            StartCoroutine(ChapterStart(0));
        }

    }

    /// <summary>
    /// Resets the camera wait, tells the rule which chapter starts, and then runs the chapter's
    /// direction. The key is a method name started with StartCoroutine(string), so it must name a
    /// coroutine on this component, and keys shorter than two characters skip direction.
    /// </summary>
    public IEnumerator ChapterStart(int chapterIndex = 0)
    {
        directCameraTime = 0;
        LFStoryRule storyRule = LFGameManager.Instance.Rule as LFStoryRule;
        storyRule.ChapterStart(chapterIndex);

        if (storyRule.curChapterData.direct_Startkey.Length > 1)
        {
            yield return StartCoroutine(storyRule.curChapterData.direct_Startkey);
        }

        SendEndDirect();
    }

    /// <summary>
    /// Offline the direction end is handled at once by EndDirect. Online it is reported to the
    /// server with the direction index. videoSkip is reset for the next video either way.
    /// </summary>
    public void SendEndDirect()
    {
        LFStoryRule storyRule = LFGameManager.Instance.Rule as LFStoryRule;

        if (!PhotonNetwork.inRoom)
        {
            StartCoroutine(EndDirect(storyRule.curChapterIndex));
        }
        else
        {
            //서버에 연출 끝난 신호 보냄
            Singleton<LFNetworkManager>.Instance.SendServerPluginDirectEnd(player.uuid, storyRule.curChapterIndex, storyRule.curChapterData.chapter_code, storyRule.directIndex);
        }
        videoSkip = false;
    }

    /// <summary>
    /// Chapter 1 shows the battle-start effect and unblocks input before the wait. Other chapters
    /// stay blocked for directCameraTime (4 s after a direction that left a camera zoom running),
    /// and chapters above 1 play the start sound. Then the dim ends, items refresh, and either the
    /// timer or the boss UI appears.
    /// </summary>
    public IEnumerator EndDirect(int chapterIndex)
    {
        LFChargeControlPanel chargeControlPanel = inputControlPanel as LFChargeControlPanel;

        if (chapterIndex == 1)
        {
            if (matchGameEffect != null)
            {
                matchGameEffect.ShowEffect(LFInGameUIMatchGameEffect.TYPE.BATTLESTART);
            }

            chargeControlPanel.BlockInput(false);
        }

        yield return new WaitForSeconds(directCameraTime);

        if(chapterIndex > 1)
        {
            LFSoundManager.Instance.Play(SoundName.EpisodeStart);
        }

        chargeControlPanel.BlockInput(false);
        
        startdim.EndDim();
        HideNotifyMessage();
        RefreshInGameItemList();

        LFStoryRule storyRule = LFGameManager.Instance.Rule as LFStoryRule;
        if (storyRule.isBossChapter == false)
        {
            remainTimeLabel.gameObject.SetActive(true);
        }
        else
        {
            bossUIObject.SetActive(true);
        }

        storyRule.EndDirect();
    }

    /// <summary>
    /// Subscribes to the boss's HP changes, caches its max HP, and draws the gauge once. The
    /// positive delta (Hp, Hp) draws it without the red hit bar.
    /// </summary>
    public void OnRegistBoss()
    {
        LFBossPlayer player = LFGameManager.Instance.Rule.GetBossPlayer();
        player.onChangeHp += OnChangeHp;
        maxHp = player.MaxHp;
        OnChangeHp(0, player.Hp, player.Hp);

        bossThumbnailSprite.spriteName = player.bossData.thumbnailcode;
    }
    /// <summary>
    /// Called by name through Invoke 3 s after a time alert appears.
    /// </summary>
    private void HideTimeAlert()
    {
        remainTimeAlert.SetActive(false);
    }

    public void OnChangeBoss(bool maskOff)
    {
    }

    /// <summary>
    /// A pending auto-hide is cancelled first so an older timer cannot cut the new message short.
    /// With autoHide false the message stays until HideNotifyMessage is called.
    /// </summary>
    public void ShowNotifyMessage(string message, Color color, bool autoHide = true)
    {
        notifyMessage.SetActive(true);
        notifyMessageLabel.text = message;
        notifyMessageLabel.color = color;
        if (IsInvoking("HideNotifyMessage"))
        {
            CancelInvoke("HideNotifyMessage");
        }
        if (autoHide)
        {
            Invoke("HideNotifyMessage", 3.0f);
        }
    }
    public void HideNotifyMessage()
    {
        notifyMessage.SetActive(false);
    }

    /// <summary>
    /// Must run before Update reads oldItemListPosition; Awake calls it. It hands every item button
    /// the click handler and starts the list hidden.
    /// </summary>
    protected void InitInGameItemList()
    {
        itemList.SetActive(false);
        LFInGameItemControlButton[] buttons = itemList.GetComponentsInChildren<LFInGameItemControlButton>();
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].Init(OnClickInGameItemUse);
        }
        oldItemListPosition = itemList.transform.localPosition;
    }

    /// <summary>
    /// Reactivates the list and restarts each button's animation; called after cards, and when a
    /// direction ends.
    /// </summary>
    protected void RefreshInGameItemList()
    {
        itemList.SetActive(true);
        LFInGameItemControlButton[] buttons = itemList.GetComponentsInChildren<LFInGameItemControlButton>();
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].RefreshAnimation();
        }
    }

    /// <summary>
    /// Clicks before the local player exists are ignored.
    /// </summary>
    public void OnClickInGameItemUse(string itemcode)
    {
        LFPlayer myPlayer = LFGameManager.Instance.ActorManager.GetMyPlayer();
        if (myPlayer == null)
        {
            return;
        }
        myPlayer.UseInGameItem(itemcode);
    }

	/// <summary>
	/// Places the boss indicator in boss chapters and the goal indicator otherwise, and hides both
	/// for a zero position. The boss arrow uses the angle between the two position vectors, signed
	/// by the cross product's y and offset by 270. The goal arrow uses the player-to-goal direction
	/// in degrees, negated for the z rotation.
	/// </summary>
	private void SetFlagPosIndicator(Vector3 pos)
	{
		if (pos == Vector3.zero)
		{
            bossIndicator.SetActive(false);
			goalIndicator.SetActive(false);
			return;
		}

		LFStoryRule rule = LFGameManager.Instance.Rule as LFStoryRule;

		if (rule.isBossChapter)
		{
            bossIndicator.SetActive(true);
            bossIndicator.transform.position = pos;

            float deg = Vector3.Angle(player.transform.position, pos);
            if (Vector3.Cross(player.transform.position, pos).y < 0) deg = -deg;
            bossIndicatorRot.transform.eulerAngles = Vector3.forward * (deg - 270f);
        }
		else
		{
			Vector3 goalDir = (rule.GoalPos - player.transform.position).normalized;
			float degree = Util.Vector3ToDegree(goalDir);

			goalIndicator.SetActive(true);
			goalIndicator.transform.position = pos;
			goalIndicatorRot.transform.eulerAngles = Vector3.forward * -degree;
		}
	}
	
	/// <summary>
	/// Undoes the onTimeEvent subscription made in OnLoadMap; the null checks cover teardown after
	/// the manager or rule is gone.
	/// </summary>
	protected override void UnregistDelegate()
    {
        base.UnregistDelegate();
        if (LFGameManager.Instance != null && LFGameManager.Instance.Rule != null)
        {
            LFGameManager.Instance.Rule.onTimeEvent -= OnTimeEvent;
        }
    }

    private void OnTimeEvent(LFGameTimeEvent timeEvent, object[] param = null)
    {
    }

    /// <summary>
    /// Subscribes to time events and resets the boss gauge. In a boss chapter the (0, 0, 0) call
    /// shows an empty gauge with no red bar, because the delta is not negative.
    /// </summary>
    public override void OnLoadMap()
    {
        base.OnLoadMap();
        LFGameManager.Instance.Rule.RefreshPlayerStatus();
        LFGameManager.Instance.Rule.onTimeEvent += OnTimeEvent;

        OnChangeHp(0, 0, 0);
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

    /// <summary>
    /// Shows the time-over effect and pins the boss timer at 00:00:00, since UpdateRemainTime stops
    /// writing once the finish animation starts.
    /// </summary>
    private void TimeOver()
    {
        ShowGameEndEffect(1);
        timeCountDown.SetActive(false);
        bossRemainTimeLabel.text = string.Format("{0:00}:{1:00}:{2:00}", 0, 0, 0);
    }
    public override void OnWatchModeStart()
    {
        base.OnWatchModeStart();
        itemList.SetActive(false);
    }

    public void WatchPlayer(int id)
    {
       
    }

    /// <summary>
    /// Called by name through Invoke from StoryModeFinishCo; passes -1 to GoToResultScene.
    /// </summary>
    private void GameFinish()
    {
        LFGameManager.Instance.Rule.GoToResultScene(-1);
    }

    /// <summary>
    /// Episode 1 intro: music, video, rule direction, instant camera set-up, a walk-in of the team,
    /// three dialogues with shakes and camera moves, and boss and player direction. It ends by
    /// starting a 4-second zoom without waiting, and EndDirect waits out that zoom through
    /// directCameraTime.
    /// </summary>
    public IEnumerator DirectEpisode1Start()
    {
        LFGameManager.Instance.SendFunnel("Early_18_1-2Story_Start");
        LFStoryRule storyRule = LFGameManager.Instance.Rule as LFStoryRule;

        if (storyRule.curChapterData.bgm_sound.Length > 1)
        {
            LFBGM.Play(storyRule.curChapterData.bgm_sound, true, true);
        }

        // video play
        videoPlayer.clip = LFGameManager.Resource.LoadVideo( "ep1" );
        videoPlayer.SetTargetAudioSource((ushort)0, videoPlayer.gameObject.GetComponent<AudioSource>());

        videoTexture.gameObject.SetActive(false);
        videoPlayer.gameObject.SetActive(true);
        // Ends when playback has started or the video was skipped; the texture is shown one frame
        // later, and the loop below waits for the end or a skip.
        yield return new WaitUntil(() =>
        {
            bool wait = true;
            return videoPlayer.isPlaying || (videoSkip == wait);
        });
        yield return null;
        videoTexture.gameObject.SetActive(true);

        while (videoPlayer.isPlaying && videoSkip == false)
        {
            yield return null;
        }

        videoPlayer.gameObject.SetActive(false);

        yield return StartCoroutine(storyRule.DirectEpisode1());
        LFSoundManager.Instance.Play(SoundName.Episode1Intro);

        LFCameraFollow2D mainCamera = Camera.main.GetComponent<LFCameraFollow2D>();
        float cameraStartZoom = LFGameManager.Instance.CameraSize - 1;
        float cameraGoalZoom = LFGameManager.Instance.CameraSize;
        StartCoroutine(mainCamera.CameraZoomDirectCo(cameraStartZoom, cameraStartZoom, 0f, false));
        Vector3 cameraStartPos = new Vector3(0f, LFSYSTEMCONST.mainCameraDistance, -8);
        Vector3 cameraGoalPos = new Vector3(0f, LFSYSTEMCONST.mainCameraDistance, 0);
        StartCoroutine(mainCamera.CameraMoveDirectCo(cameraStartPos, cameraStartPos, 0f, false));

        startMapNameObj.SetActive(true);
        string modeName = "Story Mode";
        string mapName = storyRule.episodeData.episode_name;
        startMapNameObj.GetComponent<LFGameStartPanel>().SetModeMapName(modeName, mapName);

        LFChargeControlPanel chargeControlPanel = inputControlPanel as LFChargeControlPanel;
        chargeControlPanel.BlockInput(true);

        Dictionary<int, LFStoryPlayerData>.Enumerator playerEnum;
        Dictionary<int, LFStoryPlayerData> playerDic = storyRule.GetPlayingPlayers();
        playerEnum = playerDic.GetEnumerator();
        LFPlayer player = LFGameManager.Instance.ActorManager.GetMyPlayer();
        // Waits with no time limit until the local player exists.
        while (player == null)
        {
            yield return null;
            player = LFGameManager.Instance.ActorManager.GetMyPlayer();
        }

        float checkPlayerTime = 0;
        // Waits for three playing players but gives up after about 2 s and continues with as many
        // as have joined.
        while (playerDic.Count < 3)
        {
            yield return null;
            checkPlayerTime += Time.smoothDeltaTime;
            if (checkPlayerTime > 2)
            {
                break;
            }
            playerDic = storyRule.GetPlayingPlayers();
        }
        yield return null;

        Vector3 deltaPos = new Vector3(0, 0, 3);
        Vector3 forceGoalPos = player.transform.position;
        player.Controller.ForceMove(forceGoalPos + deltaPos, true);
        // The enumerator is taken again because playerDic may have been replaced in the wait loop.
        // Only the local player and AI players are moved 3 units along z; other human players are
        // not moved.
        playerEnum = playerDic.GetEnumerator();
        for (int i = 0; i < playerDic.Count; ++i)
        {
            playerEnum.MoveNext();
            LFPlayer playerTalk = playerEnum.Current.Value.player;
            if (!playerTalk.isAI)
            {
                continue;
            }
            forceGoalPos = playerTalk.transform.position;
            playerTalk.Controller.ForceMove(forceGoalPos + deltaPos, true);
        }

        yield return new WaitForSeconds(1);
        float timeCheck = 0;
        // Waits until the local player is within 0.1 of its target, or about 2 s, before stopping
        // all forced moves.
        while (player.navMeshAgent.remainingDistance > 0.1f)
        {
            timeCheck += Time.smoothDeltaTime;
            if (timeCheck > 2)
            {
                break;
            }
            yield return null;
        }

        player.Controller.StopForceMove();
        playerEnum = playerDic.GetEnumerator();
        for (int i = 0; i < playerDic.Count; ++i)
        {
            playerEnum.MoveNext();
            LFPlayer playerTalk = playerEnum.Current.Value.player;
            if (!playerTalk.isAI)
            {
                continue;
            }
            playerTalk.Controller.StopForceMove();
        }

        yield return new WaitForSeconds(0.2f);

        // Facing is chosen by SlotIndex: slot 0 faces 180, slot 1 faces 45 and slot 2 faces 315. A
        // SlotIndex outside 0..2 would throw.
        float[] angle = { 180f, 45f, 315f };
        playerEnum = playerDic.GetEnumerator();
        for (int i = 0; i < playerDic.Count; ++i)
        {
            playerEnum.MoveNext();
            LFPlayer playerTalk = playerEnum.Current.Value.player;
            StartCoroutine(playerTalk.SetRotationCo(angle[playerTalk.SlotIndex], 0.15f));
        }

        startdim.Init();
        startdim.StartDim(LFGameStartDim.DimType.DialogueShow);
        dialoguePanel.ShowStoryModeDialogue(storyRule.episodeData.episode_code, storyRule.curChapterData.chapter_code, "open");
        // startDialogueDirect stays true while the dialogue plays, so each loop like this waits
        // for the player to finish it.
        while (dialoguePanel.startDialogueDirect)
        {
            yield return null;
        }

        startdim.StartDim(LFGameStartDim.DimType.DialogueHide);

        mainCamera.OnShakeCamera(0.5f, 0, 0.5f, 0.5f);
        LFSoundManager.Instance.Play(SoundName.Episode1Event1);

        yield return new WaitForSeconds(0.5f);

        playerEnum = playerDic.GetEnumerator();
        for (int i = 0; i < playerDic.Count; ++i)
        {
            playerEnum.MoveNext();
            LFPlayer playerTalk = playerEnum.Current.Value.player;
            StartCoroutine(playerTalk.SetRotationCo(0, 0.15f));
        }

        yield return new WaitForSeconds(0.2f);

        startdim.StartDim(LFGameStartDim.DimType.DialogueShow);
        dialoguePanel.ShowStoryModeDialogue(storyRule.episodeData.episode_code, storyRule.curChapterData.chapter_code, "event1");
        StartCoroutine(mainCamera.CameraMoveDirectCo(cameraStartPos, cameraGoalPos, 0.5f, false));
        while (dialoguePanel.startDialogueDirect)
        {
            yield return null;
        }
        startdim.StartDim(LFGameStartDim.DimType.DialogueHide);

        storyRule.directBossPlayer.DirectEpisode();

        yield return new WaitForSeconds(0.7f);

        mainCamera.OnShakeCamera(0.2f, 0, 0.1f, 0.1f);
        LFSoundManager.Instance.Play(SoundName.Episode1Event2);

        storyRule.directPlayer.DirectEpisode();

        yield return new WaitForSeconds(3f);
        StartCoroutine(mainCamera.CameraMoveDirectCo(cameraGoalPos, cameraStartPos, 0.5f, false));

        yield return new WaitForSeconds(0.5f);

        startdim.StartDim(LFGameStartDim.DimType.DialogueShow);
        dialoguePanel.ShowStoryModeDialogue(storyRule.episodeData.episode_code, storyRule.curChapterData.chapter_code, "event2");

        while (dialoguePanel.startDialogueDirect)
        {
            yield return null;
        }
        // Set before the zoom starts so EndDirect keeps input blocked for the same 4 s.
        directCameraTime = 4;
        StartCoroutine(mainCamera.CameraZoomDirectCo(cameraStartZoom, cameraGoalZoom, directCameraTime, true));
    }

    /// <summary>
    /// Boss direction for episode 1: loads and starts the boss through the rule, then shows the
    /// boss dialogue 4 s later. After 2 s more it starts the camera's game animation with
    /// directCameraTime at 4.
    /// </summary>
    private IEnumerator DirectEpisode1Boss()
    {
        LFCameraFollow2D mainCamera = Camera.main.GetComponent<LFCameraFollow2D>();
        if (mainCamera != null)
        {
            mainCamera.StoryDirectAnimation(null);
        }

        itemList.SetActive(false);

        LFStoryRule storyRule = LFGameManager.Instance.Rule as LFStoryRule;

        yield return StartCoroutine(storyRule.Episode1BossLoadCo());
        startdim.Init();
        startdim.StartDim(LFGameStartDim.DimType.BossStartDim);
        LFSoundManager.Instance.Play(SoundName.Episode2Intro);
        yield return StartCoroutine(storyRule.Episode1BossStartCo());

        yield return new WaitForSeconds(4f);

        startdim.StartDim(LFGameStartDim.DimType.BossCountDim);
        dialoguePanel.ShowStoryModeDialogue( storyRule.episodeData.episode_code, storyRule.curChapterData.chapter_code, "boss");
        yield return new WaitForSeconds(2f);

        directCameraTime = 4;
        if (mainCamera != null)
        {
            mainCamera.StartGameAnimation(null, true, false);
        }
    }

    /// <summary>
    /// Plays the victory or fail dialogue and the ending sound, then waits a fixed 3 s without
    /// waiting for the dialogue to finish; completion is only tracked on a win.
    /// </summary>
    public IEnumerator DirectEpisode1End(LFGameRule.RESULT result)
    {
        if (result == LFGameRule.RESULT.WIN)
        {
            LFGameManager.Instance.SendFunnel("Early_19_1-2Story_Complete");
        }
        startdim.Init();
        startdim.StartDim(LFGameStartDim.DimType.DialogueShow);
        LFStoryRule storyRule = LFGameManager.Instance.Rule as LFStoryRule;
        string dialogPoint = (result == LFGameRule.RESULT.WIN) ? "victory" : "fail";
        dialoguePanel.ShowStoryModeDialogue( storyRule.episodeData.episode_code, storyRule.curChapterData.chapter_code, dialogPoint);
        LFSoundManager.Instance.Play(SoundName.Episode1End);
        yield return new WaitForSeconds(3f);
    }

    /// <summary>
    /// Episode 2 intro: same video handling as episode 1, then the boss-start dim and the rule's
    /// direction. The "open" dialogue gets at least 3 s, and the coroutine waits until it is
    /// closed. It ends by starting the camera animation and showing the boss UI.
    /// </summary>
    private IEnumerator DirectEpisode2Start()
    {
        LFGameManager.Instance.SendFunnel("Early_20_1-3Story_Start");

        LFStoryRule storyRule = LFGameManager.Instance.Rule as LFStoryRule;

        if (storyRule.curChapterData.bgm_sound.Length > 1)
        {
            LFBGM.Play(storyRule.curChapterData.bgm_sound, true, true);
        }

        // video play
        videoPlayer.clip = LFGameManager.Resource.LoadVideo("ep2");
        videoPlayer.SetTargetAudioSource((ushort)0, videoPlayer.gameObject.GetComponent<AudioSource>());

        videoTexture.gameObject.SetActive(false);
        videoPlayer.gameObject.SetActive(true);
        yield return new WaitUntil(() =>
        {
            bool wait = true;
            return videoPlayer.isPlaying || (videoSkip == wait);
        });
        yield return null;
        videoTexture.gameObject.SetActive(true);

        while (videoPlayer.isPlaying && videoSkip == false)
        {
            yield return null;
        }

        videoPlayer.gameObject.SetActive(false);

        LFCameraFollow2D mainCamera = Camera.main.GetComponent<LFCameraFollow2D>();
        if (mainCamera != null)
        {
            mainCamera.StoryDirectAnimation(null);
        }

        startdim.Init();
        startdim.StartDim(LFGameStartDim.DimType.BossStartDim);
        LFSoundManager.Instance.Play(SoundName.Episode2Intro);

        startMapNameObj.SetActive(true);
        string modeName = "Story Mode";
        string mapName = storyRule.episodeData.episode_name;
        startMapNameObj.GetComponent<LFGameStartPanel>().SetModeMapName(modeName, mapName);

        LFChargeControlPanel chargeControlPanel = inputControlPanel as LFChargeControlPanel;
        chargeControlPanel.BlockInput(true);

        yield return new WaitForSeconds(2);
        yield return StartCoroutine(storyRule.DirectEpisode2());

        yield return new WaitForSeconds(1f);

        startdim.StartDim(LFGameStartDim.DimType.BossCountDim);
        dialoguePanel.ShowStoryModeDialogue( storyRule.episodeData.episode_code, storyRule.curChapterData.chapter_code, "open");

        yield return new WaitForSeconds(3f);

        while (dialoguePanel.startDialogueDirect)
        {
            yield return null;
        }

        directCameraTime = 4;
        if (mainCamera != null)
        {
            mainCamera.StartGameAnimation(null, true, false);
        }
        bossUIObject.SetActive(true);
    }

    /// <summary>
    /// Same ending pattern as episode 1 with episode 2's sound and tracking event.
    /// </summary>
    public IEnumerator DirectEpisode2End(LFGameRule.RESULT result)
    {
        if (result == LFGameRule.RESULT.WIN)
        {
            LFGameManager.Instance.SendFunnel("Early_21_1-3Story_Complete");
        }
        startdim.Init();
        startdim.StartDim(LFGameStartDim.DimType.DialogueShow);
        string dialogPoint = (result == LFGameRule.RESULT.WIN) ? "victory" : "fail";
        LFStoryRule storyRule = LFGameManager.Instance.Rule as LFStoryRule;
        dialoguePanel.ShowStoryModeDialogue( storyRule.episodeData.episode_code, storyRule.curChapterData.chapter_code, dialogPoint);
        LFSoundManager.Instance.Play(SoundName.Episode2End);
        yield return new WaitForSeconds(3f);
    }

    /// <summary>
    /// Intro for the gstar episode: plays video "ep0", sets the camera instantly to zoom size-1 at
    /// (-6, distance, 1.5), and walks the local and AI players 3 units along x. After the "open"
    /// dialogue and 0.5 s it starts the 4-second zoom that EndDirect waits for.
    /// </summary>
    public IEnumerator DirectEpisodeGStarStart()
    {
        LFGameManager.Instance.SendFunnel("Early_16_1-1Story_Start");

        LFStoryRule storyRule = LFGameManager.Instance.Rule as LFStoryRule;

        if (storyRule.curChapterData.bgm_sound.Length > 1)
        {
            LFBGM.Play(storyRule.curChapterData.bgm_sound, true, true);
        }

        // video play
        videoPlayer.clip = LFGameManager.Resource.LoadVideo( "ep0" );

        videoTexture.gameObject.SetActive(false);
        videoPlayer.gameObject.SetActive(true);
        yield return new WaitUntil(() =>
        {
            bool wait = true;
            return videoPlayer.isPlaying || (videoSkip == wait);
        });
        yield return null;
        videoTexture.gameObject.SetActive(true);
        
        while (videoPlayer.isPlaying && !videoSkip)
        {
            yield return null;
        }

        videoPlayer.gameObject.SetActive(false);

        startdim.Init();
        startdim.StartDim(LFGameStartDim.DimType.BossStartDim);
        LFSoundManager.Instance.Play(SoundName.Episode0Intro);

        LFCameraFollow2D mainCamera = Camera.main.GetComponent<LFCameraFollow2D>();
        float cameraStartZoom = LFGameManager.Instance.CameraSize - 1;
        float cameraGoalZoom = LFGameManager.Instance.CameraSize;
        StartCoroutine(mainCamera.CameraZoomDirectCo(cameraStartZoom, cameraStartZoom, 0f, false));
        Vector3 cameraStartPos = new Vector3(-6f, LFSYSTEMCONST.mainCameraDistance, 1.5f);
        StartCoroutine(mainCamera.CameraMoveDirectCo(cameraStartPos, cameraStartPos, 0f, false));

        startMapNameObj.SetActive(true);
        string modeName = "Story Mode";
        string mapName = storyRule.episodeData.episode_name;
        startMapNameObj.GetComponent<LFGameStartPanel>().SetModeMapName(modeName, mapName);

        LFChargeControlPanel chargeControlPanel = inputControlPanel as LFChargeControlPanel;
        chargeControlPanel.BlockInput(true);

        Dictionary<int, LFStoryPlayerData>.Enumerator playerEnum;
        Dictionary<int, LFStoryPlayerData> playerDic = storyRule.GetPlayingPlayers();
        playerEnum = playerDic.GetEnumerator();
        LFPlayer player = LFGameManager.Instance.ActorManager.GetMyPlayer();
        while (player == null)
        {
            yield return null;
            player = LFGameManager.Instance.ActorManager.GetMyPlayer();
        }

        // Same wait as in DirectEpisode1Start: up to about 2 s for three players before going on
        // with fewer.
        float checkPlayerTime = 0;
        while (playerDic.Count < 3)
        {
            yield return null;
            checkPlayerTime += Time.smoothDeltaTime;
            if (checkPlayerTime > 2)
            {
                break;
            }
            playerDic = storyRule.GetPlayingPlayers();
        }
        yield return null;

        Vector3 deltaPos = new Vector3(3, 0, 0);
        Vector3 forceGoalPos = player.transform.position;
        player.Controller.ForceMove(forceGoalPos + deltaPos, true);
        playerEnum = playerDic.GetEnumerator();
        for (int i = 0; i < playerDic.Count; ++i)
        {
            playerEnum.MoveNext();
            LFPlayer playerTalk = playerEnum.Current.Value.player;
            if (!playerTalk.isAI)
            {
                continue;
            }
            forceGoalPos = playerTalk.transform.position;
            playerTalk.Controller.ForceMove(forceGoalPos + deltaPos, true);
        }

        yield return new WaitForSeconds(1);
        float timeCheck = 0;
        while (player.navMeshAgent.remainingDistance > 0.1f)
        {
            timeCheck += Time.smoothDeltaTime;
            if (timeCheck > 2)
            {
                break;
            }
            yield return null;
        }

        player.Controller.StopForceMove();
        playerEnum = playerDic.GetEnumerator();
        for (int i = 0; i < playerDic.Count; ++i)
        {
            playerEnum.MoveNext();
            LFPlayer playerTalk = playerEnum.Current.Value.player;
            if (!playerTalk.isAI)
            {
                continue;
            }
            playerTalk.Controller.StopForceMove();
        }

        yield return new WaitForSeconds(1f);

        startdim.StartDim(LFGameStartDim.DimType.DialogueShow);
        dialoguePanel.ShowStoryModeDialogue( storyRule.episodeData.episode_code, storyRule.curChapterData.chapter_code, "open");

        while (dialoguePanel.startDialogueDirect)
        {
            yield return null;
        }

        yield return new WaitForSeconds(0.5f);
        directCameraTime = 4;
        StartCoroutine(mainCamera.CameraZoomDirectCo(cameraStartZoom, cameraGoalZoom, directCameraTime, true));
    }

    /// <summary>
    /// Gstar ending: blocks input and spawns an effect at (10, 0, 1.5), which is stored on the
    /// rule. The camera pans there over 2 s. The local player walks to 2 units short of it on its
    /// spawn z, waits up to 4 s to arrive, then turns to face it before the victory dialogue.
    /// </summary>
    public IEnumerator DirectEpisodeGStarEnd()
    {
        LFGameManager.Instance.SendFunnel("Early_17_1-1Story_Complete");
        LFChargeControlPanel chargeControlPanel = inputControlPanel as LFChargeControlPanel;
        chargeControlPanel.BlockInput(true);

        LFStoryRule storyRule = LFGameManager.Instance.Rule as LFStoryRule;

        Vector3 targetPos = new Vector3(10, 0, 1.5f);

        storyRule.directEffect = LFGameManager.EffectPrefabs.CreateCommonEffect("Characters/COMMON/eft_ingame_item_vaccine", targetPos, new Vector3() );

        LFCameraFollow2D mainCamera = Camera.main.GetComponent<LFCameraFollow2D>();

        if (mainCamera != null)
        {
            mainCamera.StartCoroutine(mainCamera.CameraMoveDirectCo(mainCamera.transform.position, targetPos, 2f, false));
        }

        LFPlayer player = LFGameManager.Instance.ActorManager.GetMyPlayer();
        while (player == null)
        {
            yield return null;
            player = LFGameManager.Instance.ActorManager.GetMyPlayer();
        }

        player.ClearState();
        yield return new WaitForSeconds(2);
        LFMapTrigger spawn = LFGameManager.Instance.curMap.GetPlayerSpawn(player.SlotIndex);
        player.Controller.ForceMove(new Vector3(targetPos.x - 2, 0, spawn.transform.position.z), true);
        yield return new WaitForSeconds(1);
        float timeCheck = 0;
        while (player.navMeshAgent.remainingDistance > 0.1f)
        {
            timeCheck += Time.smoothDeltaTime;
            if (timeCheck > 4)
            {
                break;
            }
            yield return null;
        }

        player.Controller.StopForceMove();

        Vector3 dir = targetPos - player.transform.position;
        dir.y = 0;
        dir.Normalize();
        // Facing uses only the x/z part of the direction, with y zeroed above, so height
        // differences do not tilt the angle.
        float angle = Util.Vector2ToDegree(new Vector2(dir.x, dir.z));
        StartCoroutine(player.SetRotationCo(angle, 0.15f));
        yield return new WaitForSeconds(1);

        startdim.Init();
        startdim.StartDim(LFGameStartDim.DimType.DialogueShow);
        dialoguePanel.ShowStoryModeDialogue( storyRule.episodeData.episode_code, storyRule.curChapterData.chapter_code, "victory");
        while (dialoguePanel.startDialogueDirect)
        {
            yield return null;
        }

        // Online only the master client sends trigger event 1 for the chapter, so the room sends
        // it once; offline the rule ends the chapter directly.
        if (PhotonNetwork.inRoom)
        {
            if (PhotonNetwork.isMasterClient)
            {
                Singleton<LFNetworkManager>.Instance.SendTriggerEvent(1, storyRule.curChapterData.chapter_code, 0, string.Empty, string.Empty);
            }
        }
        else
        {
            storyRule.ChapterEnd();
        }
    }
}
