/*
 * Drives one building on the main world map. At Awake it looks up master data for its
 * BuildingType, adds itself to the static buildings list and spawns a mesh whose material shader
 * floats (gray, outline, overlap) are set through helper methods. refresh reloads the user's
 * building record (buildingInfo) and switches the lock and unlock panels. setupStatusStr picks a
 * speech-bubble text and a UI animator trigger from that record, and may start a timer coroutine
 * that re-runs it at the next end time. Clicks show popups, unlock through the server, or zoom the
 * world camera onto the building; level-up cross-fades prevBuilding into currentBuilding with
 * DOTween.
 */
using DG.Tweening;
using DG.Tweening.Core;
using IO.Swagger.V2.Models;
using LFExtensionMethods;
using System;
using System.Collections.Generic;
using UnityEngine;

public class LFBuilding : MonoBehaviour
{
	/// <summary>
	/// Objects of one spawned building instance: the template root, the level-specific mesh
	/// parented under it, the mesh's Animator (may be null) and the per-instance material copy
	/// whose shader floats the setters change.
	/// </summary>
	private class BuildingContext
	{
		public GameObject root;

		public GameObject buildingMesh;

		public Animator anim;

		public Material buildingMat;
	}

	/// <summary>
	/// Result of canbeLevelup; levelupOkay is the only success value, and the others name the first
	/// check that failed.
	/// </summary>
	public enum LevelupFailReason
	{
		levelDataNotexist,
		alreadyMaxlevel,
		notEnoughBadge,
		notEnoughSoulTreeLevel,
		makingItem,
		getItem,
		levelupOkay
	}

	private const float zoomInFov = 20f;

	private const float zoomDuration = 0.4f;

	public GameObject facePanel;

	public UILabel status;

	public UILabel level;

	public UILabel notifyLabel;

	public UISprite characterIcon;

	public GameObject unlockPanel;

	public GameObject lockPanel;

	public GameObject notifyPanel;

	public GameObject statusPanel;

	public Animator uiAnimator;

	/// <summary>
	/// Animator trigger hash last chosen by setupStatusStr; applyTrigger and doZoomout fire it on
	/// uiAnimator, so the bubble animation comes back after a zoom.
	/// </summary>
	private int currentTrigger;

	public Transform buildingParent;

	/// <summary>
	/// Instance now shown. refresh with createBuilding moves it to prevBuilding before spawning a
	/// new one, so both exist during the level-up cross-fade.
	/// </summary>
	private BuildingContext currentBuilding;

	/// <summary>
	/// Outgoing instance, kept until onLevelupAnimationEvent destroys its root and clears it; it
	/// must be non-null whenever prevBuildingOverlapFactor or playLevelup is used.
	/// </summary>
	private BuildingContext prevBuilding;

	public BuildingType buildingType;

	private LFDBbuilding buildingData;

	/// <summary>
	/// User's record for this building, read from LFUserData.BuildingList on each refresh; null
	/// means locked (see isLock).
	/// </summary>
	private BuildingListV3Data buildingInfo;

	/// <summary>
	/// Registry of every LFBuilding that got past the BuildingList check in Awake; OnDestroy
	/// removes entries. findBuildng, refreshBuildingUI and doZoomout iterate it.
	/// </summary>
	public static List<LFBuilding> buildings = new List<LFBuilding>();

	/// <summary>
	/// Holds at most one running timer; stopRemainTimeCoroutine stops it before a new one starts.
	/// </summary>
	private Coroutine timingCoroutine;

	public static bool showMainBtn = false;

	/// <summary>
	/// Starting value for the earliest-end-date search in getFastestProductingItem; any parsed end
	/// date earlier than it replaces it.
	/// </summary>
	private const long dateMaxValue = 3155378975999999999L;

	/// <summary>
	/// Write-only so a DOTween setter delegate can drive the outgoing instance's shader overlap
	/// factor.
	/// </summary>
	public float prevBuildingOverlapFactor
	{
		set
		{
			setOverlapFactor(prevBuilding.buildingMat, value);
		}
	}

	public float currentBuildingOverlapFactor
	{
		set
		{
			setOverlapFactor(currentBuilding.buildingMat, value);
		}
	}

	/// <summary>
	/// Returns the first registered building of that type, or null when none is registered.
	/// </summary>
	public static LFBuilding findBuildng(BuildingType type)
	{
		return buildings.Find((LFBuilding obj) => obj.buildingType == type);
	}

	/// <summary>
	/// Locked means BuildingList has no entry for this building's code; an entry at level 0 counts
	/// as unlocked but not yet constructed.
	/// </summary>
	public bool isLock => buildingInfo == null;

	/// <summary>
	/// If BuildingList is not loaded yet, nothing is set up: no click handler and no registration.
	/// Without master data for the type, the building stays locked and registered but never spawns
	/// a mesh, and buildingData stays null, so refresh does nothing.
	/// </summary>
	private void Awake()
	{
		if (Singleton<LFUserData>.Instance.BuildingList == null)
		{
			return;
		}
		GetComponent<UIButton>().onClick.Add(new EventDelegate(onClick));
		setupLockImgLocalPosition();
		// Master data is keyed by the enum name, so BuildingType names must match those keys.
		string key = buildingType.ToString();
		if (!LFMasterData.Instance.buildingData.TryGetValue(key, out buildingData))
		{
			lockPanel.SetActive(true);
			unlockPanel.SetActive(false);
			buildings.Add(this);
		}
		else
		{
			refresh(createBuilding: true);
			buildings.Add(this);
		}
	}

