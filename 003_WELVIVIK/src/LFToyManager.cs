/*
 * Connects the game to an account SDK and to Tapjoy ads. ConnectToy creates one listener per SDK
 * callback type, each bound to this manager. It then starts push, enters the SDK, requests the
 * advertising id and sets the Photon server. Account and listeners stay null until it runs. On
 * Tapjoy connect success, every named placement is stored in a dictionary and the request and
 * dismiss events are hooked. Launch, lobby and store placements form chains: a missing or
 * dismissed ad requests the next one.
 */
using WELVIVIK;
using System;
using System.Collections.Generic;
using TapjoyUnity;
using UnityEngine;

public class LFToyManager : MonoBehaviour
{
	/// <summary>
	/// Assigned from NPAccount.Instance in ConnectToy and null before that.
	/// </summary>
	public NPAccount account;

	private ToyEnterListener enterListener;

	private ToyLoginListener loginListener;

	private ToyUserInfoListener userInfoListener;

	private ToyLogoutListener logoutListener;

	private ToyBannerListener bannerListener;

	private ToyPromotionListener promotionListener;

	private ToyEndingBannerListener endingBannerListener;

	private ToyAccountListener accountListener;

	private ToyUnregisterListener unregisterListener;

	private ToyAccountBackupListener accountBackupListener;

	private ToyNotificationListener notificationListener;

	private ToyPlateListener plateListener;

	private ToyGetAdvertisingIdListener getAdvertisingIdListener;

	private ToyNoticeListener noticeListener;

	private NXPPushPolicies nxpPushPolicies;

	private const string SENDER_ID = "Your_Sender_ID";

	public Action onCloseNotice;

	private bool showToday;

	/// <summary>
	/// Set true only at the end of the Tapjoy connect-success handler.
	/// </summary>
	public bool connetTabjoy;

	/// <summary>
	/// Placements keyed by the exact name given to CreatPlacement, which RequestPlacement looks up.
	/// </summary>
	private Dictionary<string, TJPlacement> placements = new Dictionary<string, TJPlacement>();

	public string adid = string.Empty;

	private void Awake()
	{
		// FindObjectsOfType counts this instance too, so a count above one means another manager
		// exists, and this GameObject is destroyed.
		LFToyManager[] managers = UnityEngine.Object.FindObjectsOfType<LFToyManager>();
		if (managers != null && managers.Length > 1)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}

	public void ConnectTabjoy()
	{
		TapjoyUnity.Tapjoy.Connect();
		TapjoyUnity.Tapjoy.OnConnectSuccess += OnConnectSuccessHandler;
	}

	public void ConnectToy()
	{
		account = NPAccount.Instance;
		nxpPushPolicies = new NXPPushPolicies();
		// Create gives each listener a reference to this manager, so SDK results can call back
		// into it.
		enterListener = ToyListenerBase.Create<ToyEnterListener>(this);
		loginListener = ToyListenerBase.Create<ToyLoginListener>(this);
		userInfoListener = ToyListenerBase.Create<ToyUserInfoListener>(this);
		logoutListener = ToyListenerBase.Create<ToyLogoutListener>(this);
		bannerListener = ToyListenerBase.Create<ToyBannerListener>(this);
		promotionListener = ToyListenerBase.Create<ToyPromotionListener>(this);
		endingBannerListener = ToyListenerBase.Create<ToyEndingBannerListener>(this);
		accountListener = ToyListenerBase.Create<ToyAccountListener>(this);
		unregisterListener = ToyListenerBase.Create<ToyUnregisterListener>(this);
		accountBackupListener = ToyListenerBase.Create<ToyAccountBackupListener>(this);
		notificationListener = ToyListenerBase.Create<ToyNotificationListener>(this);
		plateListener = ToyListenerBase.Create<ToyPlateListener>(this);
		getAdvertisingIdListener = ToyListenerBase.Create<ToyGetAdvertisingIdListener>(this);
		noticeListener = ToyListenerBase.Create<ToyNoticeListener>(this);
		// These calls use account and the listeners created above, so they must stay after those
		// assignments.
		PushInit();
		EnterToy();
		GetAdvertisingId();
		LFGameManager.ServerManager.SetPhotonServer();
		UnityEngine.Debug.Log("toy enter");
	}

	private void OnRequestSuccess(TJPlacement placement)
	{
		// Content must be both available and ready to show; otherwise the next placement in the
		// chain is requested. Example: an empty App Launch1 leads to App Launch2, then App
		// Launch3, where the chain stops.
		if (placement.IsContentAvailable() && placement.IsContentReady())
		{
			placement.ShowContent();
			return;
		}
		if (placement.GetName() == "App Launch1")
		{
			RequestPlacement("App Launch2");
			return;
		}
		if (placement.GetName() == "App Launch2")
		{
			RequestPlacement("App Launch3");
			return;
		}
		if (placement.GetName() == "EnterLobby1")
		{
			RequestPlacement("EnterLobby2");
			return;
		}
		if (placement.GetName() == "EnterLobby2")
		{
			RequestPlacement("EnterLobby3");
			return;
		}
		// The store chain has two steps, so EnterStore2 ends it.
		if (placement.GetName() == "EnterStore1")
		{
			RequestPlacement("EnterStore2");
		}
	}

