/*
 * Tracks tutorial progress as a bit mask of completed steps and shows the UI for each step: script
 * panels, guide markers and present popups. Each entry method checks its step's bit and creates UI
 * only if the bit is not set. LFTutorialScriptPanel calls DoneStep when it closes, which sets the
 * bit, saves the whole mask through LFUserData and may start the next step, so steps chain through
 * this class. LoadTutorialStep replaces the mask from a server response.
 */
using UnityEngine;
using IO.Swagger.Client;
using IO.Swagger.V2.Models;

public class LFTutorialManager : MonoBehaviour {
	/// <summary>
	/// Each step is a single bit so many fit in one int; for example TutoIntro plus Present_Costume
	/// is 1 | 262144 = 262145.
	/// </summary>
	public enum TutorialStep {
		None					= (0 << 0),
		TutoIntro				= (1 << 0),		// Tuto 도입 
		TutoIntroend			= (1 << 1),		// 아이들 시작

		Tutosoultree			= (1 << 2),
		TutosoultreeGuide		= (1 << 3),
		BuildingLevelUp1		= (1 << 4),
		TutoMiyoBuildAlert		= (1 << 5),
		MiyoInvite				= (1 << 6),
		MiyoBuildComplete		= (1 << 7),

		my_itemguide			= (1 << 8),

		ReceiveItem				= (1 << 9),		// 수령

		BuildingDone			= (1 << 10),
		CharacterMeun			= (1 << 11),	// 캐릭메뉴얼보기

		TutoBattleDone			= (1 << 12),	// 인게임튜토완료
		BattleLevel				= (1 << 13),	// 전투레벨

		Tutoshop				= (1 << 14),	// 소환진 도입 
		IntroFreeGacha			= (1 << 15),
		BuildingLevelUp2		= (1 << 16),

		Present_Costume			= (1 << 18),
		Present_GatchaKey		= (1 << 19),
		TutoshopDone			= (1 << 20),	// 튜토 소환
		IntroFreeGacha2			= (1 << 21),
		TutoMiyoBuildAlert2		= (1 << 22),
		TutoGachaPlayDone		= (1 << 23),

		TutoBattle				= (1 << 24),
		TutoBattleCombt			= (1 << 25),

		TutogotoBattle			= (1 << 26),

		TutosoultreeLevelUpend	= (1 << 27),
		soultree_TutosoultreeLevelUpendpn = (1 << 28),	// 수호수 메뉴버튼 가이드
	}

	/// <summary>
	/// Bit mask of finished steps; 0 means none are done.
	/// </summary>
	public TutorialStep tutorialStep = 0;
	
	/// <summary>
	/// Set in Awake to the latest instance; other classes reach the manager through it.
	/// </summary>
	public static LFTutorialManager Instance;

	// 가이드 오브젝트
	private GameObject guideObj;
	private GameObject presentPopup;

	void Awake()
	{
		Instance = this;
	}

	#region tutorialMethods
	public void LoadTutorialStep(ResTutorialV3 res) {
		// The server value replaces the whole mask rather than merging with local bits.
		tutorialStep = (TutorialStep)res.Data.Value;
	}
	
	void RecvSaveTutorial(ResTutorialV3 res) {
    }

	public bool CheckStep(TutorialStep step) {
		// True only when every bit of step is set; with tutorialStep = 262145,
		// CheckStep(TutoIntroend = 2) gives 262145 & 2 = 0, so false. None always passes.
		if ( (tutorialStep & step) == step ) {
			return true;
		}
		return false;
	}
    
	public TutorialStep DoneStep(TutorialStep step) {
		// The mask is saved with this bit before chaining, so the saved value already includes the
		// finished step.
		tutorialStep |= step;
        Singleton<LFUserData>.Instance.SaveTutorial((int)tutorialStep, RecvSaveTutorial);

		switch (step)
		{
            // 시작
			case TutorialStep.TutoIntro:
				// Intro chain: TutoIntro shows the costume present, finishing that shows the
				// TutoIntroend panel, and finishing that puts a guide on the main menu's battle
				// button.
				PresentCostume(null);
				break;

			case TutorialStep.Present_Costume:
				TutoIntroend(null);
                LFGameManager.Instance.SendFunnel("Early_11_GetRecruitPackage");
                break;

			case TutorialStep.TutoIntroend:
				TutogotoBattle(LFMainUIScene.instance.mainMenu.btnBattle.gameObject);
				break;

			case TutorialStep.TutogotoBattle:
				LFGameManager.Instance.SendFunnel("Combat_1_BattleMenuClick");
				break;

            // 소환으로
            case TutorialStep.Tutoshop:
                // Shop chain: Tutoshop, then the gacha key present, then TutoshopDone, then the
                // two free gacha guides in order.
                PresentGatchaKey();
                break;
			case TutorialStep.Present_GatchaKey:
				TutoshopDone();
				break;
			case TutorialStep.TutoshopDone:
				IntroFreeGacha();
				break;
			case TutorialStep.IntroFreeGacha:
				IntroFreeGacha2();
				break;

            // 건설로
            case TutorialStep.Tutosoultree:
                BuildingLevelUp(null);
                break;

			case TutorialStep.TutoMiyoBuildAlert:
				TutoMiyoBuildAlert2(null);
				break;

            // Finishing TutoBattle loads the tutorial scene and sends a tracking event when the
            // ads instance exists.
            case TutorialStep.TutoBattle:
                LFGameManager.Instance.LoadingManager.LoadTutorialScene();
				if (com.cyletix.mpub.NXAds.instance != null) {
					com.cyletix.mpub.NXAds.instance.trackingEvent("05_Tutorial_Complete");
				}
                break;
		}
		return tutorialStep;
	}
	#endregion