	private void OnDestroy()
	{
		buildings.Remove(this);
	}

	/// <summary>
	/// Reloads buildingInfo and the panels, and with createBuilding spawns a new mesh while keeping
	/// the old one in prevBuilding. Gray is only cleared here; setupMaterials sets it on new meshes
	/// of locked or level 0 buildings, so refreshing after construction lifts it even without a new
	/// mesh.
	/// </summary>
	public void refresh(bool createBuilding)
	{
		if (buildingData != null)
		{
			// TryGetValue sets buildingInfo to null when the code is missing, so a building that
			// leaves the list becomes locked again.
			Singleton<LFUserData>.Instance.BuildingList.TryGetValue(buildingData.building_code, out buildingInfo);
			lockPanel.SetActive(isLock);
			unlockPanel.SetActive(!isLock);
			if (!isLock)
			{
				setupUnlockPanel();
				setupNotiCount();
			}
			if (createBuilding)
			{
				prevBuilding = currentBuilding;
				currentBuilding = createBuildingObject();
			}
			// Level above 0 means constructed, so the current material goes back to full colour.
			if (!isLock && buildingInfo.BuildingLevel > 0)
			{
				setGrayBuildingMesh(currentBuilding.buildingMat, beGray: false);
			}
		}
	}

	/// <summary>
	/// Locked and level 0 buildings use level 1 art: BuildingLevel 0 loads the level 1 level data
	/// and mesh. Returns null after logging when the level data or the Resources prefab is missing.
	/// </summary>
	private BuildingContext createBuildingObject()
	{
		int buildingLevel = 1;
		if (buildingInfo != null && buildingInfo.BuildingLevel != 0)
		{
			buildingLevel = buildingInfo.BuildingLevel;
		}
		LFDBbuilding_level buildingLevelData = LFMasterData.Instance.GetBuildingLevelData(buildingData.building_code, buildingLevel);
		if (buildingLevelData == null)
		{
			Debug.LogError("level data not exist. building code : " + buildingData.building_code + " level : " + buildingLevel);
			return null;
		}
		BuildingContext buildingContext = new BuildingContext();
		if (LFDataManager.systemInfo.useAssetBundles)
		{
			// With asset bundles, the template comes from the bundle buildingtemplate, and the
			// mesh from a bundle named by the level code up to its last underscore: a code like
			// x_y_3 gives bundle x_y and asset x_y_3, both lowercased. Level codes therefore need
			// an underscore, or Substring receives -1 and throws.
			string assetbundle = "buildingtemplate";
			buildingContext.root = LFGameManager.Resource.GetAssetPreLoad<GameObject>(assetbundle.ToLower(), assetbundle.ToLower());
			buildingContext.root.transform.parent = buildingParent;
			buildingContext.root.ResetTransformation();
			int lastUnderscoreIndex = buildingLevelData.building_level_code.LastIndexOf('_');
			assetbundle = buildingLevelData.building_level_code.Substring(0, lastUnderscoreIndex);
			buildingContext.buildingMesh = LFGameManager.Resource.GetAssetPreLoad<GameObject>(assetbundle.ToLower(), buildingLevelData.building_level_code.ToLower());
		}
		else
		{
			// Without bundles, the same assets load from Resources under AssetBundle/Building, and
			// both prefabs are instantiated here.
			GameObject original = Resources.Load<GameObject>("AssetBundle/Building/BuildingTemplate");
			buildingContext.root = UnityEngine.Object.Instantiate(original, buildingParent);
			string path = string.Format("AssetBundle/Building/{0}", buildingLevelData.building_level_code);
			GameObject meshPrefab = Resources.Load<GameObject>(path);
			if (meshPrefab == null)
			{
				Debug.LogError("building prefab not exist. prefab : " + path);
				return null;
			}
			buildingContext.buildingMesh = UnityEngine.Object.Instantiate(meshPrefab);
		}
		// The template must have a child named BuildingRoot; worldPositionStays false keeps the
		// mesh's local offsets relative to it.
		Transform buildingRoot = buildingContext.root.transform.Find("BuildingRoot");
		buildingContext.buildingMesh.transform.SetParent(buildingRoot, worldPositionStays: false);
		// The template's animation event calls onLevelupAnimationEvent to finish a level-up; every
		// spawned instance is wired this way.
		buildingContext.root.GetComponent<LFBuildingAnimationEvent>().animationAction = onLevelupAnimationEvent;
		buildingContext.buildingMesh.name = "building_mesh";
		setupMaterials(buildingContext);
		buildingContext.anim = buildingContext.buildingMesh.GetComponent<Animator>();
		if (buildingContext.anim == null)
		{
			Debug.LogWarning("animator is not exist. building code : " + buildingData.building_code + " level : " + buildingLevel);
		}
		// The new instance takes the old one's layer, so it renders with the same camera, e.g. the
		// front layer while zoomed in.
		if (prevBuilding != null)
		{
			G.LFGUtil.SetLayerRecursive(buildingContext.root, prevBuilding.root.layer);
		}
		setBuildingMeshAnimation(buildingContext.anim, LFAnimatorHash.idle);
		return buildingContext;
	}