	private void OnContentDismiss(TJPlacement placement)
	{
		// Dismissing an ad advances the same chain, so App Launch1, 2 and 3 can show one after
		// another. Names outside the chains do nothing here.
		if (placement.GetName() == "App Launch1")
		{
			RequestPlacement("App Launch2");
		}
		else if (placement.GetName() == "App Launch2")
		{
			RequestPlacement("App Launch3");
		}
		else if (placement.GetName() == "EnterLobby1")
		{
			RequestPlacement("EnterLobby2");
		}
		else if (placement.GetName() == "EnterLobby2")
		{
			RequestPlacement("EnterLobby3");
		}
		else if (placement.GetName() == "EnterStore1")
		{
			RequestPlacement("EnterStore2");
		}
	}

	private void OnConnectSuccessHandler()
	{
		// All placements are created before App Launch1 is requested, because RequestPlacement
		// ignores names missing from the dictionary.
		CreatPlacement("App Launch1");
		CreatPlacement("App Launch2");
		CreatPlacement("App Launch3");
		CreatPlacement("EnterLobby1");
		CreatPlacement("EnterLobby2");
		CreatPlacement("EnterLobby3");
		CreatPlacement("GuestEnterLobby");
		CreatPlacement("EnterMyinfo");
		CreatPlacement("EnterStore1");
		CreatPlacement("EnterStore2");
		CreatPlacement("ExitStore");
		CreatPlacement("GuestEnterStore");
		CreatPlacement("EnterBattle");
		CreatPlacement("EnterStorymode");
		CreatPlacement("FailStorymode");
		CreatPlacement("EnterSurvival");
		CreatPlacement("FailSurvival");
		CreatPlacement("EnterTeambattle");
		CreatPlacement("FailTeambattle");
		CreatPlacement("EnterRanking");
		CreatPlacement("EnterCharacter");
		CreatPlacement("EnterFriend");
		CreatPlacement("EnterSoultree");
		CreatPlacement("EnterSetup");
		CreatPlacement("EnterMission");
		CreatPlacement("EnterPost");
		CreatPlacement("EnterGiftbox");
		CreatPlacement("NotEnoughTicket");
		CreatPlacement("NotEngoughMaterial");
		CreatPlacement("NotEnoughBadge");
		CreatPlacement("SoulTree_Levelup_2");
		CreatPlacement("SoulTree_Levelup_3");
		CreatPlacement("Build_MiyoShrine");
		// Names such as this one keep their inner space, so callers must pass exactly the same
		// string.
		CreatPlacement("MiyoShrine _Levelup_2");
		CreatPlacement("MiyoShrine _Levelup_3");
		CreatPlacement("Build_PalaLab");
		CreatPlacement("PalaLab_Levelup_2");
		CreatPlacement("PalaLab_Levelup_3");
		CreatPlacement("FailStory3times");
		CreatPlacement("FailTeambattle3times");
		CreatPlacement("FailSurvival3times");
		LFGameManager.Instance.SendFunnel("Early_01_AppLaunch");
		TJPlacement.OnRequestSuccess += OnRequestSuccess;
		TJPlacement.OnContentDismiss += OnContentDismiss;
		RequestPlacement("App Launch1");
		connetTabjoy = true;
	}

	private void CreatPlacement(string placementName)
	{
		TJPlacement placement = TJPlacement.CreatePlacement(placementName);
		// The indexer replaces an existing entry of the same name instead of throwing.
		placements[placementName] = placement;
	}

	public void RequestPlacement(string placementName)
	{
		TJPlacement placement;
		// Unknown names, and any request made before connect succeeds, do nothing.
		if (placements.TryGetValue(placementName, out placement))
		{
			placement.RequestContent();
		}
	}

	public void EnterToy()
	{
		UnityEngine.Debug.Log("entertoy");
		NPOptions options = new NPOptions();
		options.setNgsmEnabled(true);
		account.SetOptions(options);
		account.EnterToy(enterListener);
		int language = LFDataManager.systemInfo.GetLanguage();
		// A negative stored language means none is set, so it is derived from the locale: KO_KR 0,
		// ZH_TW 2, TH_TH 3, VI_VN 4, HI_IN or EN_IN 5, MS_MY 6, and anything else 1. Either value
		// is written back below.
		if (language < 0)
		{
			NPLocale locale = account.getLocale();
			UnityEngine.Debug.Log("$$$$$$$$$ : " + locale);
			switch (locale)
			{
			case NPLocale.KO_KR:
				language = 0;
				break;
			case NPLocale.ZH_TW:
				language = 2;
				break;
			case NPLocale.TH_TH:
				language = 3;
				break;
			case NPLocale.VI_VN:
				language = 4;
				break;
			case NPLocale.HI_IN:
			case NPLocale.EN_IN:
				language = 5;
				break;
			case NPLocale.MS_MY:
				language = 6;
				break;
			default:
				language = 1;
				break;
			}
		}
		LFDataManager.systemInfo.SetLanguage((LFSystemInfo.TypeLanguage)language);
	}

