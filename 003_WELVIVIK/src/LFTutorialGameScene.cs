/*
 * Runs the combat tutorial as a chain of coroutines. Each step dims the screen, plays a story
 * dialogue, shows a guide panel and waits for it to finish. GameReadyGoCo runs the opening and
 * hands off to GameStart. NextTutorial loads the next chapter scene and then runs
 * TutorialChapterStartCo, and TutorialEndCo plays the closing dialogue and loads the main UI
 * scene. The coroutines share the guideWriteEffect flag: they set it when a guide appears and spin
 * until OnWriteEffectEnd clears it. The input panel is blocked and unblocked around these steps.
 * Update keeps an on-screen arrow pointing from the player toward the rule's goal position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LFTutorialGameScene : LFGameScene
{

    public GameObject notifyMessage;
    public UILabel notifyMessageLabel;
    public GameObject guideMove;
    public GameObject guideAttack;
    public GameObject guideCharge;
    public GameObject guideActiveSkill;
    public UILabel guideMoveLabel;
    public UILabel guideAttackLabel;
    public UILabel guideChargeLabel;
    public UILabel guideActiveSkillLabel;
    public GameObject goalIndicator;
    public GameObject goalIndicatorRot;

    private LFPlayer player;
    /// <summary>
    /// Coroutines poll this each frame; if OnWriteEffectEnd is never called after a guide is shown,
    /// the waiting coroutine never continues.
    /// </summary>
    private bool guideWriteEffect;
    private string dialogEpisodeName = "tutorial_combat";

    protected override void Awake()
    {
        base.Awake();

        LFBGM.Stop();
        guideMove.SetActive(false);
        guideAttack.SetActive(false);
        guideCharge.SetActive(false);
        guideActiveSkill.SetActive(false);
    }

    public override void GameReadyGo()
    {
        StartCoroutine(GameReadyGoCo());
    }

    /// <summary>
    /// Input stays blocked during the 3-second intro and the opening dialogue, and is unblocked
    /// only once the move guide and move control are shown.
    /// </summary>
    private IEnumerator GameReadyGoCo()
    {
        startdim.Init();
        startdim.StartDim(LFGameStartDim.DimType.StartDim);

        LFBGM.Play("RM_Tutorial");

        LFCameraFollow2D mainCamera = Camera.main.GetComponent<LFCameraFollow2D>();

        if (mainCamera != null)
        {
            mainCamera.StartGameAnimation();
        }

        string modeName = "Tutorial Mode";
        string mapName = "Battle Tutorial";

        startMapNameObj.GetComponent<LFGameStartPanel>().SetModeMapName(modeName, mapName);

        LFChargeControlPanel chargeControlPanel = inputControlPanel as LFChargeControlPanel;
        chargeControlPanel.BlockInput(true);

        yield return new WaitForSeconds(3f);

        startdim.StartDim(LFGameStartDim.DimType.BossCountDim);
        dialoguePanel.ShowStoryModeDialogue(this.dialogEpisodeName, "tutorial_combat_chap1", "open");

        // Waits frame by frame until the dialogue panel reports that its scene has finished.
        while (dialoguePanel.startDialogueDirect)
        {
            yield return null;
        }

        startdim.EndDim();
        guideMove.SetActive(true);
        guideWriteEffect = true;
        input.moveController.SetActive(true);
        chargeControlPanel.BlockInput(false);

        while (guideWriteEffect)
        {
            yield return null;
        }

        yield return new WaitForSeconds(0.5f);
        guideMove.SetActive(false);

        // The game proper starts only after the move guide has finished and been hidden.
        LFGameManager.Instance.GameStart();
    }

    public override void GameStart()
    {
        base.GameStart();

        ShowNotifyMessage(LFMasterData.GetString("tutorial_combat_common_noti_getrunpotion"), LFColorDefine.YELLOW);
    }

    protected override void Update()
    {
        base.Update();

        if (player == null)
        {
            player = LFGameManager.Instance.ActorManager.GetMyPlayer();
        }

        if (player != null)
        {
            Vector3 indicatorPos = this.CalculateFlagPosToScreenPos(LFGameManager.Instance.Rule.GoalPos, player.transform.position);
            this.SetFlagPosIndicator(indicatorPos);
        }
    }

    public void ShowNotifyMessage(string message, Color color, bool autoHide = true)
    {
        notifyMessage.SetActive(true);
        notifyMessageLabel.text = message;
        notifyMessageLabel.color = color;

        // Cancels any pending hide so a timer from an earlier message cannot hide this one early.
        if (IsInvoking("HideNotifyMessage"))
        {
            CancelInvoke("HideNotifyMessage");
        }

        // With autoHide false, the message stays until HideNotifyMessage is called.
        if (autoHide)
        {
            Invoke("HideNotifyMessage", 3f);
        }
    }

    public void HideNotifyMessage()
    {
        notifyMessage.SetActive(false);
    }

    public void TutorialEnd()
    {
        StartCoroutine(TutorialEndCo());
    }

    private IEnumerator TutorialEndCo()
    {
        startdim.Init();
        startdim.StartDim(LFGameStartDim.DimType.BossCountDim);

        var tutorialRule = LFGameManager.Instance.Rule as LFTutorialRule;

        // The dialogue chapter key appends the chapter enum's integer value; a chapter whose value
        // is 2 gives "tutorial_combat_chap2".
        dialoguePanel.ShowStoryModeDialogue(this.dialogEpisodeName, "tutorial_combat_chap" + ((int)tutorialRule.tutorialChapter).ToString(), "end");

        if (player != null)
        {
            player.Controller.StopForceMove();
        }

        while (dialoguePanel.startDialogueDirect)
        {
            yield return null;
        }

        LFGameManager.Instance.LoadingManager.LoadMainUIScene();
    }

    public void TutorialComplete()
    {
        this.ShowNotifyMessage(LFMasterData.GetString("tutorial_combat_common_noti_movetogoal"), LFColorDefine.YELLOW);
        LFChargeControlPanel chargeControlPanel = inputControlPanel as LFChargeControlPanel;
        chargeControlPanel.BlockInput(false);
    }

    public void TutorialChapterStart()
    {
        StartCoroutine(TutorialChapterStartCo());
    }

    private IEnumerator TutorialChapterStartCo()
    {
        var tutorialRule = LFGameManager.Instance.Rule as LFTutorialRule;

        tutorialRule.TutorialChapterReady();

        if (tutorialRule.tutorialChapter == LFTutorialRule.eTutorialChapter.SKILL)
        {
            startdim.EndDim();

            // Sends the player to x = 0 and z = 0 while keeping its current y.
            Vector3 forceGoalPos = new Vector3(0f, player.transform.position.y, 0f);
            player.Controller.ForceMove(forceGoalPos);

            // Skill 설명 메인 닉스 움직이고 시작하게 일단 늦춤.
            yield return new WaitForSeconds(1f);

            float timeCheck = 0f;

            // Waits until the agent is within 0.1 of its destination, but gives up after about 2
            // seconds of accumulated smoothed frame time.
            while (player.navMeshAgent.remainingDistance > 0.1f)
            {
                timeCheck += Time.smoothDeltaTime;

                if (timeCheck > 2f)
                {
                    break;
                }

                yield return null;
            }

            player.Controller.StopForceMove();
        }

        startdim.Init();
        startdim.StartDim(LFGameStartDim.DimType.BossCountDim);

        dialoguePanel.ShowStoryModeDialogue(this.dialogEpisodeName, "tutorial_combat_chap" + ((int)tutorialRule.tutorialChapter).ToString(), "open");

        while (dialoguePanel.startDialogueDirect)
        {
            yield return null;
        }

        startdim.EndDim();

        // Each chapter turns on its own guide panel and the control it teaches, and sets
        // guideWriteEffect so the loop below waits for that guide.
        switch (tutorialRule.tutorialChapter)
        {
            case LFTutorialRule.eTutorialChapter.ATTACK:
                guideAttack.SetActive(true);
                input.attackController.SetActive(true);
                guideWriteEffect = true;
                break;
            case LFTutorialRule.eTutorialChapter.CHARGE:
                guideCharge.SetActive(true);
                input.attackController.SetActive(true);
                guideWriteEffect = true;
                break;
            case LFTutorialRule.eTutorialChapter.SKILL:
                guideActiveSkill.SetActive(true);
                input.skillBtn.SetActive(true);
                guideWriteEffect = true;
                break;
        }

        while (guideWriteEffect)
        {
            yield return null;
        }

        yield return new WaitForSeconds(0.5f);
        guideMove.SetActive(false);
        guideAttack.SetActive(false);
        guideCharge.SetActive(false);
        guideActiveSkill.SetActive(false);

        switch (tutorialRule.tutorialChapter)
        {
            case LFTutorialRule.eTutorialChapter.ATTACK:
            case LFTutorialRule.eTutorialChapter.CHARGE:
            case LFTutorialRule.eTutorialChapter.SKILL:
                ShowNotifyMessage(LFMasterData.GetString("tutorial_combat_common_noti_killenemy"), LFColorDefine.YELLOW);
                break;
        }
        
        // In the skill chapter the input panel stays blocked here; TutorialComplete is what
        // unblocks it.
        if (tutorialRule.tutorialChapter != LFTutorialRule.eTutorialChapter.SKILL)
        {
            LFChargeControlPanel chargeControlPanel = inputControlPanel as LFChargeControlPanel;
            chargeControlPanel.BlockInput(false);
        }

        tutorialRule.TutorialChapterStart();
    }

    public void NextTutorial(string curSceneName, string nextSceneName)
    {
        this.HideNotifyMessage();
        LFChargeControlPanel chargeControlPanel = inputControlPanel as LFChargeControlPanel;
        chargeControlPanel.BlockInput(true);
        StartCoroutine(NextTutorialCo(curSceneName, nextSceneName));
    }

    private IEnumerator NextTutorialCo(string curSceneName, string nextSceneName)
    {
        startdim.Init();
        startdim.StartDim(LFGameStartDim.DimType.StoryModeChapter);

        yield return new WaitForSeconds(0.5f);

        // Yielding on the loading coroutine makes the next chapter start only after the scene load
        // has finished.
        yield return LFGameManager.Instance.LoadingManager.LoadTutorialNextSceneCo(curSceneName, nextSceneName);

        this.TutorialChapterStart();
    }

    private void SetFlagPosIndicator(Vector3 pos)
    {
        // A zero position from CalculateFlagPosToScreenPos hides the arrow instead of placing it.
        if (pos == Vector3.zero)
        {
            goalIndicator.SetActive(false);
            return;
        }

        var tutorialRule = LFGameManager.Instance.Rule as LFTutorialRule;
        Vector3 playerToGoalDir = (tutorialRule.GoalPos - player.transform.position).normalized;
        float dir = Util.Vector3ToDegree(playerToGoalDir);

        goalIndicator.SetActive(true);
        goalIndicator.transform.position = pos;
        // Negates the direction angle about the z axis, so the arrow sprite turns toward the goal.
        goalIndicatorRot.transform.eulerAngles = Vector3.forward * (-dir);
    }

    public void OnWriteEffectEnd()
    {
        this.guideWriteEffect = false;
    }
}