	/// <summary>
	/// Swaps the mesh material for a fresh copy of the Resources material BuildingMesh that keeps
	/// only the original main texture, so shader floats can be set per building. Uses the renderer
	/// on the mesh object, or else the first one found in its children; other renderers keep their
	/// materials. Without any renderer, buildingMat stays null.
	/// </summary>
	private void setupMaterials(BuildingContext buildingContext)
	{
		Renderer meshRenderer = buildingContext.buildingMesh.GetComponent<Renderer>();
		if (meshRenderer == null)
		{
			meshRenderer = buildingContext.buildingMesh.GetComponentInChildren<Renderer>();
			if (meshRenderer == null)
			{
				int buildingLevel = 1;
				if (buildingInfo != null)
				{
					buildingLevel = buildingInfo.BuildingLevel;
				}
				Debug.LogError("renderer is not exist. building code : " + buildingData.building_code + " level " + buildingLevel);
				return;
			}
		}
		Material original = Resources.Load<Material>("BuildingMesh");
		buildingContext.buildingMat = UnityEngine.Object.Instantiate(original);
		Material material = meshRenderer.material;
		buildingContext.buildingMat.mainTexture = material.mainTexture;
		meshRenderer.material = buildingContext.buildingMat;
		meshRenderer.name = "mesh";
		// Locked or unbuilt buildings start gray; refresh clears it once the level is above 0.
		if (isLock || buildingInfo.BuildingLevel == 0)
		{
			setGrayBuildingMesh(buildingContext.buildingMat, beGray: true);
		}
	}

	public void setGrayBuildingMesh(Material buildingMat, bool beGray)
	{
		// Shader factor is 1 for gray and 0 otherwise.
		float value = ((!beGray) ? 0f : 1f);
		buildingMat.SetFloat(LFShaderHash._GrayScaleFactor, value);
	}

	public void setBuildingOutline(Material buildingMat, bool beShow)
	{
		float value = ((!beShow) ? 0f : 0.0028f);
		buildingMat.SetFloat(LFShaderHash._Outline, value);
	}

	public void setOverlapFactor(Material buildingMat, float factor)
	{
		buildingMat.SetFloat(LFShaderHash._OverlapFactor, factor);
	}

	/// <summary>
	/// Meshes without an Animator skip the trigger.
	/// </summary>
	public void setBuildingMeshAnimation(Animator anim, int animVal)
	{
		if (!(anim == null))
		{
			anim.SetTrigger(animVal);
		}
	}

	/// <summary>
	/// building_ab never shows the face panel. The notify panel is hidden here, and setupNotiCount,
	/// called right after in refresh, turns it back on if needed.
	/// </summary>
	private void setupUnlockPanel()
	{
		if (buildingType == BuildingType.building_ab)
		{
			facePanel.SetActive(value: false);
			notifyPanel.SetActive(value: false);
		}
		else
		{
			setupFacePanel();
			notifyPanel.SetActive(value: false);
		}
		level.text = makeLevelStr();
	}

	/// <summary>
	/// Count is finished production slots plus one if the level-up end date is reached: 2 finished
	/// slots and a finished level-up give 3. Only zero versus non-zero is used here.
	/// </summary>
	public void setupNotiCount()
	{
		int notiCount = getCompleteItemCount();
		if (G.LFGUtil.isTimeReached(buildingInfo.LevelupEndDate))
		{
			notiCount++;
		}
		notifyPanel.gameObject.SetActive(notiCount != 0);
	}

	private void setupFacePanel()
	{
		setupStatusStr();
		facePanel.SetActive(value: true);
		characterIcon.spriteName = getCharacterSpriteName(highlight: true);
		characterIcon.MakePixelPerfect();
	}

	private void applyTrigger()
	{
		uiAnimator.SetTrigger(currentTrigger);
	}

	/// <summary>
	/// On resume the status is rebuilt from the current time, since end dates may have passed while
	/// paused.
	/// </summary>
	private void OnApplicationPause(bool pause)
	{
		if (buildingInfo != null && !pause)
		{
			setupStatusStr();
		}
	}

	/// <summary>
	/// Rebuilds the status each time the object is enabled; setupTimingCoroutine only starts a
	/// timer while the object is active, so this is where timers resume.
	/// </summary>
	private void OnEnable()
	{
		if (buildingInfo != null)
		{
			setupStatusStr();
		}
	}

