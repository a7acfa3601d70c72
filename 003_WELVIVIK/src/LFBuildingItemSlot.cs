/*
 * Shows one production slot of a building and keeps it in one of five visual states. setupSlot
 * stores the building type and slot index. refresh then loads the slot's server data and product
 * entry and chooses a state from the production dates. setStatus shows the matching panel and item
 * icon, and in the making state it starts a countdown that fills the progress sprite and calls
 * refreshUI again when the end time passes. A click opens the item popup, collects a finished item
 * from the server, or shows a locked-slot toast.
 */
using IO.Swagger.V2.Models;
using UnityEngine;

public class LFBuildingItemSlot : MonoBehaviour
{
	public enum Status
	{
		normal,
		making,
		makeComplete,
		max,
		lockSlot
	}

	public GameObject lockPanel;
	public GameObject normalPanel;
	public GameObject makingPanel;
	public GameObject completePanel;
	public GameObject getEffect;

	public UIButton btn;
	public UISprite progress;

	Status status;
	
	/// <summary>
	/// Stays -1 until setupSlot runs; refreshData uses it to index the building's slot list, so it
	/// must be a valid index by then.
	/// </summary>
	private int slotIdx = -1;
	
	private BuildingType buildingType;

	public BuildingListV3Data buildingInfo;
	public BuildingListV3DataSlot slotInfo;
	public LFDBbuilding_product productData;
	
	/// <summary>
	/// Handle of the running countdown coroutine, kept so a new countdown can stop the old one
	/// before it starts.
	/// </summary>
	Coroutine remainTimeCoruine = null;

	void Awake() {
		btn.onClick.Add(new EventDelegate(this.onClick));
	}

	public void setupSlot(BuildingType _buildingType, int _slotIdx, bool callRefresh = true) {
		buildingType = _buildingType;
		slotIdx = _slotIdx;

		// Passing false stores only the identity, so the caller must call refresh before the slot
		// is shown or clicked.
		if(callRefresh) {
			refresh ();
		}
	}

	public void refresh() {
		refreshData ();
		refreshUI ();
	}

	public void refreshData() {
		buildingInfo = Singleton<LFUserData>.Instance.FindBuildingInfo(buildingType);
		// 해당 빌딩타입에 슬롯 정보들 중 슬롯slotIdx에 해당 하는 데이터를 불러온다.
		var sList = buildingInfo.Slot;
		slotInfo = sList[slotIdx];

		LFDBbuilding_level buildingLevelData = LFMasterData.Instance.GetBuildingLevelData(buildingInfo);
		var dicProdList = LFMasterData.Instance.GetProductData(buildingLevelData.building_level_code);
		// Null when no product of the building's current level has the slot's item code.
		productData = dicProdList.Find(obj => obj.product_itemcode == slotInfo.ProductItemcode);
	}

	public void refreshUI() {
		if(slotInfo.ItemCount >= productData.savecount) {
			setStatus(Status.max);
		}

		if(!string.IsNullOrEmpty(slotInfo.ProductStartDate)) {
			if(G.LFGUtil.isTimeReached(slotInfo.ProductEndDate)) {
				setStatus(Status.makeComplete);
			}else{
				setStatus(Status.making);
			}
		}else {
			setStatus(Status.normal);
		}
	}

	void OnApplicationPause(bool pause) {
		if(slotInfo == null)
			return;
		// On resume, recompute the state so an end time that passed while the app was paused shows
		// as complete.
		if(pause == false) {
			refreshUI ();
		}
	}
	
	void OnEnable() {
		if(slotInfo == null)
			return;
	}
	
	void setupRemainText() {
			if(slotInfo == null)
				return;
	// StartCoroutine fails on an inactive object, so the countdown is only started while the slot
	// is visible.
	if(this.gameObject.activeInHierarchy == false)
		return;
			// Stopping first keeps at most one countdown per slot.
			stopRemainTimeCorutine();
			remainTimeCoruine = StartCoroutine(Coroutines.Timing.timeNotify(slotInfo.ProductEndDate, onRefreshTime, onCompleteTime));
	}
	
	public void stopRemainTimeCorutine() {
		if(remainTimeCoruine != null) {
			StopCoroutine(remainTimeCoruine);
			remainTimeCoruine = null;
		}
	}
	