	#region tutorialStep method

	public void IntroStart(GameObject panel)
	{
		// If the intro is already done, resume at the costume present, which itself returns if
		// that step is done too.
		if(CheckStep(TutorialStep.TutoIntro))
		{
			PresentCostume(null);
			return;
		}
		MakeTutorialPanel(TutorialStep.TutoIntro);
	}

	public void TutoIntroend(GameObject panel)
	{
		if (CheckStep(TutorialStep.TutoIntroend))
		{
			return;
		}
        MakeTutorialPanel(TutorialStep.TutoIntroend);
	}


    //전송창
	public void PresentCostume(GameObject panel)
	{
        if (CheckStep(TutorialStep.Present_Costume))
		{
			return;
		}
		MakeTutorialPresent(TutorialStep.Present_Costume);
	}

	public void Tutosoultree(GameObject panel) {
		if (CheckStep(TutorialStep.Tutosoultree))
		{
			return;
		}
        MakeTutorialPanel(TutorialStep.Tutosoultree);
	}

	public void BuildingLevelUp(GameObject panel) {
		if (CheckStep(TutorialStep.BuildingLevelUp1)){
			return;
		}
		// Guide positions go to LFTutorialGuide.Init; x = 700 is past its 680 limit, so the text
		// box is shifted left by min(180, 20) = 20.
		MakeTutorialGuide(TutorialStep.BuildingLevelUp1, new Vector3(700,-400));
	}

	public void BuildingLevelUp2(GameObject panel) {
		if (CheckStep(TutorialStep.BuildingLevelUp2)){
			return;
		}
		MakeTutorialGuide(TutorialStep.BuildingLevelUp2, new Vector3(475,-300));
	}



	public void TutoMiyoBuildAlert(GameObject panel)
	{
		if (CheckStep(TutorialStep.TutoMiyoBuildAlert)){
			return;
		}
        MakeTutorialGuide(TutorialStep.TutoMiyoBuildAlert, new Vector3(300,-92));
	}

	public void TutoMiyoBuildAlert2(GameObject panel)
	{
		if (CheckStep(TutorialStep.TutoMiyoBuildAlert2)){
			return;
		}
		MakeTutorialGuide(TutorialStep.TutoMiyoBuildAlert2, new Vector3(180,-136));
	}

    

	public void TutosoultreeLevelUpend()
	{
		if (CheckStep(TutorialStep.TutosoultreeLevelUpend))
		{
			return;
		}
		MakeTutorialPanel(TutorialStep.TutosoultreeLevelUpend);
	}

	// 수호수 버튼 메뉴 누르는 거
	public void soultree_TutosoultreeLevelUpendpn() {
		if (CheckStep(TutorialStep.soultree_TutosoultreeLevelUpendpn))
		{
			return;
		}
		// x = 858 exceeds 680 by 178, under the 180 cap, so the text box moves 178 to the left.
		MakeTutorialGuide(TutorialStep.soultree_TutosoultreeLevelUpendpn, new Vector3(858,-270));
	}

    
	public void MiyoInvite(GameObject panel)
	{
        if (CheckStep(TutorialStep.MiyoInvite))
		{
			return;
		}
		MakeTutorialGuide(TutorialStep.MiyoInvite, new Vector3(258, -92));
	}

	public void my_itemguide()
	{
		if (CheckStep(TutorialStep.my_itemguide))
		{
			return;
		}
		MakeTutorialGuide(TutorialStep.my_itemguide, new Vector3(-464, -404));
	}