	/// <summary>
	/// Tests states in a fixed priority and stops at the first match: not built, level-up finished,
	/// production finished, level-up running, production running, level-up possible, production
	/// possible, then idle. A building with a finished product and a running level-up shows the
	/// production-complete text. The two running states start a timer that re-runs this method at
	/// the end time. buildingInfo must be non-null.
	/// </summary>
	private void setupStatusStr()
	{
		// Resets to a hidden bubble and the idle trigger, and cancels any old timer before
		// choosing.
		statusPanel.SetActive(value: false);
		currentTrigger = LFAnimatorHash.idle;
		stopRemainTimeCoroutine();
		if (buildingInfo.BuildingLevel == 0)
		{
			statusPanel.SetActive(value: true);
			status.text = LFMasterData.GetString("Building_SpeechBubble_Common_State_Constructable");
			currentTrigger = LFAnimatorHash.complete;
			applyTrigger();
		}
		else if (G.LFGUtil.isTimeReached(buildingInfo.LevelupEndDate))
		{
			statusPanel.SetActive(value: true);
			status.text = LFMasterData.GetString("Building_SpeechBubble_Common_State_Constructed");
			currentTrigger = LFAnimatorHash.complete;
			applyTrigger();
		}
		else if (getCompleteItemCount() > 0)
		{
			statusPanel.SetActive(value: true);
			status.text = LFMasterData.GetString("Building_SpeechBubble_Common_State_production_Complete");
			currentTrigger = LFAnimatorHash.complete;
			applyTrigger();
		}
		else if (!string.IsNullOrEmpty(buildingInfo.LevelupStartDate))
		{
			// A start date with an unreached end date (checked just above) means level-up in
			// progress; the timer targets LevelupEndDate.
			statusPanel.SetActive(value: true);
			status.text = LFMasterData.GetString("Building_SpeechBubble_Common_State_LevelUp");
			currentTrigger = LFAnimatorHash.making;
			applyTrigger();
			setupTimingCoroutine(buildingInfo.LevelupEndDate);
		}
		else if (getProductingCount() > 0)
		{
			statusPanel.SetActive(value: true);
			status.text = LFMasterData.GetString("Building_SpeechBubble_Common_State_InProgress");
			currentTrigger = LFAnimatorHash.making;
			applyTrigger();
			// The timer targets the earliest product end date, so the bubble updates as soon as
			// the first slot finishes.
			BuildingListV3DataSlot fastestProductingItem = getFastestProductingItem();
			setupTimingCoroutine(fastestProductingItem.ProductEndDate);
		}
		else if (canbeLevelup(buildingType) == LevelupFailReason.levelupOkay)
		{
			statusPanel.SetActive(value: true);
			status.text = LFMasterData.GetString("Building_SpeechBubble_Common_State_LevelUp_Ready");
			// Level-up ready keeps the idle trigger set at the top.
			applyTrigger();
		}
		else
		{
			// Production is possible when any slot holds fewer items than its product's savecount,
			// with products looked up in the list for the max level's level data. For example
			// ItemCount 3 with savecount 5 shows the ready text.
			if (buildingInfo.Slot != null && buildingInfo.Slot.Count != 0)
			{
				bool canProduce = false;
				int lv_max = buildingData.lv_max;
				LFDBbuilding_level buildingLevelData = LFMasterData.Instance.GetBuildingLevelData(buildingInfo.BuildingCode, lv_max);
				List<LFDBbuilding_product> productData = LFMasterData.Instance.GetProductData(buildingLevelData.building_level_code);
				foreach (BuildingListV3DataSlot slot in buildingInfo.Slot)
				{
					LFDBbuilding_product slotProduct = productData.Find((LFDBbuilding_product obj) => obj.product_itemcode == slot.ProductItemcode);
					if (slotProduct == null)
					{
						Debug.LogError("product data is not exist. itemcode : " + slot.ProductItemcode);
						// A slot with no matching product ends the method after logging, leaving
						// the bubble hidden and no trigger fired this call.
						return;
					}
					if (slot.ItemCount >= slotProduct.savecount)
					{
						continue;
					}
					canProduce = true;
					break;
				}
				if (canProduce)
				{
					statusPanel.SetActive(value: true);
					status.text = LFMasterData.GetString("Building_SpeechBubble_Common_State_production_Ready");
					applyTrigger();
					return;
				}
			}
			// Nothing to report: the bubble stays hidden and the idle trigger is fired.
			applyTrigger();
		}
	}

	private void stopRemainTimeCoroutine()
	{
		if (timingCoroutine != null)
		{
			StopCoroutine(timingCoroutine);
		}
		timingCoroutine = null;
	}

	/// <summary>
	/// Starts only while the GameObject is active, because StartCoroutine cannot run on an inactive
	/// object; OnEnable re-runs setupStatusStr later.
	/// </summary>
	private void setupTimingCoroutine(string endTime)
	{
		if (base.gameObject.activeInHierarchy)
		{
			stopRemainTimeCoroutine();
			timingCoroutine = StartCoroutine(Coroutines.Timing.timeNotify(endTime, null, onTimingComplete));
		}
	}

	/// <summary>
	/// Timer callback at the end time; recomputes the status for the new time.
	/// </summary>
	public void onTimingComplete()
	{
		setupStatusStr();
		timingCoroutine = null;
	}

	/// <summary>
	/// Counts started slots whose end date is not reached; getCompleteItemCount counts the other
	/// started slots, so the two add up to all started slots.
	/// </summary>
	public int getProductingCount()
	{
		int productingCount = 0;
		foreach (BuildingListV3DataSlot item in buildingInfo.Slot)
		{
			if (!string.IsNullOrEmpty(item.ProductStartDate) && !G.LFGUtil.isTimeReached(item.ProductEndDate))
			{
				productingCount++;
			}
		}
		return productingCount;
	}

	/// <summary>
	/// Picks the started slot with the earliest end date, or null if no slot has a start date. The
	/// strict comparison keeps the first of equal dates. Finished slots are not skipped;
	/// setupStatusStr calls this only after getCompleteItemCount returned 0. Started slots need a
	/// ProductEndDate that DateTime.Parse accepts.
	/// </summary>
	public BuildingListV3DataSlot getFastestProductingItem()
	{
		BuildingListV3DataSlot result = null;
		DateTime t = new DateTime(dateMaxValue);
		foreach (BuildingListV3DataSlot item in buildingInfo.Slot)
		{
			if (!string.IsNullOrEmpty(item.ProductStartDate))
			{
				DateTime t2 = DateTime.Parse(item.ProductEndDate);
				if (t2 < t)
				{
					result = item;
					t = t2;
				}
			}
		}
		return result;
	}