	public void AutoLogin()
	{
		// On Android the default list offers Facebook and Google Plus, but login starts with
		// Google Plus. iOS logs in as a guest, and other platforms do nothing.
		if (Application.platform == RuntimePlatform.Android)
		{
			LFGameManager.Instance.SendFunnel("Early_05_ToyLoginSelect");
			UnityEngine.Debug.Log("AutoLogin - show login");
			NPOptions options = new NPOptions();
			List<NPLoginType> loginTypes = new List<NPLoginType>();
			loginTypes.Add(NPLoginType.NPLoginTypeFaceBook);
			loginTypes.Add(NPLoginType.NPLoginTypeGooglePlus);
			options.DefaultLoginTypeList = loginTypes;
			account.SetOptions(options);
			account.Login(NPLoginType.NPLoginTypeGooglePlus, loginListener);
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			account.Login(NPLoginType.NPLoginTypeGuest, loginListener);
		}
	}

	public bool IsGuest()
	{
		return account.GetLoginType() == NPLoginType.NPLoginTypeGuest;
	}

	public void Login()
	{
		LFGameManager.Instance.SendFunnel("Early_05_ToyLoginSelect");
		UnityEngine.Debug.Log("Login - show login");
		NPOptions options = new NPOptions();
		List<NPLoginType> loginTypes = new List<NPLoginType>();
		loginTypes.Add(NPLoginType.NPLoginTypeFaceBook);
		loginTypes.Add(NPLoginType.NPLoginTypeGooglePlus);
		options.DefaultLoginTypeList = loginTypes;
		account.SetOptions(options);
		// Unlike AutoLogin, this call passes no login type.
		account.Login(loginListener);
	}

	public void GetUserInfo()
	{
		account.GetUserInfo(userInfoListener);
	}

	public void ShowAccountMenu()
	{
		account.ShowAccountMenu(accountListener);
	}

	public void Logout()
	{
		account.Logout(logoutListener);
	}

	public void Unregister()
	{
		account.UnregisterService(unregisterListener);
	}

	public void AccountBackup()
	{
		account.ShowDataBackup(accountBackupListener);
	}

	public void ShowBanner(string groupCode)
	{
		account.ShowBanner(groupCode, bannerListener);
	}

	public void ShowPromotion(string placementId)
	{
		account.GetPromotion(placementId, promotionListener);
	}

	public void GetAdvertisingId()
	{
		account.GetAdvertisingId(getAdvertisingIdListener);
	}

	public void ShowNotice(Action onCloseNoticeEvent)
	{
		// showToday is set on the first call and is not cleared in this class. Only that call
		// shows a notice and stores its callback; later callbacks are dropped.
		if (!showToday)
		{
			// Korean accounts get a web page through ShowWeb, and all others get the SDK notice
			// with noticeListener.
			if (account.getCountry() == NPCountry.Korea)
			{
				string url = string.Empty;
				string cafeUrl = "https://notice.example/NoticeList.nhn?search.clubid=0";
				account.ShowWeb(url, cafeUrl);
			}
			else
			{
				account.ShowNotice(noticeListener);
			}
			showToday = true;
			onCloseNotice = onCloseNoticeEvent;
		}
	}

	public void PushInit()
	{
		account.pushInit(notificationListener, SENDER_ID);
	}

	public void Update()
	{
		// Unity reports the Android back button as Escape, so releasing either one shows the
		// ending banner.
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			account.ShowEndingBanner(endingBannerListener);
		}
	}

	public void ShowPlate(int groupCode)
	{
		NPCSInfo info = new NPCSInfo();
		// ShowHelpCenter builds the same info, with the app version and a game serial key.
		info["gameVersion"] = Application.version;
		info["gameSN"] = "YOUR_GAME_SN";
		account.ShowPlate(groupCode, info, plateListener);
	}

	public void ShowHelpCenter()
	{
		NPCSInfo info = new NPCSInfo();
		info["gameVersion"] = Application.version;
		info["gameSN"] = "YOUR_GAME_SN";
		account.ShowHelpCenter(info);
	}

	public void ShowFAQ()
	{
		account.ShowFAQ();
	}

	public void ShowTerms()
	{
	}
}