	public void BattleMode()
	{
		if (CheckStep(TutorialStep.TutoBattleDone))
		{
			return;
		}

		MakeTutorialPanel(TutorialStep.TutoBattleDone);
        LFGameManager.Instance.tutorialCombatEnd = false;
	}

	//상점테스트
	public void Tutoshop()
	{
		if (CheckStep(TutorialStep.Tutoshop))
		{
			PresentGatchaKey();
			return;
		}
		MakeTutorialPanel(TutorialStep.Tutoshop);
	}

	public void PresentGatchaKey()
	{
		if (CheckStep(TutorialStep.Present_GatchaKey))
		{
			return;
		}
		MakeTutorialPresent(TutorialStep.Present_GatchaKey);
	}

	public void TutoshopDone()
	{
		if (CheckStep(TutorialStep.TutoshopDone))
		{
			IntroFreeGacha();
			return;
		}
		MakeTutorialPanel(TutorialStep.TutoshopDone);
	}

	public void IntroFreeGacha()
	{
		if (CheckStep(TutorialStep.IntroFreeGacha))
		{
			return;
		}
		MakeTutorialGuide(TutorialStep.IntroFreeGacha, new Vector3(440,-337));
	}

	public void IntroFreeGacha2()
	{
		if (CheckStep(TutorialStep.IntroFreeGacha2))
		{
			return;
		}
		MakeTutorialGuide(TutorialStep.IntroFreeGacha2, new Vector3(165,-213));
	}

	public void TutoGachaPlayDone()
	{
		if (CheckStep(TutorialStep.TutoGachaPlayDone))
		{
			return;
		}
		MakeTutorialPanel(TutorialStep.TutoGachaPlayDone);
	}

	public void BattleTutorial()
	{
		// With TutoBattle already done, this goes on to the TutoBattleDone panel instead.
		if (CheckStep(TutorialStep.TutoBattle))
		{
			BattleMode();
            return;
		}

		MakeTutorialPanel(TutorialStep.TutoBattle);
	}

	public void TutogotoBattle(GameObject parent)
	{
		if (CheckStep(TutorialStep.TutogotoBattle))
		{
			return;
		}

		// With a parent, the guide is attached to it and LFTutorialGuide.Init takes the parent's
		// world x, so the zero position has no effect.
		MakeTutorialGuide(TutorialStep.TutogotoBattle, Vector3.zero, parent);
	}

	#endregion

	#region make tutorial window/panel
	private void MakeTutorialPanel(TutorialStep step)
	{
		// The panel goes under the first NGUI root; SetParent with false keeps the prefab's local
		// position, rotation and scale.
		var obj = Instantiate(Resources.Load("Prefabs/UI/Tutorial/TutoriaScriptlPanel")) as GameObject;
		obj.transform.SetParent(UIRoot.list[0].transform, false);

		var script = obj.GetComponent<LFTutorialScriptPanel>();
		script.Init(step);
	}

    private void MakeTutorialGuide(TutorialStep step, Vector3 pos, GameObject parent = null)
    {
		// Only one guide is kept: the previous one is destroyed first.
		DestoryGuideObj();

		guideObj = Instantiate(Resources.Load("Prefabs/UI/Tutorial/TutorialGuide")) as GameObject;
		var script = guideObj.GetComponent<LFTutorialGuide>();

		if (parent != null)
		{
			// Under a parent, the guide is reset to the parent's origin with unit scale and no
			// rotation.
			guideObj.transform.parent = parent.transform;
			guideObj.transform.localPosition = Vector3.zero;
			guideObj.transform.localRotation = Quaternion.identity;
			guideObj.transform.localScale = Vector3.one;
		}
		else
		{
			guideObj.transform.SetParent(UIRoot.list[0].transform, false);
		}

		script.Init(step, pos, parent);
	}

	
	private void MakeTutorialPresent(TutorialStep step)
	{
		// Only these two steps choose a prefab; the popup is set up for the step before it is
		// parented to the UI root.
		if (step == TutorialStep.Present_Costume) {
			presentPopup = Instantiate(Resources.Load("Prefabs/UI/Popup/popup_present_tutorial")) as GameObject;
		} else if (step == TutorialStep.Present_GatchaKey) {
			presentPopup = Instantiate(Resources.Load("Prefabs/UI/Popup/popup_present_item")) as GameObject;
		}

		var script = presentPopup.GetComponent<LFPresentPopup>();
		script.Set(step, null, null);
		presentPopup.transform.SetParent(UIRoot.list[0].transform, false);
		
	}

	public void DestoryGuideObj()
	{
		// Does nothing when no guide has been made.
		if (guideObj == null)
			return;

		Destroy(guideObj);
	}
	#endregion
}