	public int getCompleteItemCount()
	{
		int completeItemCount = 0;
		foreach (BuildingListV3DataSlot item in buildingInfo.Slot)
		{
			if (!string.IsNullOrEmpty(item.ProductStartDate) && G.LFGUtil.isTimeReached(item.ProductEndDate))
			{
				completeItemCount++;
			}
		}
		return completeItemCount;
	}

	/// <summary>
	/// Locked gives a popup and the lock sound. Level 0 checks badges against
	/// construction_cost_count: too few gives a popup, enough opens a confirmation whose callback
	/// unlocks on the server, reloads wallet and building list, then refreshes without a new mesh.
	/// Built buildings zoom in.
	/// </summary>
	public void onClick()
	{
		if (isLock)
		{
			string message = LFMasterData.GetString("AlertPopup_Building_Common_building_impossible_Level");
			SingletonMonoBehaviour<LFPopupManager>.Instance.Popup(message, Popup.Type_Popup.Confirm, Popup.Type_Select.OK_Popup, null);
			LFSoundManager.Instance.Play(SoundName.ClickLock);
		}
		else if (buildingInfo == null)
		{
			Debug.LogError("building info is null. building code : " + buildingType);
		}
		else if (buildingInfo.BuildingLevel == 0)
		{
			if (Singleton<LFUserData>.Instance.WalletV2.Badge < buildingData.construction_cost_count)
			{
				string message2 = LFMasterData.GetString("AlertPopup_Building_Common_building_impossible_badge");
				SingletonMonoBehaviour<LFPopupManager>.Instance.Popup(message2, Popup.Type_Popup.Confirm, Popup.Type_Select.OK_Popup);
			}
			else
			{
				LFTutorialManager.Instance.DestoryGuideObj();
				// Marks the tutorial step done when CheckStep returns false for it.
				if (!LFTutorialManager.Instance.CheckStep(LFTutorialManager.TutorialStep.TutoMiyoBuildAlert))
				{
					LFTutorialManager.TutorialStep tutorialStep = LFTutorialManager.Instance.DoneStep(LFTutorialManager.TutorialStep.TutoMiyoBuildAlert);
				}
				SingletonMonoBehaviour<LFPopupManager>.Instance.PopupDetail(string.Empty, "badge", buildingData.construction_cost_count, delegate
				{
					// Input stays blocked through the unlock request and the building-list reload;
					// only the GetBuildingList callback lifts it.
					LFPanelBlock.setActive(active: true, showIndicator: true);
					Singleton<LFUserData>.Instance.UnlockBuilding(buildingData.building_code, delegate(ResBuilding res)
					{
						Debug.Log("mission complete flag : " + res.Data.MissionComplete);
						if (res.Data.MissionComplete)
						{
							LFGameManager.Instance.needToShowMissionPopup = true;
						}
						Singleton<LFUserData>.Instance.GetWallet();
						Singleton<LFUserData>.Instance.GetBuildingList(delegate
						{
							LFPanelBlock.setActive(active: false, showIndicator: true);
							// createBuilding false keeps the current mesh, and refresh clears its
							// gray now that the level is above 0.
							refresh(createBuilding: false);
						});
					});
					// Runs right after UnlockBuilding is sent, not in its callback.
					LFTutorialManager.Instance.DestoryGuideObj();
					if (!LFTutorialManager.Instance.CheckStep(LFTutorialManager.TutorialStep.TutoMiyoBuildAlert2))
					{
						LFTutorialManager.TutorialStep tutorialStep2 = LFTutorialManager.Instance.DoneStep(LFTutorialManager.TutorialStep.TutoMiyoBuildAlert2);
					}
				});
			}
		}
		else
		{
			doZoomin();
		}
	}

	/// <summary>
	/// Ignored while a zoom runs. The aim point is the mesh position plus the per-type offset from
	/// getRotationValue, and the rotation looks from orgCameraPosition to it: a building_my mesh at
	/// (10,0,5) is aimed at (10.5,6,5). The building moves to the front layer before the zoom. A
	/// running or finished level-up opens the upgrading popup after the zoom instead of the panel
	/// before it.
	/// </summary>
	private void doZoomin()
	{
		if (LFMainWorld.Instance.IsCameraZooming())
		{
			return;
		}
		switch (buildingType)
		{
		case BuildingType.building_ab:
			LFSoundManager.Instance.Play(SoundName.TapSoulTree);
			break;
		case BuildingType.building_my:
			LFSoundManager.Instance.Play(SoundName.TapMiyosRoom);
			break;
		case BuildingType.building_pl:
			LFSoundManager.Instance.Play(SoundName.TapPalasRoom);
			break;
		}
		LFMainUIScene.instance.ShowMainUIPanel(isActive: false);
		// Captured before the zoom, so the callback acts on the state at click time.
		bool isUpgradingPopup = isUpgrading(buildingInfo) || isUpgradComplete(buildingInfo);
		if (!isUpgradingPopup)
		{
			openBuildingPanel();
		}
		Vector3 position = currentBuilding.buildingMesh.transform.position;
		Vector3 rotationValue = getRotationValue();
		Vector3 vector = position + rotationValue;
		Vector3 forward = vector - LFMainWorld.Instance.orgCameraPosition;
		Quaternion toRot = Quaternion.LookRotation(forward, LFMainWorld.Instance.mainCamera.transform.up);
		buildingToFrontCam();
		float fovValue = getFovValue();
		// The 0.4 second duration equals zoomDuration.
		LFMainWorld.Instance.StartCoroutine(LFMainWorld.Instance.ZoomWorldCamera(toRot, fovValue, 0.4f, delegate
		{
			if (isUpgradingPopup)
			{
				LFPopupBuildUpgrading lFPopupBuildUpgrading = LFMainUIScene.OpenPanel<LFPopupBuildUpgrading>();
				lFPopupBuildUpgrading.setupBuidingUpgrading(buildingType);
			}
			switch (buildingType)
			{
			case BuildingType.building_ab:
				LFSoundManager.Instance.Play(SoundName.EnterSoulTree);
				break;
			case BuildingType.building_my:
				LFSoundManager.Instance.Play(SoundName.EnterMiyosroom);
				break;
			case BuildingType.building_pl:
				LFSoundManager.Instance.Play(SoundName.EnterPalasroom);
				break;
			}
		}));
	}

