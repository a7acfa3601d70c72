/*
 * Drives the lobby's main UI. On load it binds the matchmaking socket callbacks, applies the saved
 * audio settings and collects the panels under the "popup" child. Its Start coroutine then sends
 * users who have not logged in back to StartScene; for everyone else it sets up the wallet and
 * profile, lobby notices, queued tier-reward popups and the tutorial checks. Panels open and close
 * through static wrappers that forward to the single instance, which tracks open panels in a list;
 * when that list empties, camera blur turns off and a pending mission prompt may appear. It also
 * starts matchmaking after a ticket check, relays matching events to the matching popup, and hides
 * or restores the world and HUD around the gacha screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using LitJson;
using G;
using IO.Swagger.V2.Models;

public class LFMainUIScene : MonoBehaviour 
{
	/// <summary>
	/// Progress of the entry sequence in Start; showRankingPopup moves it to rankPopupOkay once
	/// every tier reward popup has been closed.
	/// </summary>
	public enum StartStatus
	{
		first,
		showTodayOkay,
		rankPopupOkay,
	}
	public LFMainUIUserProfile userProfile;
	public LFMainUISystemMenu systemMenu;
	public LFMainUIMainMenu mainMenu;
	public LFMainUIWallet panelWallet;
	private StartStatus startStatus;

	public LFGroupTooltip groupTooltip;
	public LFPopupMatching matchingPopup;
	/// <summary>
	/// Every LFPanelBase found under the "popup" child at Awake; openPanel searches only this list,
	/// so a panel elsewhere in the hierarchy cannot be opened through it.
	/// </summary>
	private List<LFPanelBase> panels = new List<LFPanelBase>();
	/// <summary>
	/// Panels currently open, in opening order; this list becoming empty is what triggers
	/// onClearPanel.
	/// </summary>
	private List<LFPanelBase> openedPanels = new List<LFPanelBase>();

	/// <summary>
	/// Set in Awake; every static panel helper dereferences it, so they cannot be used before this
	/// object has woken.
	/// </summary>
	public static LFMainUIScene instance = null;

	public GameObject                        objWorld;
	public GameObject                        objWorldCamera;
	public LFPanelUserInfo                   panelUserInfo;

	public UnityEngine.Audio.AudioMixerGroup audioMixerGroup;

	public LFPanelShop                       shopPanel;
	public LFPanelBuilding                   panelBuilding;

	public LFPopupRankingReward              popupRankingReward;

	public LFItemUseGuide itemUseGuide;

	public TweenPosition topLeftTween;
	public TweenPosition topRightTween;
	public TweenPosition bottomRightTween;

	void Awake()
	{
		instance = this;

		// Matchmaking is initialised before the socket delegates point at its handlers, so
		// matching-started, info-changed and cancel packets from here on go to the matchmaking
		// manager.
		LFMatchMakingManager.Instance.Init();
		LFSocketManager.Instance.onReceiveMatchingStarted     = new LFSocketManager.OnReceivePacket(LFMatchMakingManager.Instance.OnRecvMatchingStarted);
		LFSocketManager.Instance.onReceiveMatchingChangedInfo = new LFSocketManager.OnReceivePacket(LFMatchMakingManager.Instance.OnRecvMatchingInfoChanged);
		LFSocketManager.Instance.onReceiveMatchingCancel      = new LFSocketManager.OnReceivePacket(LFMatchMakingManager.Instance.OnRecvMatchingCanceled);

		if (matchingPopup != null)
		{
			matchingPopup.Init();
		}

		BGMOnOff(LFGameManager.Instance.GetBGMStatus());
		SFXOnOff(LFGameManager.Instance.GetSFXStatus());

		initializePanels();

		LFGameManager.Resource.ChangeFont();

	}

	IEnumerator Start ()
	{
		// A user who reaches this scene without logging in goes back to StartScene, and none of
		// the lobby setup runs, including the wallet listener registration in setupUI.
		if (!LFUserData.Instance.DidLogin)
		{
			SceneManager.LoadScene("StartScene");
			yield break;
		}

		startStatus = StartStatus.first;
		setupUI();

		var toyManager = LFGameManager.Instance.toyManager;
		if( toyManager != null )
		{
			toyManager.ShowNotice(null);

			if( toyManager.IsGuest() )
			{
				toyManager.RequestPlacement("GuestEnterLobby");
			}
			else
			{
				toyManager.RequestPlacement("EnterLobby1");
			}
		}

		startStatus = StartStatus.showTodayOkay;
		yield return new WaitUntil(() =>
			{
				return startStatus == StartStatus.showTodayOkay;
			});

		// Shows the tier reward popups one after another and continues only once the player has
		// dismissed each of them.
		yield return showRankingPopup();

		bool isTutorialStep = false;

		// A finished tutorial combat reopens the battle panel; otherwise the intro tutorial starts
		// if its step is not done yet. In both cases onClearPanel is skipped, so no mission prompt
		// appears over the tutorial.
		if (LFGameManager.Instance.tutorialCombatEnd)
		{
			OpenPanel<LFPanelBattle>( true );

			isTutorialStep = true;
		}
		else if (!LFTutorialManager.Instance.CheckStep(LFTutorialManager.TutorialStep.TutoIntro))
		{
			LFTutorialManager.Instance.IntroStart(null);

			isTutorialStep = true;
		}

		if( !isTutorialStep )
		{
			onClearPanel();
		}
	}

	IEnumerator showRankingPopup()
	{
		bool onClick = true;

		//show tierReward
		if (LFUserData.Instance.tierReward != null)
		{
			foreach (NoticeV3DataTierReward tierInfo in LFUserData.Instance.tierReward)
			{
				// onClick is captured by the popup's close callback; setting it false before
				// opening makes the WaitUntil hold until that popup reports it closed. With two
				// rewards queued, the second opens only after the first callback has run.
				onClick = false;
				popupRankingReward.open(tierInfo, () => { onClick = true; });
				yield return new WaitUntil(()=>onClick==true);
			}
			// Cleared after showing, so the same rewards are not shown again the next time this
			// runs.
			LFUserData.Instance.tierReward.Clear();
		}

		startStatus = StartStatus.rankPopupOkay;
	}

	void OnDestroy()
	{
		// Unregisters the wallet listener added in setupUI, so later wallet changes no longer call
		// back into this object.
		LFUserData.Instance.onChangeWalletEvents.Remove(RefreshWallet);
	}

	void setupUI ()
	{
		LFUserData.Instance.onChangeWalletEvents.Add(this.RefreshWallet);

		userProfile.Set();
		// Draws the wallet once right away, with null as the previous info, instead of waiting for
		// a change event.
		RefreshWallet(null);

		this.ShowMainUIPanel(true);
	}

	void initializePanels ()
	{
		// Only direct children of "popup" are scanned, because a Transform enumerates its
		// immediate children; children without an LFPanelBase are skipped.
		var root = transform.Find("popup");
		foreach (Transform child in root)
		{
			var panel = child.GetComponent<LFPanelBase>();
			if (panel != null)
			{
				panels.Add(panel);
			}
		}
	}

	public void RefreshWallet (WalletInfo prev)
	{
		panelWallet.RefreshWallet(prev);
	}

	public static T OpenPanelExclusive<T>(bool setBlur = true) where T : LFPanelBase
	{
		return instance.openPanelExclusive<T>(setBlur);
	}

	public static T OpenPanel<T>( bool setBlur = true) where T : LFPanelBase
	{
		return instance.openPanel<T>(setBlur);
	}

	public static void ClosePanel<T>() where T : LFPanelBase
	{
		instance.closePanel<T>();
	}

	public static void ClosePanel(LFPanelBase panelBase)
	{
		instance.closePanel(panelBase);
	}

	public static void CloseAllPanel()
	{
		instance.closeAllPanel();
	}

	public static T FindOpenPanel<T>() where T : LFPanelBase
	{
		return instance.findOpenPanel<T>();
	}

	/// <summary>
	/// Asking for a type that is already open returns that instance without calling onOpen again.
	/// Otherwise the first registered panel whose runtime type equals T exactly is added to
	/// openedPanels, opened and returned; subclasses do not match. It returns null when no such
	/// panel is registered.
	/// </summary>
	public T openPanel<T>(bool setBlur = true) where T : LFPanelBase
	{
		var src = this.findOpenPanel<T>();
		if (src != null)
		{
			return src;
		}
		else
		{
			foreach (var panel in this.panels)
			{
				if (panel.GetType() == typeof(T))
				{
					this.openedPanels.Add(panel);
					panel.onOpen();

					// The list was just added to, so blur follows the setBlur of the most recently
					// opened panel.
					if (this.openedPanels.Count > 0)
					{
						LFMainWorld.Instance.SetCameraBlur(setBlur);
					}

					return panel as T;
				}
			}
		}

		return null;
	}

	/// <summary>
	/// Closes the first open panel of exact type T and does nothing if none is open; returning
	/// right after Remove stops the foreach from continuing over the changed list.
	/// </summary>
	public void closePanel<T>() where T : LFPanelBase
	{
		foreach (var panel in this.openedPanels)
		{
			if (panel.GetType() == typeof(T))
			{
				panel.onClose();
				this.openedPanels.Remove(panel);

				if (this.openedPanels.Count == 0)
				{
					onClearPanel();
				}
				return;
			}
		}
	}

	/// <summary>
	/// Matches against all registered panels, not only the open ones, so a registered panel that is
	/// closed still gets onClose, and onClearPanel runs if nothing is open.
	/// </summary>
	public void closePanel(LFPanelBase panelBase)
	{
		foreach (var panel in this.panels)
		{
			if (panel == panelBase)
			{
				panel.onClose();
				this.openedPanels.Remove(panel);

				if (this.openedPanels.Count == 0)
				{
					onClearPanel();
				}
				return;
			}
		}
	}

	public void closeAllPanel()
	{
		foreach (var panel in this.openedPanels)
		{
			panel.onClose();
		}

		this.openedPanels.Clear();
		// Runs even when no panel was open.
		onClearPanel();
	}

	public T findOpenPanel<T>() where T : LFPanelBase
	{
		LFPanelBase src = this.openedPanels.Find((LFPanelBase panel) =>
		{
			return panel.GetType() == typeof(T);
		});

		return src as T;
	}

	/// <summary>
	/// Closes every open panel directly, without onClearPanel, so blur is not reset and no mission
	/// prompt appears before T opens.
	/// </summary>
	public T openPanelExclusive<T>(bool setBlur = true) where T : LFPanelBase
	{
		foreach (var panel in this.openedPanels)
		{
			panel.onClose();
		}

		this.openedPanels.Clear();

		return this.openPanel<T>(setBlur);
	}

	void onClearPanel()
	{
		LFMainWorld.Instance.SetCameraBlur(false);

		if (LFGameManager.Instance.needToShowMissionPopup == true)
		{
			// The flag is cleared before the yes/no popup opens, so when that popup later closes
			// and the list empties again, this branch is not taken a second time.
			LFGameManager.Instance.needToShowMissionPopup = false;

			LFPopupYesNo yesNo = OpenPanel<LFPopupYesNo>(false);
			string localizeText = LFMasterData.GetString("pu_evem_sc");
			// The callback ignores result and opens missions through the system menu.
			yesNo.Set(localizeText, result =>
			{
				instance.systemMenu.OnClickMission();
			}, null);
		}
	}

	public bool ShowMatchingPanel(LFGameManager.GameMode mode, string epcode = "ep1", EPISODEDIFFICULTY diff = EPISODEDIFFICULTY.normal)
	{
		// A grouped player who is not the group master cannot start matching.
		if (LFSocketManager.Instance.groupData.IsGrouping() && !LFSocketManager.Instance.groupData.iAmMaster)
		{
			return false;
		}

		// Only Story mode costs tickets. The cost comes from the episode and difficulty master
		// data, and a missing entry aborts the start. Example: difficulty_use_ticket 2 with 1
		// ticket owned shows the warning and returns false; with 2 or more tickets, matching
		// starts.
		bool needTicket = (mode == LFGameManager.GameMode.Story);
		int needTicketCount = 0;
		LFDBep_difficulty difficultyData = null;

		if (needTicket) // 스토리.
		{
			difficultyData = LFMasterData.Instance.GetEpisodeDifficultyData(epcode, diff);

			if (difficultyData == null)
			{
				return false;
			}

			needTicketCount = difficultyData.difficulty_use_ticket;
		}

		if (needTicket && LFUserData.Instance.GetTicketCount() < needTicketCount)
		{
			SingletonMonoBehaviour<LFPopupManager>.Instance.Popup(LFMasterData.GetString("Alertpopup_story_error1"), Popup.Type_Popup.Warning, Popup.Type_Select.OK_Popup);

			return false;
		}

		LFMatchMakingManager.Instance.ConnectSocketMatching(mode, epcode, diff);

		//show matching panel
		matchingPopup.OnStartMatching();
		ClosePanel<LFPanelBattle>();
		ClosePanel<LFPopupStartBattle>();

		return true;
	}


	public void OnReceiveGotoLobbyRes(string data)
	{
		Debug.LogWarning("OnReceiveGotoLobbyRes : " + data);
	}
	public void OnReceiveGotoLobby(string content)
	{
	}

	/// <summary>
	/// 매칭중일때 매칭 팝업에 메시지를 보낸다.
	/// </summary>
	/// <param name="key">메시지 종류를 나타내는 고유 키</param>
	/// <param name="errormsg">에러 메시지</param>
	public void SendMatchingMessage(string key, string errormsg = "")
	{
		if (matchingPopup == null)
		{
			return;
		}

		// Keys not listed here are ignored. A timeout takes the cancel path with no warning, while
		// the GoToStart error returns to StartScene once the warning is confirmed.
		switch (key)
		{
			case "OnStartMatching":
				matchingPopup.OnStartMatching();
				break;

			case "OnUpdateMatching":
				matchingPopup.OnUpdateMatching();
				break;

			case "OnEndMatching":
				matchingPopup.OnEndMatching();
				break;

			case "OnCancelMatching":
				matchingPopup.OnCancelMatching();
				break;

			case "OnStartMatchingError":
				matchingPopup.OnErrorMatching();
				SingletonMonoBehaviour<LFPopupManager>.Instance.Popup(errormsg, Popup.Type_Popup.Warning, Popup.Type_Select.OK_Popup);
				break;

			case "OnStartMatchingErrorGoToStart":
				matchingPopup.OnErrorMatching();
				SingletonMonoBehaviour<LFPopupManager>.Instance.Popup(errormsg, Popup.Type_Popup.Warning, Popup.Type_Select.OK_Popup, result =>
				{
					SceneManager.LoadScene("StartScene");
				});
				break;

			case "OnStartMatchingErrorTimeOut":
				matchingPopup.OnCancelMatching();
				break;
		}
	}

	/// <summary>
	/// Show main UI 에서 메인 UI 관련 컨텐츠 보이기 /감추기오
	/// </summary>
	/// <param name="isActive">true 보이기, false 감추기</param>
	public void ShowMainUIPanel(bool isActive)
	{
		// Hiding also closes the group tooltip. The corner HUD tweens play in reverse to show and
		// forward to hide, and every LFBuilding in the static list is activated or deactivated to
		// match.
		if (!isActive)
		{
			groupTooltip.Close();
		}

		if (isActive)
		{
			topLeftTween.PlayReverse();
			bottomRightTween.PlayReverse();
		}
		else
		{
			topLeftTween.PlayForward();
			bottomRightTween.PlayForward();
		}

		foreach (LFBuilding building in LFBuilding.buildings)
		{
			building.gameObject.SetActive(isActive);
		}
	}

	/// <summary>
	/// 건물 레벨업용 건물 팝업창을 보여준다.
	/// </summary>
	/// <param name="buildingType">건물 종류</param>
	public void ShowStructureUpgradePopup(BuildingType buildingType)
	{
		LFPopupStructureLevelup popupLevelup = OpenPanel<LFPopupStructureLevelup>();
		popupLevelup.setupLevelupUI(buildingType);
	}

	public void OpenGacha()
	{
		// Deactivating this GameObject also stops any coroutines running on this component, such
		// as a Start sequence that is still waiting.
		objWorld.SetActive(false);
		objWorldCamera.SetActive(false);

		this.gameObject.SetActive(false);

		ShowMainUIPanel(false);
	}

	public void CloseGacha()
	{
		objWorld.SetActive(true);
		objWorldCamera.SetActive(true);

		this.gameObject.SetActive(true);

		shopPanel.ShowPopup();
	}


	public void UpdateUserIcon(int number)
	{
		userProfile.UpdateUserIcon(number);

		// The user info panel is refreshed only while it is active.
		if (panelUserInfo.gameObject.GetActive())
			panelUserInfo.UpdateUserIcon(number);
	}

	public void BGMOnOff(bool isOn)
	{

		if (isOn)
		{
			Debug.Log("BGMOnOff - on");
			// These are exposed mixer parameters in decibels: 0 leaves the group at full level,
			// and -80 is the mixer's floor, which silences it.
			audioMixerGroup.audioMixer.SetFloat("BGM", 0);
		}
		else
		{
			audioMixerGroup.audioMixer.SetFloat("BGM", -80);
		}
	}

	public void SFXOnOff(bool isOn)
	{

		if (isOn)
		{
			Debug.Log("sfxOnOff - on");
			audioMixerGroup.audioMixer.SetFloat("SFXMaster", 0);
		}
		else
		{
			audioMixerGroup.audioMixer.SetFloat("SFXMaster", -80);
		}
	}

	public void NotiOnOff(bool isOn)
	{
	}
}
