/*
 * Drives a building-upgrade popup. It shows the current and next level, a countdown while the
 * upgrade runs, and a completed state once it ends. setupBuidingUpgrading stores the building
 * type, and refresh loads the user's building record and its master data before refreshUI picks
 * the upgrading or complete view. The countdown runs as a coroutine held in remainTimeCoroutine,
 * which is always stopped before a new one starts. Finishing with materion or collecting a
 * completed upgrade calls the server, reloads the building list and ends in onRefreshComplete.
 * That method plays the level-up animation and, three seconds later, reveals the complete button
 * that closes the popup.
 */
using UnityEngine;
using G;
using IO.Swagger.Client;
using IO.Swagger.V2.APIs;
using IO.Swagger.V2.Models;
using System;
using Coroutines;

public class LFPopupBuildUpgrading : LFPanelBase
{
	// ========================= member variables ========================= //
	public UILabel currentLevel;
	public UILabel nextLevel;
	public GameObject complete;
	public GameObject upgrading;
	public GameObject timeBox;
	public UILabel remainTime;
	public UIButton buildingBtn;
	public UIButton mainBtn;
	public UIButton immediateBtn;
	public UIButton completeBtn;
	public GameObject touchGuide;

	/// <summary>
	/// buildingInfo comes from user data and buildingData from master data keyed by its
	/// BuildingCode; refreshData must fill both before any handler reads them.
	/// </summary>
	private BuildingType buildingType;
	private BuildingListV3Data buildingInfo;
	private LFDBbuilding buildingData;

	/// <summary>
	/// Handle to the running countdown coroutine, or null when none is tracked.
	/// </summary>
	Coroutine remainTimeCoroutine;

	// ========================= unity life cycle ========================= //
    public void Awake()
    {
        // Button listeners are added once per instance, so reopening the popup does not stack
        // handlers.
        buildingBtn.onClick.Add( new EventDelegate(onClickBuilding));
		mainBtn.onClick.Add( new EventDelegate(onClickMain));
		immediateBtn.onClick.Add( new EventDelegate(onClickLevelupImmediate));
		completeBtn.onClick.Add( new EventDelegate(onClickCompleteBtn));
    }
	
	public override void onOpen() 
	{
		base.onOpen();
	}
	
	public override void onClose() 
	{
		base.onClose();
		// Deactivating the GameObject also stops any coroutine started on it, so OnEnable has to
		// restart the countdown through refreshUI.
		gameObject.SetActive(false);
	}

	public void setupBuidingUpgrading(BuildingType _buildingType)
	{
		buildingType = _buildingType;
		refresh();
	}

	public void refresh()
	{
		refreshData();
		refreshUI();
	}

	public void refreshData()
	{
		buildingInfo = LFUserData.Instance.FindBuildingInfo(buildingType);
		buildingData = LFMasterData.Instance.buildingData[buildingInfo.BuildingCode];
	}

	public void refreshUI()
	{
		// D2 pads to two digits, so level 3 shows "Lv.03" and level 12 shows "Lv.12".
		currentLevel.text 	= string.Format("Lv.{0:D2}", buildingInfo.BuildingLevel);
		// The next level is level plus one inside NGUI colour tags, where [-] ends the colour;
		// level 3 gives a yellow "Lv.04".
		nextLevel.text 		= string.Format("[ffda00]Lv.{0:D2}[-]", buildingInfo.BuildingLevel+1);

		// The old countdown is stopped first; only the upgrading branch starts a new one, and if
		// neither state matches the views are left as they were.
		stopRemainTimeCoroutine();
		if (LFBuilding.isUpgrading(buildingInfo)) {
			setupUpgrading();
		}
		else if (LFBuilding.isUpgradComplete(buildingInfo)) {
			setupUpgradeComplete();
		}
	}