	/// <summary>
	/// Puts the whole building hierarchy on the front layer and turns the front camera on;
	/// buildingToDefaultCam undoes both.
	/// </summary>
	private void buildingToFrontCam()
	{
		G.LFGUtil.SetLayerRecursive(currentBuilding.root, LFLayerDefine.front);
		LFMainWorld.Instance.frontCamera.gameObject.SetActive(value: true);
	}

	private void buildingToDefaultCam()
	{
		G.LFGUtil.SetLayerRecursive(currentBuilding.root, LFLayerDefine.Default);
		LFMainWorld.Instance.frontCamera.gameObject.SetActive(value: false);
	}

	/// <summary>
	/// building_ab opens the soul-tree panel and may continue a tutorial step; every other type
	/// uses LFPanelBuilding.
	/// </summary>
	public void openBuildingPanel()
	{
		switch (buildingType)
		{
		case BuildingType.building_ab:
		{
			LFPanelSoulTree lFPanelSoulTree = LFMainUIScene.OpenPanel<LFPanelSoulTree>();
			lFPanelSoulTree.setupBuilding(buildingType);
			if (LFTutorialManager.Instance.CheckStep(LFTutorialManager.TutorialStep.TutosoultreeLevelUpend))
			{
				LFTutorialManager.Instance.soultree_TutosoultreeLevelUpendpn();
			}
			break;
		}
		default:
		{
			LFPanelBuilding lFPanelBuilding = LFMainUIScene.OpenPanel<LFPanelBuilding>();
			lFPanelBuilding.setupBuilding(buildingType);
			break;
		}
		}
	}

	/// <summary>
	/// Ignored while a zoom runs. Returns the camera to its stored rotation and FOV; when the zoom
	/// ends, every registered building fires its current trigger and the main panel is shown per
	/// showMainPanel. BGM recovery starts at once, not after the zoom.
	/// </summary>
	public void doZoomout(bool showMainPanel)
	{
		if (!LFMainWorld.Instance.IsCameraZooming())
		{
			buildingToDefaultCam();
			Quaternion orgCameraRotation = LFMainWorld.Instance.orgCameraRotation;
			LFMainWorld.Instance.StartCoroutine(LFMainWorld.Instance.ZoomWorldCamera(orgCameraRotation, LFMainWorld.Instance.orgCameraFOV, 0.4f, delegate
			{
				foreach (LFBuilding building in buildings)
				{
					building.applyTrigger();
				}
				LFMainUIScene.instance.ShowMainUIPanel(showMainPanel);
				foreach (LFBuilding building2 in buildings)
				{
					building2.uiAnimator.SetTrigger(building2.currentTrigger);
				}
			}));
			LFBGM.RecoverBGMVolume(0.5f);
		}
	}

	/// <summary>
	/// Builds the face icon name from the type and appends _on when highlight is set; unlisted
	/// types such as building_ab return an empty string without the suffix.
	/// </summary>
	public string getCharacterSpriteName(bool highlight)
	{
		string result;
		switch (buildingType)
		{
		case BuildingType.building_gi:
			result = "main_gai_m";
			break;
		case BuildingType.building_lu:
			result = "main_liu_m";
			break;
		case BuildingType.building_my:
			result = "main_miyo_m";
			break;
		case BuildingType.building_pl:
			result = "main_pala_m";
			break;
		case BuildingType.building_pp:
			result = "main_popo_m";
			break;
		default:
			return string.Empty;
		}
		if (highlight)
		{
			result += "_on";
		}
		return result;
	}

	/// <summary>
	/// Places the lock icon per type and centres the BoxCollider on it, so the lock and the click
	/// area line up; building_ab only moves the collider, and unlisted types keep their scene
	/// values.
	/// </summary>
	private void setupLockImgLocalPosition()
	{
		BoxCollider buildingCollider = GetComponent<BoxCollider>();
		switch (buildingType)
		{
		case BuildingType.building_gi:
			lockPanel.transform.localPosition = new Vector3(133.1f, 109.94f);
			buildingCollider.center = lockPanel.transform.localPosition;
			break;
		case BuildingType.building_lu:
			lockPanel.transform.localPosition = new Vector3(-66.49f, -204.11f);
			buildingCollider.center = lockPanel.transform.localPosition;
			break;
		case BuildingType.building_my:
			lockPanel.transform.localPosition = new Vector3(-28.84f, -166.31f);
			buildingCollider.center = lockPanel.transform.localPosition;
			break;
		case BuildingType.building_pl:
			lockPanel.transform.localPosition = new Vector3(18.93f, -131.48f);
			buildingCollider.center = lockPanel.transform.localPosition;
			break;
		case BuildingType.building_pp:
			lockPanel.transform.localPosition = new Vector3(-12.5f, -187.11f);
			buildingCollider.center = lockPanel.transform.localPosition;
			break;
		case BuildingType.building_ab:
			buildingCollider.center = new Vector3(0f, 143.25f, 0f);
			break;
		}
	}