	void onRefreshTime(System.TimeSpan remainTimeSpan) {
		if(string.IsNullOrEmpty(slotInfo.ProductStartDate)) {
			stopRemainTimeCorutine();
			return;
		}
		
		// The fill is the remaining share of the whole production time: a 600-second job with 150
		// seconds left gives 0.25.
		var itemProduceTimeSpan = System.DateTime.Parse(slotInfo.ProductEndDate) - System.DateTime.Parse(slotInfo.ProductStartDate);
		
		// A negative remainder leaves the fill at 0.
		var percent = 0.0;
		if(remainTimeSpan.TotalSeconds >= 0)
			percent = remainTimeSpan.TotalSeconds / itemProduceTimeSpan.TotalSeconds;
		
		progress.fillAmount = (float)percent;
	}
	
	void onCompleteTime() {
		refreshUI();
		remainTimeCoruine = null;
	}

	public void setStatus(Status _status) {
		status = _status;
		
		// 슬롯의 상태를 갱신한다.
		lockPanel.SetActive(false);
		normalPanel.SetActive(false);
		makingPanel.SetActive(false);
		completePanel.SetActive(false);
		
		GameObject slotObj = null;
		
		switch(status) {
		case Status.normal:
			slotObj = normalPanel;
			break;
		case Status.making:
			slotObj = makingPanel;
			setupRemainText();
			break;
		case Status.makeComplete:
			slotObj = completePanel;
			break;
		case Status.max:
			// A full slot reuses the normal panel.
			slotObj = normalPanel;
			break;
		case Status.lockSlot:
			slotObj = lockPanel;
			break;
		}
		
		slotObj.SetActive(true);

		// Locked slots show no item icon, so productData is not read for them.
		if(status == Status.lockSlot)
			return ;
		
		// Each panel other than the lock panel needs a child named icon.
		UISprite icon = slotObj.transform.Find("icon").GetComponent<UISprite>();
		LFDBitemdata crtItem = LFMasterData.Instance.GetItemData(productData.product_itemcode);
		icon.spriteName = crtItem.ui_item_m;
	}

	public void onClick() {
		//		from : LFPopupItemInfo.initUI(BuildingType type, int slotIdx)
		switch(status) {
		case Status.normal:
			LFPopupItemInfo itemInfoPopup1 = LFMainUIScene.OpenPanel<LFPopupItemInfo>(true);
			itemInfoPopup1.initUI(buildingType, slotIdx);
			break;
		case Status.making:
			LFPopupItemInfo itemInfoPopup2 = LFMainUIScene.OpenPanel<LFPopupItemInfo>(true);
			itemInfoPopup2.initUI(buildingType, slotIdx);
			break;
		case Status.makeComplete:
			// Input stays blocked through both server calls and is released only in the inner
			// callback, after the building list has reloaded.
			LFPanelBlock.setActive(true, true);
			Singleton<LFUserData>.Instance.GetProducedItem(buildingInfo.BuildingIdx, slotInfo.ProductItemcode, (ResProducedItem res) => {
				Debug.Log("item produced mission complete : " + res.Data.MissionComplete);
				// 미션 체크 완료 여부를 체크한다. 완료 되면 팝업을 통해 미션 완료 알림을 주어야 한다.
				if(res.Data.MissionComplete) {
					LFGameManager.Instance.needToShowMissionPopup = true;
				}

				Singleton<LFUserData>.Instance.GetBuildingList(() => {
					LFPanelBlock.setActive(false, true);

					getEffect.SetActive(true);

					LFBuilding.refreshBuildingUI(buildingType);

					// The collect effect appears at once and is hidden again after 1.3 seconds.
					G.LFGUtil.SetActive(LFGameManager.Instance, getEffect, false, 1.3f);

					LFSoundManager.Instance.Play (SoundName.ItemMakeComplete);
						LFTutorialManager.Instance.my_itemguide ();//4-6 15p 연출
				});
			});
			break;
		case Status.max:
			LFPopupItemInfo itemInfoPopup3 = LFMainUIScene.OpenPanel<LFPopupItemInfo>(true);
			itemInfoPopup3.initUI(buildingType, slotIdx);
			break;
		case Status.lockSlot:
			string strText = LFMasterData.GetString("Building_ToastPopup_LockSlot_Click");
			LFSimpleToast.Show(strText);
			break;
		}
	}
}