	public void onClickLevelupImmediate()
	{
		Debug.Log("#############################");
		Debug.Log("enddate : " + buildingInfo.LevelupEndDate);
		// The price is derived from the end date once, at click time, so the confirmation shows
		// and checks that fixed amount.
		int price = LFMasterData.Instance.GetMaterionPriceByTime(buildingInfo.LevelupEndDate);
		string title = LFMasterData.GetString("NotificationPopup_Levelup_Immediate_Text_Title");
		// The callback runs on confirmation and rechecks the wallet against the same price before
		// spending anything.
		SingletonMonoBehaviour<LFPopupManager>.Instance.PopupDetail(title, "materion", price, delegate (object[] arg) {
			if (LFUserData.Instance.WalletV2.Materion < price) {
				var msg = LFMasterData.GetString("AlertPopup_Building_Common_building_impossible_Materion");
				SingletonMonoBehaviour<LFPopupManager>.Instance.Popup(msg, Popup.Type_Popup.Confirm, Popup.Type_Select.OK_Popup);
				return;
			}

			var data = LFMasterData.Instance.GetBuildingLevelData(buildingData.building_code, buildingInfo.BuildingLevel);
			// LFPanelBlock stays on through the request and refresh chain until animationEnd turns
			// it off.
			LFPanelBlock.setActive(true, true);
			// On success the wallet is refetched, then the building list, whose callback
			// onRefreshComplete switches to the finished view.
			LFUserData.Instance.FinishLevelUpBuilding(buildingInfo.BuildingIdx, data.building_code, (ResProducedItem res)=>{
				LFUserData.Instance.GetWallet();
				LFUserData.Instance.GetBuildingList(onRefreshComplete);
			});
		});
	}

	public void onClickMain()
	{
		// The panel is closed before the building zooms out.
		LFMainUIScene.ClosePanel<LFPopupBuildUpgrading>();
		var building = LFBuilding.findBuildng(buildingType);
		building.doZoomout(true);
	}

	public void onClickBuilding()
	{
		// Level data is looked up at the current level, and its building_code is what the request
		// sends.
		var data = LFMasterData.Instance.GetBuildingLevelData(buildingData.building_code, buildingInfo.BuildingLevel);
		// Unlike the immediate path, this passes false as the second argument.
		LFPanelBlock.setActive(true, false);
		LFUserData.Instance.LevelUpBuildingCompleted(buildingInfo.BuildingIdx, data.building_code, (ResProducedItem res)=>{
			LFUserData.Instance.GetBuildingList(onRefreshComplete);
			LFSoundManager.Instance.Play(SoundName.Building_UpgradeComplete);
			// Only building_my sends funnel events: level 1 sends the level-2 event and level 2
			// sends the level-3 event; other levels and types send nothing.
			switch (buildingType) {
				case BuildingType.building_my :
					switch (buildingInfo.BuildingLevel) {
						case 1 :
							LFGameManager.Instance.SendFunnel("SoulTree_2_AchieveLevel2");
						break;
						case 2 :
							LFGameManager.Instance.SendFunnel("SoulTree_3_AchieveLevel3");
						break;
					}
				break;
			}
		});
	}

    private void animationEnd()
    {
		// Reached only through Invoke by name from onRefreshComplete, so renaming this method
		// breaks that call silently.
		LFPanelBlock.setActive(false, true);
		completeBtn.gameObject.SetActive(true);
		LFTutorialManager.Instance.TutosoultreeLevelUpend();
    }

	public void onRefreshComplete()
	{
		refreshData();
		// The upgrade is over, so the countdown must not fire again.
		stopRemainTimeCoroutine();
		setupUpgradeComplete();
		touchGuide.SetActive(false);
		// building_my gets an extra general building UI refresh before the type-specific one.
		if( buildingType == BuildingType.building_my ){
			LFBuilding.refreshBuildingUI(false);
		}
		LFBuilding.refreshBuildingUI(buildingType, true);
		LFBuilding building = LFBuilding.findBuildng(buildingType);
		building.playLevelup();
        // Disabled after setupUpgradeComplete re-enabled it, so the building button cannot be
        // tapped again during the animation.
        buildingBtn.GetComponent<BoxCollider>().enabled = false;
        // Three seconds after the animation starts, animationEnd unblocks input and shows the
        // complete button.
        Invoke("animationEnd", 3.0f);
	}