	/// <summary>
	/// Level 0 shows -- with its own colour tag; otherwise the level is padded to two digits, so
	/// level 7 gives Lv.07 between the colour tag and the closing [-].
	/// </summary>
	private string makeLevelStr()
	{
		string colorTag;
		if (buildingInfo.BuildingLevel == 0)
		{
			colorTag = "[bababa]";
		}
		else if (buildingType == BuildingType.building_ab)
		{
			colorTag = "[01d290]";
		}
		else
		{
			colorTag = "[ffda00]";
		}
		string levelText = $"{buildingInfo.BuildingLevel:00}";
		if (buildingInfo.BuildingLevel == 0)
		{
			levelText = "--";
		}
		return $"{colorTag}Lv.{levelText:00}[-]";
	}

	/// <summary>
	/// Needs both prevBuilding and currentBuilding, as after refresh(createBuilding: true). Hides
	/// the new instance on the NoRendering layer and sets levelup on both root animators. The old
	/// overlap tweens 0 to 1 over 1 s after 0.5 s; the new one tweens 1 to 0 over 1 s after 2 s,
	/// ending at 3 s.
	/// </summary>
	public void playLevelup()
	{
		G.LFGUtil.SetLayerRecursive(currentBuilding.root, LFLayerDefine.NoRendering);
		Animator prevAnimator = prevBuilding.root.GetComponent<Animator>();
		Animator currentAnimator = currentBuilding.root.GetComponent<Animator>();
		prevAnimator.SetBool(LFAnimatorHash.levelup, value: true);
		currentAnimator.SetBool(LFAnimatorHash.levelup, value: true);
		setOverlapFactor(currentBuilding.buildingMat, 1f);
		DOSetter<float> setter = delegate(float x)
		{
			prevBuildingOverlapFactor = x;
		};
		float from = 0f;
		float to = 1f;
		float duration = 1f;
		Tweener prevFadeTween = DOTween.To(setter, from, to, duration);
		DOSetter<float> setter2 = delegate(float x)
		{
			currentBuildingOverlapFactor = x;
		};
		from = 1f;
		to = 0f;
		duration = 1f;
		Tweener currentFadeTween = DOTween.To(setter2, from, to, duration);
		float prevFadeDelay = 0.5f;
		prevFadeTween.SetDelay(prevFadeDelay);
		float currentFadeDelay = 2f;
		currentFadeTween.SetDelay(currentFadeDelay);
	}

	/// <summary>
	/// Clears levelup on the current root, destroys the old instance once, and shows the new one on
	/// the front layer.
	/// </summary>
	public void onLevelupAnimationEvent()
	{
		Animator currentAnimator = currentBuilding.root.GetComponent<Animator>();
		currentAnimator.SetBool(LFAnimatorHash.levelup, value: false);
		if (prevBuilding != null)
		{
			Debug.Log("delete!!!!!!!!!!!!!!");
			UnityEngine.Object.Destroy(prevBuilding.root);
			prevBuilding = null;
		}
		G.LFGUtil.SetLayerRecursive(currentBuilding.root, LFLayerDefine.front);
	}

	/// <summary>
	/// Zoom-in FOV per type; unlisted types use 20, the same as building_ab.
	/// </summary>
	public float getFovValue()
	{
		switch (buildingType)
		{
		case BuildingType.building_ab:
			return 20f;
		case BuildingType.building_pl:
			return 23f;
		case BuildingType.building_my:
			return 28f;
		default:
			return 20f;
		}
	}

	/// <summary>
	/// Offset added to the mesh position to get the camera aim point; unlisted types use (0,5,0).
	/// </summary>
	public Vector3 getRotationValue()
	{
		switch (buildingType)
		{
		case BuildingType.building_ab:
			return new Vector3(0f, 3.85f, 0f);
		case BuildingType.building_pl:
			return new Vector3(0f, 6f, 0f);
		case BuildingType.building_my:
			return new Vector3(0.5f, 6f, 0f);
		default:
			return new Vector3(0f, 5f, 0f);
		}
	}