	public void setupUpgrading()
	{
		complete.SetActive(false);
		upgrading.SetActive(true);
		
		// This does nothing while the popup is inactive; OnEnable restarts it later.
		setupRemainTimeCoroutine();
	}

	void OnApplicationPause(bool pause)
	{
		// Only the resume call refreshes, so the view catches up with time that passed while
		// paused.
		if (pause) return;

		refreshUI();
	}

	void OnEnable()
	{
		// buildingInfo is null until setupBuidingUpgrading first runs, so there is nothing to draw
		// yet.
		if (buildingInfo != null) {
			refreshUI();
		}
	}

	void stopRemainTimeCoroutine() {
		if (remainTimeCoroutine != null) {
			StopCoroutine(remainTimeCoroutine);
		}
		remainTimeCoroutine = null;
	}
	void setupRemainTimeCoroutine() {
		// Unity cannot start a coroutine on an inactive object, so this returns early instead.
		if (!gameObject.activeInHierarchy) {
			return;
		}
		stopRemainTimeCoroutine();
		// The coroutine gets the end date, a per-update callback for the label and a callback for
		// when the time runs out.
		remainTimeCoroutine = StartCoroutine(Timing.timeNotifyFor3Depth(buildingInfo.LevelupEndDate, onRefreshRemainTime, onUpgradingComplete));
	}

	void onRefreshRemainTime (TimeSpan remainTimeSpan)
	{
		remainTime.text = LFGUtil.getRemainTimeString3Dpeth(remainTimeSpan);
	}

	void onUpgradingComplete ()
	{
		// This rereads state through refreshUI; if the upgrade is now complete, the view switches
		// to the complete view.
		refreshUI();
		remainTimeCoroutine = null;
	}

	public void setupUpgradeComplete ()
	{
		complete.SetActive(true);
		upgrading.SetActive(false);
		touchGuide.SetActive(true);
		completeBtn.gameObject.SetActive(false);
		buildingBtn.GetComponent<BoxCollider>().enabled = true;
		
		// The overload taking the end date fills the label instead of a TimeSpan.
		remainTime.text = LFGUtil.getRemainTimeString3Dpeth(buildingInfo.LevelupEndDate);
		// The sound plays every time the complete view is shown, including on re-enable and on
		// resume.
		LFSoundManager.Instance.Play(SoundName.Building_levelup);
	}

	public void onClickCompleteBtn()
	{
		// Closes this popup, then opens the building's own panel.
		LFMainUIScene.ClosePanel(this);
		var building = LFBuilding.findBuildng(buildingType);
		building.openBuildingPanel();

		string toastMsg = null;
		// Picks a string-key prefix per type; a type not listed leaves toastMsg null.
		switch (buildingType) {
			case BuildingType.building_ab :
				toastMsg = "Building_ToastPopup_LevelUp_Complete_ab_";
				break;
			case BuildingType.building_gi :
				toastMsg = "Building_ToastPopup_LevelUp_Complete_ab_";
				break;
			case BuildingType.building_lu :
				toastMsg = "Building_ToastPopup_LevelUp_Complete_ab_";
				break;
			case BuildingType.building_my :
				toastMsg = "Building_ToastPopup_LevelUp_Complete_my_";
				break;
			case BuildingType.building_pl :
				toastMsg = "Building_ToastPopup_LevelUp_Complete_pl_";
				break;
			case BuildingType.building_pp :
				toastMsg = "Building_ToastPopup_LevelUp_Complete_ab_";
				break;
		}

		// No toast when BuildingLevel is 1, since the suffix would be 00.
		if (buildingInfo.BuildingLevel-1 == 0) return;

		// Appends level minus one, padded: building_my at level 3 gives
		// "Building_ToastPopup_LevelUp_Complete_my_02"; a null prefix formats as empty.
		toastMsg = string.Format("{0}{1:D2}", toastMsg , buildingInfo.BuildingLevel-1);
		LFSimpleToast.Show(LFMasterData.GetString(toastMsg), 0.5f);
	}
}