	/// <summary>
	/// In progress means a start date is set and the end date is not reached.
	/// </summary>
	public static bool isUpgrading(BuildingListV3Data info)
	{
		if (string.IsNullOrEmpty(info.LevelupStartDate))
		{
			return false;
		}
		if (G.LFGUtil.isTimeReached(info.LevelupEndDate))
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Finished means a start date is set and the end date is reached; with a start date set,
	/// exactly one of isUpgrading and this is true.
	/// </summary>
	public static bool isUpgradComplete(BuildingListV3Data info)
	{
		if (string.IsNullOrEmpty(info.LevelupStartDate))
		{
			return false;
		}
		if (!G.LFGUtil.isTimeReached(info.LevelupEndDate))
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// The soul-tree level is the building_ab entry's level; a missing entry gives 0.
	/// </summary>
	public static int getSoulTreeLevel()
	{
		BuildingListV3Data value = null;
		Singleton<LFUserData>.Instance.BuildingList.TryGetValue(BuildingType.building_ab.ToString(), out value);
		if (value == null)
		{
			return 0;
		}
		return value.BuildingLevel;
	}

	/// <summary>
	/// Returns the first failure in a fixed order: max level, level data, badges, soul-tree level,
	/// then slots. Badge 50 against upgrade_cost_count 80 gives notEnoughBadge even when the soul
	/// tree is also too low. Level 0 uses level 1 data. The first slot with an end date decides:
	/// getItem if reached, makingItem otherwise.
	/// </summary>
	public static LevelupFailReason canbeLevelup(BuildingType targetBuildingType)
	{
		int soulTreeLevel = getSoulTreeLevel();
		BuildingListV3Data buildingListV3Data = Singleton<LFUserData>.Instance.FindBuildingInfo(targetBuildingType);
		if (LFMasterData.Instance.isMaxBuildingLevel(buildingListV3Data))
		{
			return LevelupFailReason.alreadyMaxlevel;
		}
		int buildingLevel = 1;
		if (buildingListV3Data != null && buildingListV3Data.BuildingLevel != 0)
		{
			buildingLevel = buildingListV3Data.BuildingLevel;
		}
		LFDBbuilding_level buildingLevelData = LFMasterData.Instance.GetBuildingLevelData(buildingListV3Data.BuildingCode, buildingLevel);
		if (buildingLevelData == null)
		{
			return LevelupFailReason.levelDataNotexist;
		}
		if (Singleton<LFUserData>.Instance.WalletV2.Badge < buildingLevelData.upgrade_cost_count)
		{
			return LevelupFailReason.notEnoughBadge;
		}
		if (soulTreeLevel < buildingLevelData.rq_upgrade_soultreelv)
		{
			return LevelupFailReason.notEnoughSoulTreeLevel;
		}
		foreach (BuildingListV3DataSlot slot in buildingListV3Data.Slot)
		{
			if (!string.IsNullOrEmpty(slot.ProductEndDate))
			{
				if (G.LFGUtil.isTimeReached(slot.ProductEndDate))
				{
					return LevelupFailReason.getItem;
				}
				return LevelupFailReason.makingItem;
			}
		}
		return LevelupFailReason.levelupOkay;
	}

	/// <summary>
	/// Refreshes one building and any open soul-tree or building panel; the type must belong to a
	/// registered building.
	/// </summary>
	public static void refreshBuildingUI(BuildingType buildingType, bool refreshBuildingMesh = false)
	{
		LFBuilding lFBuilding = findBuildng(buildingType);
		lFBuilding.refresh(refreshBuildingMesh);
		LFPanelSoulTree lFPanelSoulTree = LFMainUIScene.FindOpenPanel<LFPanelSoulTree>();
		if (lFPanelSoulTree != null)
		{
			lFPanelSoulTree.refresh();
		}
		LFPanelBuilding lFPanelBuilding = LFMainUIScene.FindOpenPanel<LFPanelBuilding>();
		if (lFPanelBuilding != null)
		{
			lFPanelBuilding.refresh();
		}
	}

	/// <summary>
	/// Refreshes every registered building, then any open soul-tree or building panel.
	/// </summary>
	public static void refreshBuildingUI(bool refreshBuildingMesh = false)
	{
		foreach (LFBuilding building in buildings)
		{
			building.refresh(refreshBuildingMesh);
		}
		LFPanelSoulTree lFPanelSoulTree = LFMainUIScene.FindOpenPanel<LFPanelSoulTree>();
		if (lFPanelSoulTree != null)
		{
			lFPanelSoulTree.refresh();
		}
		LFPanelBuilding lFPanelBuilding = LFMainUIScene.FindOpenPanel<LFPanelBuilding>();
		if (lFPanelBuilding != null)
		{
			lFPanelBuilding.refresh();
		}
	}

	/// <summary>
	/// Only max level, soul-tree level and badge failures show a popup; every other reason,
	/// levelupOkay included, shows nothing.
	/// </summary>
	public static void showLevelupFailPopup(LevelupFailReason reason)
	{
		if (reason == LevelupFailReason.alreadyMaxlevel)
		{
			string message = LFMasterData.GetString("NotificationPopup_Levelup_MaxLevel_Text_Title");
			SingletonMonoBehaviour<LFPopupManager>.Instance.Popup(message, Popup.Type_Popup.Confirm, Popup.Type_Select.OK_Popup);
		}
		else if (reason == LevelupFailReason.notEnoughSoulTreeLevel)
		{
			string message2 = LFMasterData.GetString("NotificationPopup_Levelup_SoulTree_Text_Title");
			SingletonMonoBehaviour<LFPopupManager>.Instance.Popup(message2, Popup.Type_Popup.Confirm, Popup.Type_Select.OK_Popup);
		}
		else if (reason == LevelupFailReason.notEnoughBadge)
		{
			string message3 = LFMasterData.GetString("NotificationPopup_Levelup_Badge_Text_Title");
			SingletonMonoBehaviour<LFPopupManager>.Instance.Popup(message3, Popup.Type_Popup.Confirm, Popup.Type_Select.OK_Popup);
		}
	}
}
