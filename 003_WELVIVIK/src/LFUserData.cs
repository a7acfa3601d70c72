/*
 * Holds the signed-in player's server-side state (account and user indexes, auth token, wallet,
 * inventory, costumes, gifts, friends, buildings and missions) as a singleton, and sends the
 * player's REST calls through generated API clients run as coroutines on LFGameManager. Init
 * builds the clients from the server address. The login response attaches its token as an
 * Authorization key to each client, and the user list then supplies the userIdx that later user
 * requests send. Many requests park the caller's callbacks in per-request fields; the matching
 * OnReceive handler caches the response, fires the callback once and clears it, and failures
 * passed to OnReceiveError are routed by server error code. Setters for wallet, gifts and mission
 * data notify listener lists, and ticket counts are derived locally from extrapolated server time
 * and a charge start.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Text;
using IO.Swagger.V2.APIs;
using IO.Swagger.V2.Models;
using IO.Swagger.Client;

/// <summary>
/// Reached through Singleton&lt;LFUserData&gt;.Instance; the ticket methods near the end read
/// wallet and time state through that instance rather than through this.
/// </summary>
public class LFUserData : Singleton<LFUserData> {

	/// <summary>
	/// OnComplete carries no data because results are read back from the cached properties
	/// afterwards, while OnError receives the server's code and message strings as OnReceiveError
	/// extracts them.
	/// </summary>
	public delegate void OnComplete();
	public delegate void OnCompleteFriends(ResFriends resFriends);
	public delegate void OnCompleteGetGameResult(ResGameRewards res);
	public delegate void OnCompleteGetUserInfo(ResUserInfo res);
	public delegate void OnCompleteRecommendFriend(ResRecommendFriends resRecommendFriends);
	public delegate void OnEvent();
    public delegate void OnError(string code, string message);
	/// <summary>
	/// Listeners receive the wallet being replaced, so they can compare old and new amounts against
	/// the new WalletV2.
	/// </summary>
	public delegate void OnWalletEvent(WalletInfo prevInfo);

	/// <summary>
	/// Cache of other players' info keyed by UserIdx, filled by GetRecentUserInfo so that each
	/// player is fetched at most once per session.
	/// </summary>
	public Dictionary<int, UserInfo> recentUsers;
	private WalletInfo walletV2;
	private List<Gift> giftsV2;
	private ResEventMissionsData missionData;

	/// <summary>
	/// One client per server area. Each is built in Init from the same address and is given the
	/// login token in OnReceiveCyletixLoginV2, so a client added here needs both steps.
	/// </summary>
	private AccountApi accountApiV2;
	private CostumeApi costumeApiV2;
	private GiftboxApi giftboxApiV2;
	private BuildingApi buildingApiV2;
	private UserApi userApiV2;
	private ShopApi shopApiV2;
	private FriendsApi friendApiV2;
	private GameControllersApi gameControllerApiV2;
	private RankingApi rankingAipV2;
	private V3rankingApi rankingApiV3;
	private V3buildingApi buildingApiV3;
	private V3noticeApi noticeApiV3;
	private V3tutorialApi tutorialApiV3;
	private V3episodeApi episodeApiV3;
	private V3cheatApi cheatApiV3;
	private V3sceneApi sceneApiV3;
	private GameControllersApi gameControllersApi;
	private MissionApi missionApiV2;
	private InventoryApi inventoryApiV2;

	/// <summary>
	/// accountIdx comes from the login response, and userIdx comes from the user list or user info
	/// response. uuid is userIdx as a string and is also persisted under the "uuid" key.
	/// </summary>
	private string uuid;
	private int userIdx;
	private int accountIdx;

	/// <summary>
	/// Each slot holds the callback of one pending request kind. A second request of the same kind
	/// before the first answers replaces the first caller's callback, and the receive handler nulls
	/// the slot after calling it, so it fires at most once.
	/// </summary>
	private OnComplete onCompleteRegistUser;
	private OnComplete onCompleteRegistAndLoginGuest;
	private OnComplete onCompleteLogin;
	private OnComplete onCompleteLoginGuest;
	private OnComplete onCompleteLevelupCharacter;
	private OnComplete onCompleteLevelupCostume;
	private OnComplete onCompleteEquipCostume;
	private OnComplete onCompleteEvolCostume;
	private OnComplete onCompleteRequestFriend;
	private OnComplete onCompleteAcceptFriend;
	private OnComplete onCompleteDeleteFriend;
	private OnComplete onCompleteCancelFriendRequest;
	private OnComplete onCompleteRefuseFriendRequest;
	private OnComplete onCompleteChangeIcon;
	private OnCompleteFriends onCompleteFriends;
	private OnCompleteRecommendFriend onCompleteRecommendFriend;
	public OnComplete onCompleteChangeWallet;
	private OnCompleteGetUserInfo onCompleteGetUserInfo;
	private OnCompleteGetGameResult onCompleteGetGameResult;

	/// <summary>
	/// Error slots are read only by OnReceiveError, and only for the server codes its switch routes
	/// to them; other failures leave them in place.
	/// </summary>
	private OnError onErrorRegistUser;
	private OnError onErrorRegistGuest;
	private OnError onErrorLogin;
	private OnError onErrorLoginGuest;
	private OnError onErrorGetCharacter;
	private OnError onErrorLevelupCharacter;
	private OnError onErrorLevelupCostume;
	private OnError onErrorEquipCostume;
	private OnError onErrorEvolCostume;
	private OnError onErrorGacha;
	private OnError onErrorSearchFriend;
	private OnError onErrorRequestFriend;
	private OnError onErrorAcceptFriend;
	private OnError onErrorDeleteFriend;
	private OnError onErrorRecommendFriend;
	private OnError onErrorCancelFriendRequest;
	private OnError onErrorRefuseFriendRequest;
	private OnError onErrorChangeIcon;
	private OnError onErrorUserInfo;
	private OnError onErrorGetGameResult;

	private OnComplete onCompleteCyletixLogin;
	private OnComplete onCompleteGetUserList;
	private OnComplete onCompleteGetMyUserInfo;
	private OnComplete onCompleteRegisterUser;
	private OnComplete onCompleteGetInventory;
	private OnComplete onCompleteGetWallet;
	private OnComplete onCompleteGetCostumes;
	private OnComplete onCompleteGetFriends;
	private OnComplete onCompleteGetGiftBox;
	private OnComplete onCompleteGetUnlockedBuildings;
	private OnComplete onCompleteGetBuildingList;
	private OnComplete onCompleteNoticePopup;
	private OnComplete onCompleteGetMissionList;
	private OnComplete onCompleteGetMainSceneData;
	private onCompleted<ResPurchase> onCompletePurchase;
	private onCompleted<ResMission> onCompleteMissionReward;
	private OnComplete onCompleteGameTicketUse;

	private OnError onErrorMissionReward;
	private OnError onErrorCyletixLogin;
	private OnError onErrorGetUserList;
	private OnError onErrorGetMyInfo;
	private OnError onErrorRegisterUser;
	private OnError onErrorGetInventory;
	private OnError onErrorGetWallet;
	private OnError onErrorGetCostumes;
	private OnError onErrorGetFriends;
	private OnError onErrorGetGiftBox;
	private OnError onErrorPurchase;
	private OnError onErrorGetMissionList;
	private OnError onErrorGameTicketUse;

	private OnComplete onCompleteShowMeTheMoney;
	private OnComplete onCompleteTakeCostume;

	/// <summary>
	/// Setters walk these lists in order on every assignment; entries stay until callers remove
	/// them.
	/// </summary>
	public List<OnEvent> onChangeGift = new List<OnEvent>();
	public List<OnEvent> onChangeMissionData = new List<OnEvent>();
	public List<OnEvent> onReceiveGiftFail = new List<OnEvent>();
	/// <summary>
	/// Local copy of inventory counts with an equip flag per item, built by InitInGameItemByLobby
	/// in the same order as InventoryItems; CheckEquipInGameItem depends on that shared order.
	/// </summary>
	protected List<LFInGameItemInfo> ingameItemInfos = new List<LFInGameItemInfo>();

	/// <summary>
	/// Set from the login response and registered as the "Authorization" API key on every client.
	/// </summary>
	public string Token { get; private set; }

	public UserInfo UserInfoV2 { get; private set; }

	/// <summary>
	/// The setter swaps the field before notifying, so handlers see the new wallet through WalletV2
	/// and the old one through their argument. They run before OnReceiveGetWallet updates
	/// refreshTicketTime.
	/// </summary>
	public WalletInfo WalletV2 {
		get { return walletV2; }
		private set {
			WalletInfo prevInfo = walletV2;
			walletV2 = value;
			foreach(OnWalletEvent handler in onChangeWalletEvents){
				handler(prevInfo);
			}
		}
	}

	public List<CostumeInfo> CostumesV2 { get; private set; }

	/// <summary>
	/// Race code to that race's owned costumes. The seven keys are fixed by
	/// InitCostumeIndexByRaceCode and the lists are refilled on each costume response.
	/// </summary>
	public Dictionary<string, List<CostumeInfo>> CostumeIndexByRace { get; private set; }


	/// <summary>
	/// Assigning the gift list, even the same list, notifies every onChangeGift handler.
	/// </summary>
	public List<Gift> GiftsV2 {
		get { return giftsV2; }
		private set { 
			giftsV2 = value;
			foreach(OnEvent handler in onChangeGift){
				handler();
			}
		}
	}

	public Dictionary<string, BuildingUpdateInfo> UnlockedBuildings {set;get;}

	/// <summary>
	/// Keyed by building code. It is replaced wholesale by both the building list and main scene
	/// responses and stays null until one of them arrives.
	/// </summary>
	public Dictionary<string, BuildingListV3Data> BuildingList {set;get;}
	public List<NoticeV3DataTierReward> tierReward { set; get; }
	public List<NewCountV3DataNewCount> newCountList {set;get;}

	/// <summary>
	/// All three stay null until the first GetFriends response; each is keyed by UserIdx.
	/// </summary>
	public Dictionary<int, UserInfo> FriendsV2 { get; private set; }
	public Dictionary<int, UserInfo> ReceiveFriendsV2 { get; private set; }
	public Dictionary<int, UserInfo> RequestFriendsV2 { get; private set; }
	public List<InventoryItem> InventoryItems { get; private set; }
	/// <summary>
	/// The setter is public, so any assignment from outside also fires every onChangeMissionData
	/// handler.
	/// </summary>
	public ResEventMissionsData MissionData {
		get { return missionData; }
		set { 
			missionData = value;
			foreach(OnEvent handler in onChangeMissionData){
				handler();
			}
		}
	}
	public ResGameRewards GameRewardData { get; private set; }

	public List<OnWalletEvent> onChangeWalletEvents = new List<OnWalletEvent>();


	/// <summary>
	/// Becomes true only in OnReceiveGetMyUserInfoV2, after user info is cached, and false again on
	/// Logout or DidLoginFalse.
	/// </summary>
	[System.ComponentModel.DefaultValue(false)]
	public bool DidLogin { get; private set; }

	/// <summary>
	/// Server time as of the last GetTimes response. CurrentServerTime extrapolates from it using
	/// lastRefreshTime.
	/// </summary>
	private System.DateTime refreshServerTime;
	public System.DateTime refreshGachaTime;
	public System.DateTime refreshTicketTime;

	/// <summary>
	/// Time.realtimeSinceStartup at the moment the last server time arrived.
	/// </summary>
	private float lastRefreshTime;


	/// <summary>
	/// Must run before any request method because every client field is created here. The master
	/// data must already be loaded, because InitGameTicket reads settings from it.
	/// </summary>
	public void Init() {
		string url = LFGameManager.ServerManager.ApiServerAddress;
		Debug.Log(url);

		this.accountApiV2 = new AccountApi(url);
		this.userApiV2 = new UserApi(url);
		this.costumeApiV2 = new CostumeApi(url);
		this.buildingApiV2 = new BuildingApi(url);
		this.shopApiV2 = new ShopApi(url);
		this.friendApiV2 = new FriendsApi(url);
		this.missionApiV2 = new MissionApi(url);
		this.inventoryApiV2 = new InventoryApi(url);
		this.gameControllerApiV2 = new GameControllersApi(url);
		this.gameControllersApi = new GameControllersApi (url);
		this.giftboxApiV2 = new GiftboxApi (url);
		this.rankingAipV2 = new RankingApi (url);
		this.rankingApiV3 = new V3rankingApi (url);
		this.buildingApiV3 = new V3buildingApi (url);
		this.noticeApiV3 = new V3noticeApi (url);
		this.tutorialApiV3 = new V3tutorialApi (url);
		this.episodeApiV3 = new V3episodeApi (url);
		this.cheatApiV3 = new V3cheatApi (url);
		this.sceneApiV3 = new V3sceneApi (url);
		this.recentUsers = new Dictionary<int, UserInfo>();
		// Assigning through the property fires any onChangeMissionData handlers already
		// registered.
		this.MissionData = new ResEventMissionsData ();

		// The race index must exist before the first costume response, because
		// RefreshCostumeIndexByRaceCode clears and fills these lists rather than creating them.
		this.InitCostumeIndexByRaceCode ();
		this.InitGameTicket ();
	}

	/// <summary>
	/// Only accepted friends are searched; an unknown index, or a friend list not yet loaded, gives
	/// an empty string rather than null.
	/// </summary>
	public string GetNickname(int userIdx) {
		if (this.FriendsV2 == null)
			return string.Empty;

		if (this.FriendsV2.ContainsKey (userIdx))
			return this.FriendsV2 [userIdx].Nickname;
		else
			return string.Empty;
	}

	/// <summary>
	/// Refreshes the server clock and the gacha and ticket times that CurrentServerTime and the
	/// ticket counters read.
	/// </summary>
	public void GetTimes() {
		LFGameManager.Instance.StartCoroutine (this.userApiV2.GetTimesAsync (userIdx, this.OnReceiveGetTimes));
	}

	/// <summary>
	/// Builds the login body from the platform credentials plus device meta data. On success
	/// OnReceiveCyletixLoginV2 stores accountIdx and the token, which GetMyUserListV2 needs next.
	/// </summary>
	public void CyletixLoginV2(string npsn, string nptoken, OnComplete onComplete, OnError onError = null){
		this.onCompleteCyletixLogin = onComplete;
		this.onErrorCyletixLogin = onError;
		BodynexonMeta cyletixMeta = new BodynexonMeta ();
		// Ad id, country and language are filled only when a toy manager exists; otherwise those
		// meta fields keep their defaults.
		if (LFGameManager.Instance.toyManager != null) {
			cyletixMeta.Adid = LFGameManager.Instance.toyManager.adid;
			cyletixMeta.Countrycode = LFGameManager.Instance.toyManager.account.GetCountryLetterCode();
			cyletixMeta.Language = LFGameManager.Instance.toyManager.account.getLocale().ToString();
		}
		cyletixMeta.Appplayercode = string.Empty;
		cyletixMeta.Channeling = string.Empty;
		cyletixMeta.Marketid = "Google Play";
		cyletixMeta.Ostype = "Android";
		cyletixMeta.Osversion = SystemInfo.operatingSystem;

		Bodynexon body = new Bodynexon();
		body.NpSn = npsn;
		body.NpToken = nptoken;
		body.PlatformId = 1;
		body.Meta = cyletixMeta;
		LFGameManager.Instance.StartCoroutine (accountApiV2.CyletixAccountLoginAsync (body, OnReceiveCyletixLoginV2, OnReceiveError));
	}
	/// <summary>
	/// Needs accountIdx from a completed login. An empty user list opens the nickname popup and
	/// leaves this callback pending instead of calling it.
	/// </summary>
	public void GetMyUserListV2(OnComplete onComplete, OnError onError = null) {
		this.onCompleteGetUserList = onComplete;
		this.onErrorGetUserList = onError;
		Debug.Log ("GetMyUserList : " + this.accountIdx);
		LFGameManager.Instance.StartCoroutine (accountApiV2.GetUserListAsync (this.accountIdx, OnReceiveGetUserListV2, OnReceiveError));
	}
	/// <summary>
	/// Needs userIdx from the user list. The response also saves the uuid and sets DidLogin.
	/// </summary>
	public void GetMyUserInfoV2(OnComplete onComplete, OnError onError = null) {
		this.onCompleteGetMyUserInfo = onComplete;
		this.onErrorGetMyInfo = onError;
		LFGameManager.Instance.StartCoroutine (userApiV2.GetUserInfoAsync (this.userIdx, OnReceiveGetMyUserInfoV2, OnReceiveError));
	}
	/// <summary>
	/// Other players' info goes straight to the caller's typed callback and nothing is cached here;
	/// GetRecentUserInfo routes it into recentUsers.
	/// </summary>
	public void GetUserInfoV2(int targetIdx, IO.Swagger.Client.onCompleted<ResUserInfo> onComplete) {
		LFGameManager.Instance.StartCoroutine (userApiV2.GetUserInfoAsync (targetIdx, onComplete, OnReceiveError));
	}

	/// <summary>
	/// Shares OnReceiveGetMyUserInfoV2 with GetMyUserInfoV2, so a successful registration caches
	/// the new user, sets DidLogin and fires both pending callbacks. Duplicate-nickname and
	/// missing-user errors reach onErrorRegisterUser.
	/// </summary>
	public void RegisterUserV2(string nickName,  OnComplete onComplete, OnError onError) {
		this.onCompleteRegisterUser = onComplete;
		this.onErrorRegisterUser = onError;
		Bodynickname _nickname = new Bodynickname (nickName, this.accountIdx);
		LFGameManager.Instance.StartCoroutine (userApiV2.RegisterUserAsync (_nickname, OnReceiveGetMyUserInfoV2, OnReceiveError));
	}
	/// <summary>
	/// The null defaults let receive handlers refresh caches silently, but such a call also drops
	/// any callback a caller left pending for the same kind.
	/// </summary>
	public void GetInventory(OnComplete onComplete = null, OnError onError = null) {
		this.onCompleteGetInventory = onComplete;
		this.onErrorGetInventory = onError;
		LFGameManager.Instance.StartCoroutine (userApiV2.GetInventoryAsync (this.userIdx, OnReceiveGetInventory, OnReceiveError));
	}
	public void GetWallet(OnComplete onComplete = null, OnError onError = null) {
		this.onCompleteGetWallet = onComplete;
		this.onErrorGetWallet = onError;
		LFGameManager.Instance.StartCoroutine (userApiV2.GetWalletAsync (this.userIdx, OnReceiveGetWallet, OnReceiveError));
	}

	/// <summary>
	/// On success the costume list is replaced and the per-race index rebuilt before the callback
	/// runs.
	/// </summary>
	public void GetCostumes(OnComplete onComplete = null, OnError onError = null) {
		this.onCompleteGetCostumes = onComplete;
		this.onErrorGetCostumes = onError;
		LFGameManager.Instance.StartCoroutine (userApiV2.GetAllCostumesAsync (this.userIdx, OnReceiveGetCostumes, OnReceiveError));
	}

	/// <summary>
	/// Overload for another player: the caller gets the raw response, and neither CostumesV2 nor
	/// the race index changes.
	/// </summary>
	public void GetCostumes(int requestUserIdx, IO.Swagger.Client.onCompleted<ResGetCostumes> onComplete) {
		LFGameManager.Instance.StartCoroutine (userApiV2.GetAllCostumesAsync (requestUserIdx, onComplete, OnReceiveError));
	}

	public void GetFriends(OnComplete onComplete = null, OnError onError = null) {
		this.onCompleteGetFriends = onComplete;
		this.onErrorGetFriends = onError;
		LFGameManager.Instance.StartCoroutine (userApiV2.GetFriendsAsync (this.userIdx, OnReceiveGetFriends, OnReceiveError));
	}
	/// <summary>
	/// The reply replaces MissionData, which notifies mission listeners, and clears the pending
	/// error slot.
	/// </summary>
	public void GetMissionList(OnComplete onComplete, OnError onError = null) {
		this.onCompleteGetMissionList = onComplete;
		this.onErrorGetMissionList = onError;
		LFGameManager.Instance.StartCoroutine (userApiV2.GetMissionListAsync (this.userIdx, OnReceiveGetMissionList, OnReceiveError));
	}

	/// <summary>
	/// On success the inventory, gift box and wallet are refreshed according to where the rewards
	/// went, before this callback runs.
	/// </summary>
	public void GetRewardOfMission(int missionIdx, onCompleted<ResMission> onReceive, OnError onError = null) {
		onCompleteMissionReward = onReceive;
		onErrorMissionReward = onError;
		LFGameManager.Instance.StartCoroutine (
			missionApiV2.GetRewardOfMissionAsync (
				missionIdx, 
				this.userIdx, 
				OnReceiveRewardMission, 
				OnReceiveError));
	}

	/// <summary>
	/// Wraps one item code and amount in a single-entry consume body for the current user; on
	/// success the inventory is re-fetched.
	/// </summary>
	public void UseGameItem(string code, int count, OnComplete onReceive, OnError onError) {
		
		List<InventoryconsumeItems> items = new List<InventoryconsumeItems> ();
		InventoryconsumeItems item = new InventoryconsumeItems (
			code,
			count);

		items.Add (item);

		Bodyinventory body = new Bodyinventory (items, this.userIdx);

		onCompleteGameTicketUse = onReceive;
		onErrorGameTicketUse = onError;

		LFGameManager.Instance.StartCoroutine (
			inventoryApiV2.ConsumeGameItemsAsync (
				body,
				OnReceiveUseInventoryItem,
				OnReceiveError));
	}

	/// <summary>
	/// An empty list returns at once, and neither callback is called or stored.
	/// </summary>
	public void UseGameItems(List<InventoryconsumeItems> items, OnComplete onReceive, OnError onError) {

		if (items.Count <= 0) {
			return;
		}

		Bodyinventory body = new Bodyinventory (items, this.userIdx);

		onCompleteGameTicketUse = onReceive;
		onErrorGameTicketUse = onError;

		LFGameManager.Instance.StartCoroutine (
			inventoryApiV2.ConsumeGameItemsAsync (
				body,
				OnReceiveUseInventoryItem,
				OnReceiveError));
	}

	/// <summary>
	/// The five friend actions send the same body, with this user as Requester and the other player
	/// as Target. The caller gets the raw response and no cached friend list changes, so GetFriends
	/// is needed to refresh FriendsV2 and its companions.
	/// </summary>
	public void RequstFriend(int targetUserIdx, onCompleted<DefaultResponse> onReceive) {
		BodyfriendRequest body = new BodyfriendRequest ();
		body.Requester = this.userIdx;
		body.Target = targetUserIdx;
		LFGameManager.Instance.StartCoroutine (friendApiV2.RequestFriendAsync (body, onReceive, OnReceiveError));
	}

	public void DeleteRequstFriend(int targetUserIdx, onCompleted<DefaultResponse> onReceive) {
		BodyfriendRequest body = new BodyfriendRequest ();
		body.Requester = this.userIdx;
		body.Target = targetUserIdx;
		LFGameManager.Instance.StartCoroutine (friendApiV2.DeleteRequestedFriendAsync (body, onReceive, OnReceiveError));
	}

	public void AcceptRequstFriend(int targetUserIdx, onCompleted<DefaultResponse> onReceive) {
		BodyfriendRequest body = new BodyfriendRequest ();
		body.Requester = this.userIdx;
		body.Target = targetUserIdx;
		LFGameManager.Instance.StartCoroutine (friendApiV2.AcceptFriendAsync (body, onReceive, OnReceiveError));
	}


	public void RejectRequstFriend(int targetUserIdx, onCompleted<DefaultResponse> onReceive) {
		BodyfriendRequest body = new BodyfriendRequest ();
		body.Requester = this.userIdx;
		body.Target = targetUserIdx;
		LFGameManager.Instance.StartCoroutine (friendApiV2.RejectFriendAsync (body, onReceive, OnReceiveError));
	}

	public void DeleteFriend(int targetUserIdx, onCompleted<DefaultResponse> onReceive) {
		BodyfriendRequest body = new BodyfriendRequest ();
		body.Requester = this.userIdx;
		body.Target = targetUserIdx;
		LFGameManager.Instance.StartCoroutine(friendApiV2.DeleteAcceptedFriendAsync(body, onReceive, OnReceiveError));
	}

	/// <summary>
	/// The request sends this user's own index; recommendations go straight to the caller.
	/// </summary>
	public void GetRecommandFriends(int targetUserIdx, onCompleted<ResRecommendFriends> onReceive){
		LFGameManager.Instance.StartCoroutine (friendApiV2.GetRecommendFriendsAsync (this.userIdx, onReceive, OnReceiveError));
	}

	/// <summary>
	/// The success wrapper clears onErrorSearchFriend first, so a later empty-result error from
	/// another request does not reach this search's error handler.
	/// </summary>
	public void GetFriendByName(string nickname, onCompleted<ResUserInfo> onReceive, OnError onError = null){
		this.onErrorSearchFriend = onError;
		LFGameManager.Instance.StartCoroutine (friendApiV2.FindFriendByNameAsync (nickname, delegate (ResUserInfo response) {
			this.onErrorSearchFriend = null;
			onReceive (response);
		}, OnReceiveError));
	}

	/// <summary>
	/// The reply goes through the GiftsV2 setter, so gift listeners fire before this callback.
	/// </summary>
	public void GetGiftBox(OnComplete onComplete = null, OnError onError = null) {
		this.onCompleteGetGiftBox = onComplete;
		this.onErrorGetGiftBox = onError;
		LFGameManager.Instance.StartCoroutine (userApiV2.GetGiftboxAsync (this.userIdx, OnReceiveGetGiftBox, OnReceiveError));
	}

	/// <summary>
	/// The cached UserInfoV2 is not changed here; callers re-fetch user info to see the new icon.
	/// </summary>
	public void UpdateUserIcon(int iconId, onCompleted<DefaultResponse> onReceive) {
		LFGameManager.Instance.StartCoroutine (userApiV2.UpdateUserIconAsync (this.userIdx, iconId, onReceive, OnReceiveError));
	}

	/// <summary>
	/// Looks up by the enum name, so BuildingType member names must match the server's building
	/// codes. BuildingList must already be loaded by GetBuildingList or GetMainSceneData.
	/// </summary>
	public BuildingListV3Data FindBuildingInfo(BuildingType type)
	{
		BuildingListV3Data info = null;
		this.BuildingList.TryGetValue (type.ToString(), out info);
		return info;
	}

	/// <summary>
	/// OnReceivePurchase refreshes the caches touched by the rewards and always refreshes the
	/// wallet before this callback runs.
	/// </summary>
	public void Purchase(string productId, onCompleted<ResPurchase> onComplete, OnError onError) {
		this.onCompletePurchase = onComplete;
		this.onErrorPurchase = onError;
		LFGameManager.Instance.StartCoroutine (
			shopApiV2.PurchaseAsync (
				productId, 
				this.userIdx, 
				OnReceivePurchase, 
				OnReceiveError));
	}

	/// <summary>
	/// CostumesV2 and the race index keep the old equip flags until GetCostumes runs again.
	/// </summary>
	public void EquipCostume(string costumeCode, onCompleted<DefaultResponse> onReceive) {
		LFGameManager.Instance.StartCoroutine (
			costumeApiV2.EquipCostumeAsync (
				costumeCode, 
				this.userIdx, 
				onReceive, 
				OnReceiveError));
	}

	/// <summary>
	/// Gift claims pass the raw response through; GiftsV2 keeps the claimed gift until GetGiftBox
	/// is called again.
	/// </summary>
	public void GetRewardOfGiftbox(int giftIdx, onCompleted<ResGiftReward> onReceive) {
		LFGameManager.Instance.StartCoroutine (
			giftboxApiV2.GetRewardOfGiftboxAsync (
				this.userIdx,
				giftIdx,
				onReceive,
				OnReceiveError));
	}

	public void GetAllRewardOfGiftBox(onCompleted<DefaultResponse> onReceive) {
		LFGameManager.Instance.StartCoroutine (
			giftboxApiV2.GetAllRewardsOfGiftboxAsync (
				this.userIdx,
				onReceive,
				OnReceiveError));
	}

	/// <summary>
	/// The building calls below hand the server response straight to the caller and do not touch
	/// BuildingList.
	/// </summary>
	public void UnlockBuilding(string buildingCode, onCompleted<ResBuilding> onReceive) {
		LFGameManager.Instance.StartCoroutine (buildingApiV2.UnlockBuildingAsync (buildingCode, this.userIdx, onReceive, OnReceiveError));
	}

	public void GetBuildingInfo(int buildingIdx, onCompleted<ResBuildingUpdateInfo> onReceive) {
		LFGameManager.Instance.StartCoroutine (buildingApiV2.GetBuildingInfoAsync (buildingIdx, onReceive, OnReceiveError));
	}

	public void LevelUpBuilding(int buildingIdx, onCompleted<ResBuildingUpdateInfo> onReceive) {
		LFGameManager.Instance.StartCoroutine (buildingApiV2.LevelUpBuildingAsync(buildingIdx, onReceive, OnReceiveError));
	}

	public void LevelUpBuildingCompleted(int buildingIdx, string buildingLevelCode, onCompleted<ResProducedItem> onReceive) {
		LFGameManager.Instance.StartCoroutine (buildingApiV2.LevelUpBuildingCompletedAsync (buildingIdx, buildingLevelCode, onReceive, OnReceiveError));
	}

	public void FinishLevelUpBuilding(int buildingIdx, string buildingLevelCode, onCompleted<ResProducedItem> onReceive) {
		LFGameManager.Instance.StartCoroutine (buildingApiV2.FinishLevelUpBuildingAsync(buildingIdx, buildingLevelCode, onReceive, OnReceiveError));
	}

	public void ProduceItem(int buildingIdx, string itemCode, onCompleted<ResProducedItem> onReceive) {
		LFGameManager.Instance.StartCoroutine (buildingApiV2.ProduceItemAsync (buildingIdx, itemCode, onReceive, OnReceiveError));
	}

	public void GetProducingItemList(int buildingIdx, onCompleted<ResProducedItems> onReceive) {
		LFGameManager.Instance.StartCoroutine (buildingApiV2.GetProducingItemListAsync(buildingIdx, onReceive, OnReceiveError));
	}

	public void FinishItemProducing(int buildingIdx, string itemCode, onCompleted<ResProducedItem> onReceive) {
		LFGameManager.Instance.StartCoroutine (buildingApiV2.FinishItemProducingAsync (buildingIdx, itemCode, onReceive, OnReceiveError));
	}

	public void GetProducedItem(int buildingIdx, string itemCode, onCompleted<ResProducedItem> onReceive) {
		LFGameManager.Instance.StartCoroutine (buildingApiV2.GetProducedItemAsync(buildingIdx, itemCode, onReceive, OnReceiveError));
	}

	/// <summary>
	/// The reply rebuilds BuildingList from scratch, so entries missing from it disappear.
	/// </summary>
	public void GetBuildingList(OnComplete onComplete, OnError onError = null) {
		this.onCompleteGetBuildingList = onComplete;
		LFGameManager.Instance.StartCoroutine (buildingApiV3.GetBuildingListAsync (this.userIdx, OnReceiveBuildingList, OnReceiveError));
	}

	/// <summary>
	/// One call refreshes tier rewards, BuildingList and the new-item counts read by
	/// GetNewBadgeCount.
	/// </summary>
	public void GetMainSceneData(OnComplete onComplete, OnError onError = null) {
		this.onCompleteGetMainSceneData = onComplete;
		LFGameManager.Instance.StartCoroutine (sceneApiV3.GetMainSceneDataAsync(this.userIdx, OnReceiveMainSceneData, OnReceiveError));
	}

	/// <summary>
	/// The body is logged as JSON before sending, and the reply is kept in GameRewardData and then
	/// passed to this callback.
	/// </summary>
	public void GetGameResult(Bodygameresult.GameModeEnum mode, List<GameResultData> result, OnCompleteGetGameResult onReceive, OnError onError = null) {
		this.onCompleteGetGameResult = onReceive;
        this.onErrorGetGameResult = onError;
		Bodygameresult body = new Bodygameresult (mode, result);
		Debug.Log ("GetGameResult :" + body.ToJson ());
		LFGameManager.Instance.StartCoroutine (gameControllerApiV2.GameResultAsync (this.userIdx, body, OnReceiveGameResult, OnReceiveError));
	}
	/// <summary>
	/// Ranking, tutorial and episode calls send this user's index and hand responses straight to
	/// the caller.
	/// </summary>
	public void GetRanking(int seasonIdx, onCompleted<ResRanking> onReceive) {
		LFGameManager.Instance.StartCoroutine (rankingAipV2.GetRankingAsync (seasonIdx, userIdx, onReceive, OnReceiveError));
	}

	public void GetRewardOfPreviousRanking(int seasonIdx, onCompleted<DefaultResponse> onReceive) {
		LFGameManager.Instance.StartCoroutine (rankingAipV2.GetRewardOfPreviousRankingAsync (seasonIdx, userIdx, onReceive, OnReceiveError));
	}
	public void GetSeasonList(onCompleted<ResRankingSeasons> onReceive) {
		LFGameManager.Instance.StartCoroutine (rankingAipV2.GetSeasonListAsync (onReceive, OnReceiveError));
	}



	public void GetCurrentRanking(onCompleted<ResRankingV3> onReceive) {
		LFGameManager.Instance.StartCoroutine (rankingApiV3.GetCurrentRankingAsync (userIdx, onReceive, OnReceiveError));
	}

	public void GetPrevRanking(onCompleted<ResRankingV3> onReceive) {
		LFGameManager.Instance.StartCoroutine (rankingApiV3.GetPrevRankingAsync (userIdx, onReceive, OnReceiveError));
	}

	public void SaveTutorial(int val, onCompleted<ResTutorialV3> onReceive) {
		LFGameManager.Instance.StartCoroutine (tutorialApiV3.SaveTutorialAsync (userIdx, val, onReceive, OnReceiveError));
	}
	public void LoadTutorial(onCompleted<ResTutorialV3> onReceive) {
		LFGameManager.Instance.StartCoroutine (tutorialApiV3.LoadTutorialAsync (userIdx, onReceive, OnReceiveError));
	}

	public void GetEpisodeClearList(onCompleted<ResClearEpisodeListV3> onReceive) {
		LFGameManager.Instance.StartCoroutine (episodeApiV3.GetEpisodeClearListAsync (userIdx, onReceive, OnReceiveError));
	}





	void OnReceiveMessage(string msg)
	{
		Debug.Log (msg);
	}
	
	/// <summary>
	/// Removes only the persisted uuid and the login flag; Token, userIdx and the clients'
	/// Authorization keys are left as they are.
	/// </summary>
	public void Logout(OnComplete onComplete = null) {
		SecurityPlayerPrefs.DeleteKey ("uuid");

		this.DidLogin = false;

		this.uuid = null;
		if (onComplete != null)
			onComplete ();
	}

	public void DidLoginFalse() {
		this.DidLogin = false;
	}

	/// <summary>
	/// realtimeSinceStartup is unaffected by Time.timeScale, so the elapsed seconds keep pace with
	/// wall time.
	/// </summary>
	float TimeSinceLastRefresh { get{ return Time.realtimeSinceStartup - lastRefreshTime; } }

	/// <summary>
	/// Extrapolates without another request: if the server last reported 12:00:00 and 90 seconds
	/// have passed since then, this returns 12:01:30. Before any GetTimes reply it counts from
	/// DateTime's default value.
	/// </summary>
	public System.DateTime CurrentServerTime {
		get {
			return refreshServerTime.AddSeconds (this.TimeSinceLastRefresh);
		}
	}

	/// <summary>
	/// The receive moment is stored before parsing so that the extrapolation starts from this
	/// reply. GachaTime and TicketTime are parsed the same way, and a later wallet reply replaces
	/// refreshTicketTime.
	/// </summary>
	void OnReceiveGetTimes(ResTimes response) {
		Debug.Log (response.ToJson ());
		lastRefreshTime = Time.realtimeSinceStartup;
		refreshServerTime = System.DateTime.Parse (response.Data.ServerTime);
		refreshGachaTime = System.DateTime.Parse (response.Data.GachaTime);
		refreshTicketTime = System.DateTime.Parse (response.Data.TicketTime);
	}

	/// <summary>
	/// Stores the account and token, then registers the token on the shared default configuration
	/// and on each client before the caller continues to the user list.
	/// </summary>
	void OnReceiveCyletixLoginV2(ResAccount response){
		Debug.Log ("CyletixLogin : " + response.Data.AccountIdx);
		this.accountIdx = response.Data.AccountIdx;
		this.Token = response.Data.Token;
		Configuration.Default.AddApiKey ("Authorization", this.Token);
		accountApiV2.Configuration.AddApiKey ("Authorization", this.Token);
		userApiV2.Configuration.AddApiKey ("Authorization", this.Token);
		costumeApiV2.Configuration.AddApiKey ("Authorization", this.Token);
		buildingApiV2.Configuration.AddApiKey ("Authorization", this.Token);
		shopApiV2.Configuration.AddApiKey ("Authorization", this.Token);
		friendApiV2.Configuration.AddApiKey ("Authorization", this.Token);
		missionApiV2.Configuration.AddApiKey ("Authorization", this.Token);
		inventoryApiV2.Configuration.AddApiKey ("Authorization", this.Token);
		gameControllerApiV2.Configuration.AddApiKey ("Authorization", this.Token);
		gameControllersApi.Configuration.AddApiKey ("Authorization", this.Token);
		giftboxApiV2.Configuration.AddApiKey ("Authorization", this.Token);
		rankingAipV2.Configuration.AddApiKey ("Authorization", this.Token);
		rankingApiV3.Configuration.AddApiKey ("Authorization", this.Token);
		buildingApiV3.Configuration.AddApiKey ("Authorization", this.Token);
		noticeApiV3.Configuration.AddApiKey ("Authorization", this.Token);
		tutorialApiV3.Configuration.AddApiKey ("Authorization", this.Token);
		episodeApiV3.Configuration.AddApiKey ("Authorization", this.Token);
		cheatApiV3.Configuration.AddApiKey ("Authorization", this.Token);
		sceneApiV3.Configuration.AddApiKey ("Authorization", this.Token);

		if (this.onCompleteCyletixLogin != null) {
			this.onCompleteCyletixLogin ();
			this.onCompleteCyletixLogin = null;
		}
	}

	/// <summary>
	/// With no user on the account, the nickname popup opens and the pending callback stays stored.
	/// With one or more users, the first is taken as the active one.
	/// </summary>
	void OnReceiveGetUserListV2(ResUserList response) {
		Debug.Log (response.ToJson ());
		if (response.Data.Users.Count == 0)
		{
			LFGameManager.Instance.ShowNicknamePopup();
		}

		else
		{
			this.userIdx = response.Data.Users [0].UserIdx;

			

			if (this.onCompleteGetUserList != null) {
				this.onCompleteGetUserList ();
				this.onCompleteGetUserList = null;
			}
		}
	}

	/// <summary>
	/// Serves both user info and registration replies. It caches the user, persists its index as
	/// the uuid, fires both pending callbacks and sets DidLogin last, so DidLogin is still false
	/// while those callbacks run.
	/// </summary>
	void OnReceiveGetMyUserInfoV2(ResUserInfo response) {
		Debug.Log (response.ToJson ());
		this.UserInfoV2 = response.Data.User;
		this.uuid = response.Data.User.UserIdx.ToString ();
		this.SaveUuid (this.uuid);
		this.userIdx = response.Data.User.UserIdx;
		if (this.onCompleteGetMyUserInfo != null) {
			this.onCompleteGetMyUserInfo ();
			this.onCompleteGetMyUserInfo = null;
		}
		if (this.onCompleteRegisterUser != null) {
			this.onCompleteRegisterUser ();
			this.onCompleteRegisterUser = null;
		}
		this.DidLogin = true;
	}
	void OnReceiveGetInventory(ResInventory response) {
		Debug.Log (response.ToJson ());
		this.InventoryItems = response.Data;
		if (this.onCompleteGetInventory != null) {
			this.onCompleteGetInventory ();
			this.onCompleteGetInventory = null;
		}
	}

	/// <summary>
	/// The setter notifies wallet listeners first; the ticket charge start is then taken from the
	/// wallet, and it is the base for GetTicketCount and GetRemainTicketTime.
	/// </summary>
	void OnReceiveGetWallet(ResWallet response) {
		Debug.Log (response.ToJson ());
		this.WalletV2 = response.Data;
		this.refreshTicketTime = System.DateTime.Parse (this.WalletV2.TicketChargeStartedAt);
		if (this.onCompleteGetWallet != null) {
			this.onCompleteGetWallet ();
			this.onCompleteGetWallet = null;
		}
	}
	/// <summary>
	/// The race index is rebuilt before the callback, so callers can read GetCostumeListByRaceCode
	/// right away.
	/// </summary>
	void OnReceiveGetCostumes(ResGetCostumes response) {
		Debug.Log (response.ToJson ());
		this.CostumesV2 = response.Data;

		this.RefreshCostumeIndexByRaceCode ();

		if (this.onCompleteGetCostumes != null) {
			this.onCompleteGetCostumes ();
			this.onCompleteGetCostumes = null;
		}
	}
	void OnReceiveGetGiftBox(ResGiftboxes response) {
		Debug.Log (response.ToJson ());
		this.GiftsV2 = response.Data;
		if (this.onCompleteGetGiftBox != null) {
			this.onCompleteGetGiftBox ();
			this.onCompleteGetGiftBox = null;
		}
	}

	/// <summary>
	/// A later duplicate building code overwrites the earlier entry.
	/// </summary>
	void OnReceiveBuildingList(ResBuildingListV3 response) {
		Debug.Log (response.ToJson ());

		this.BuildingList = new Dictionary<string, BuildingListV3Data> ();
		foreach (BuildingListV3Data info in response.Data) {
			this.BuildingList [info.BuildingCode] = info;
		}

		if (this.onCompleteGetBuildingList != null) {
			this.onCompleteGetBuildingList ();
			this.onCompleteGetUnlockedBuildings = null;
		}
	}
	/// <summary>
	/// Replaces the same BuildingList the building list call fills, along with tier rewards and new
	/// counts.
	/// </summary>
	void OnReceiveMainSceneData(ResMainSceneV3 response) {
		Debug.Log (response.ToJson ());


		this.tierReward = response.Data.TierReward;

		this.BuildingList = new Dictionary<string, BuildingListV3Data> ();
		foreach (BuildingListV3Data info in response.Data.Buildings) {
			this.BuildingList [info.BuildingCode] = info;
		}

		this.newCountList = response.Data.NewCount;

		if (this.onCompleteGetMainSceneData != null) {
			this.onCompleteGetMainSceneData ();
			this.onCompleteGetMainSceneData = null;
		}
	}

	/// <summary>
	/// Each reward's Location decides which cache to refresh: rewards in giftbox and inventory
	/// trigger GetGiftBox and GetInventory once each, however many items they hold. Unknown
	/// locations trigger nothing extra.
	/// </summary>
	void OnReceivePurchase(ResPurchase response) {
		Debug.Log (response.ToJson ());


		bool inventoryReward = false;
		bool giftboxReward = false;
		bool rewardCostume = false;
		for (int i = 0; i < response.Data.Reward.Count; i++) {
			if (response.Data.Reward [i].Location == "giftbox") {
				giftboxReward = true;
			} else if (response.Data.Reward [i].Location == "inventory") {
				inventoryReward = true;
			} else if (response.Data.Reward [i].Location == "costume") {
				rewardCostume = true;
			}
		}
		if (inventoryReward)
			this.GetInventory (null, null);
		if (giftboxReward)
			this.GetGiftBox (null, null);
		if (rewardCostume)
			this.GetCostumes (null, null);
		
		// The wallet is always refreshed, since a purchase can spend currency even when no reward
		// lands in it.
		this.GetWallet (null, null);

		if (this.onCompletePurchase != null) {
			this.onCompletePurchase.Invoke (response);
			this.onCompletePurchase = null;
		}
	}

	/// <summary>
	/// Works like OnReceivePurchase but has no costume case. The pending error slot is cleared
	/// first so a later unrelated error is not reported as a reward failure.
	/// </summary>
	void OnReceiveRewardMission(ResMission mission) {
		this.onErrorMissionReward = null;
		
		bool inventoryReward = false;
		bool giftboxReward = false;
		for (int i = 0; i < mission.Data.Count; i++) {
			if (mission.Data [i].Location == "giftbox") {
				giftboxReward = true;
			} else if (mission.Data [i].Location == "inventory") {
				inventoryReward = true;
			}
		}

		if (inventoryReward)
			this.GetInventory (null, null);
		if (giftboxReward)
			this.GetGiftBox (null, null);
		this.GetWallet (null, null);

		if (this.onCompleteMissionReward != null) {
			this.onCompleteMissionReward (mission);
			this.onCompleteMissionReward = null;
		}
	}

	/// <summary>
	/// Re-fetches the inventory because the consume reply carries no updated amounts.
	/// </summary>
	void OnReceiveUseInventoryItem(DefaultResponse res) {
		this.GetInventory (null, null);
		Debug.Log ("OnReceiveUseInventoryItem" + res.ToJson ());
		if (this.onCompleteGameTicketUse != null) {
			this.onCompleteGameTicketUse ();
			this.onCompleteGameTicketUse = null;
		}
	}

	/// <summary>
	/// Each list is rebuilt in a new dictionary keyed by UserIdx, so removals on the server
	/// disappear locally, and a repeated index keeps its last entry.
	/// </summary>
	void OnReceiveGetFriends(ResFriends response) {
		Debug.Log (response.ToJson ());

		this.FriendsV2 = new Dictionary<int, UserInfo> ();
		foreach (FriendsRequest info in response.Data.Friends) {
			FriendsV2[info.UserInfo.UserIdx] = info.UserInfo;
		}

		this.ReceiveFriendsV2 = new Dictionary<int, UserInfo> ();
		foreach (FriendsRequest info in response.Data.Received) {
			ReceiveFriendsV2[info.UserInfo.UserIdx] = info.UserInfo;
		}

		this.RequestFriendsV2 = new Dictionary<int, UserInfo> ();
		foreach (FriendsRequest info in response.Data.Requested) {
			RequestFriendsV2[info.UserInfo.UserIdx] = info.UserInfo;
		}

		if (this.onCompleteGetFriends != null) {
			this.onCompleteGetFriends ();
			this.onCompleteGetFriends = null;
		}
	}

	void OnReceiveGetMissionList(ResEventMissions response) {
		Debug.Log (response.ToJson ());
		this.onErrorGetMissionList = null;
		this.MissionData = response.Data;

		if (this.onCompleteGetMissionList != null) {
			this.onCompleteGetMissionList ();
			this.onCompleteGetMissionList = null;
		}
	}

	/// <summary>
	/// Fills the cache used by GetRecentUserInfo, keyed by the returned user's index.
	/// </summary>
	void OnReceiveRecentUserInfo(ResUserInfo userInfo) {
		this.recentUsers [userInfo.Data.User.UserIdx] = userInfo.Data.User;

	}

	void OnReceiveGameResult(ResGameRewards reward) {
		GameRewardData = reward;
		if (this.onCompleteGetGameResult != null) {
			this.onCompleteGetGameResult (reward);
			this.onCompleteGetGameResult = null;
		}
	}


	/// <summary>
	/// Save flushes the value right away so the uuid survives an app exit.
	/// </summary>
	private void SaveUuid(string uuid) {
		SecurityPlayerPrefs.SetString ("uuid", uuid);
		SecurityPlayerPrefs.Save ();
	}

    /// <summary>
    /// Prefers the in-memory value and falls back to the persisted "uuid" key, caching whatever
    /// that returns.
    /// </summary>
    public string GetUuid() {
		if (!string.IsNullOrEmpty (this.uuid))
			return this.uuid;
		this.uuid = SecurityPlayerPrefs.GetString ("uuid");
		return this.uuid;
	}

	/// <summary>
	/// Text is turned into bytes with the given encoding, UTF-8 by default, and then Base64; "hi"
	/// becomes "aGk=". Base64Decoding reverses it, and both sides must use the same encoding.
	/// </summary>
	public static string Base64Encoding(string EncodingText, Encoding oEncoding = null) {
		if(oEncoding == null)
			oEncoding = System.Text.Encoding.UTF8;
		byte[] bytText = oEncoding.GetBytes(EncodingText);
		return System.Convert.ToBase64String(bytText);
	}

	public static string Base64Decoding(string DecodingText, Encoding oEncoding = null) {
		if(oEncoding == null)
			oEncoding = System.Text.Encoding.UTF8;
		byte[] bytText = System.Convert.FromBase64String(DecodingText);
		return oEncoding.GetString(bytText);
	}

	/// <summary>
	/// Common error path. It first releases the blocking panel, then for statuses 400, 404 and 500
	/// it parses the body as ApiError and dispatches on its numeric code; other statuses are only
	/// logged.
	/// </summary>
	private void OnReceiveError(ApiException error){
		LFPanelBlock.setActive (false, true);
		Debug.Log (Configuration.Default.BasePath);
		Debug.Log (string.Format ("{0} : {1}", error.ErrorCode, error.ErrorContent));
		if (error.ErrorCode == 500 || error.ErrorCode == 404 || error.ErrorCode == 400) {
			Debug.Log ("OnReceiveError - data");
			// The content is read as JSON whose code field is a numeric string; int.Parse turns it
			// into a LFAPIRESULTDEFINE value.
			var data = ((object)error.ErrorContent).ToString ();

			
			ApiError apiError = UnityEngine.JsonUtility.FromJson<ApiError> (data);

			LFAPIRESULTDEFINE errorCode = (LFAPIRESULTDEFINE)System.Int32.Parse (apiError.code);
			switch (errorCode) {
			// Text errors are shown as a toast whose text comes from master data under the key
			// "servererror_" plus the code, for example "servererror_11007".
			case LFAPIRESULTDEFINE.INVALID_CHARACTER:
			case LFAPIRESULTDEFINE.INVALID_WORD:
		{
					string code = string.Format("servererror_{0}", apiError.code);
					string message = LFMasterData.GetString(code);
					Debug.Log("servererror_11007" == code);
					LFSimpleToast.Show(message, 0f);
				}
				break;
			// A confirm popup explains the token error. On OK it logs out through the toy manager
			// when one exists; otherwise it clears the local login, loads StartScene and marks the
			// game as logged out.
			case LFAPIRESULTDEFINE.INVALID_TOKEN:
		{
					string code = string.Format("servererror_{0}", apiError.code);
					string message = LFMasterData.GetString(code);
					
					SingletonMonoBehaviour<LFPopupManager>.Instance.Popup((string)message, Popup.Type_Popup.Confirm, Popup.Type_Select.OK_Popup,
						(object[] args)=>{
						
						LFToyManager toymanager = LFGameManager.Instance.toyManager;
						if (toymanager != null)
						{
							toymanager.Logout();
						}
						else
						{
							this.Logout(null);
							UnityEngine.SceneManagement.SceneManager.LoadScene("StartScene");
							LFGameManager.Instance.isLogout = true;
						}

						return;
						}, null);
				}
				break;
                // Missing-user and duplicate-nickname errors go to every pending registration or
                // login error slot, each called once and then cleared.
                case LFAPIRESULTDEFINE.USER_NOT_EXIST:
			case LFAPIRESULTDEFINE.REGISTER_GUEST_DUPLICATED_NICK:
				if (this.onErrorRegisterUser != null) {
					this.onErrorRegisterUser (apiError.code, apiError.message);
					this.onErrorRegisterUser = null;
				}

				if (this.onErrorRegistUser != null) {
					this.onErrorRegistUser (apiError.code, apiError.message);
					this.onErrorRegistUser = null;
				}
				if (this.onErrorRegistGuest != null) {
					this.onErrorRegistGuest (apiError.code, apiError.message);
					this.onErrorRegistGuest = null;
				}
				if (this.onErrorLogin != null) {
					this.onErrorLogin (apiError.code, apiError.message);
					this.onErrorLogin = null;
				}
				if (this.onErrorLoginGuest != null) {
					this.onErrorLoginGuest (apiError.code, apiError.message);
					this.onErrorLoginGuest = null;
				}
				break;
                case LFAPIRESULTDEFINE.LEVEL_UP_COSTUME_HIGHER_THEN_CHARACTER_LEVEL_ERROR:
				if (this.onErrorLevelupCostume != null) {
					this.onErrorLevelupCostume (apiError.code, apiError.message);
					this.onErrorLevelupCostume = null;
				}
				break;
                // An empty result is treated as a failed friend search; GetFriendByName clears
                // this slot on success.
                case LFAPIRESULTDEFINE.SYSTEM_ERROR_EMPTY_RESULT:
				if (this.onErrorSearchFriend != null) {
					this.onErrorSearchFriend (apiError.code, apiError.message);
					this.onErrorSearchFriend = null;
				}
				break;
                // Auth errors are deliberately dropped here: no toast and no callback.
                case LFAPIRESULTDEFINE.INVALID_AUTH:
				break;
			// Gift claim failures notify every onReceiveGiftFail listener; the list is not
			// emptied, so listeners fire on each such error.
			case LFAPIRESULTDEFINE.ERROR_THERE_IS_NOT_ANY_GIFT:
			case LFAPIRESULTDEFINE.ERROR_ALREADY_OPEND_GIFT:
				if (this.onReceiveGiftFail != null) {
					foreach (OnEvent handler in this.onReceiveGiftFail) {
						handler ();
					}
				}
				break;
			// Pending login, registration, mission reward and mission list callbacks are also cleared here. A later
			// unrelated error would therefore not reach them again.
			default:

				{
					// Every other code shows a localized toast using the same "servererror_" key
					// pattern, and then reaches the pending slots below.
					string code = string.Format ("servererror_{0}", apiError.code);

					string message = LFMasterData.GetString(code);

					LFSimpleToast.Show(message, 0f);
				}
				if (this.onErrorMissionReward != null) {
					this.onErrorMissionReward (apiError.code, apiError.message);
					this.onErrorMissionReward = null;
				}
				if (this.onErrorGetMissionList != null) {
					this.onErrorGetMissionList (apiError.code, apiError.message);
					this.onErrorGetMissionList = null;
				}
				if (this.onErrorRegistUser != null) {
					this.onErrorRegistUser (apiError.code, apiError.message);
					this.onErrorRegistUser = null;
				}
				if (this.onErrorRegistGuest != null) {
					this.onErrorRegistGuest (apiError.code, apiError.message);
					this.onErrorRegistGuest = null;
				}
				if (this.onErrorLogin != null) {
					this.onErrorLogin (apiError.code, apiError.message);
					this.onErrorLogin = null;
				}
				if (this.onErrorLoginGuest != null) {
					this.onErrorLoginGuest (apiError.code, apiError.message);
					this.onErrorLoginGuest = null;
				}
				break;
			}
			Debug.Log (apiError.message);
		}
	}

	/// <summary>
	/// Returns true only for codes 10000, 20000 and 30000; every other value, including null, is
	/// false.
	/// </summary>
	private bool IsSuccess(int? code) {
		if (code.HasValue) {
			switch (code.Value) {
			case 30000:
			case 10000:
			case 20000:
				return true;
			case 10001:
				return false;
			case 10002:
				return false;
			case 11001:
				return false;
			case 20001:
				return false;
			case 20002:
				return false;
			case 30001:
				return false;
			case 30002:
				return false;
			case 30003:
				return false;
			case 31001:
				return false;
			case 31002:
				return false;
			case 31003:
				return false;
			case 31004:
				return false;
			default:
				return false;
			}
		}
		return false;
    }
	/// <summary>
	/// Resets the lobby copy from the cached inventory, with every item unequipped; InventoryItems
	/// must be loaded first.
	/// </summary>
	public void InitInGameItemByLobby(){

		ingameItemInfos.Clear ();

		for (int j = 0; j < this.InventoryItems.Count; j++) {
			LFInGameItemInfo ingameitem = new LFInGameItemInfo ();
			ingameitem.code = this.InventoryItems [j].ItemCode;
			ingameitem.count = this.InventoryItems [j].ItemAmount;
			ingameitem.isequip = false;
			ingameItemInfos.Add (ingameitem);
		}
	}

	/// <summary>
	/// Sends one unit of each equipped item to the server to be consumed. Index i reads both lists,
	/// so they must still be in the order InitInGameItemByLobby built.
	/// </summary>
	public void CheckEquipInGameItem(){

		List<InventoryconsumeItems> EquipItems = new List<InventoryconsumeItems>();
		for (int i = 0; i < this.ingameItemInfos.Count; i++) {

			// Items with no server stock are skipped even if flagged as equipped.
			if (InventoryItems [i].ItemAmount <= 0)
				continue;

			LFInGameItemInfo item = ingameItemInfos [i];
			
			if (item.isequip) {
				EquipItems.Add(new InventoryconsumeItems(item.code, 1));
			}
		}

		if (EquipItems.Count> 0) {
			// The call goes through the singleton with null callbacks, which also replaces any
			// pending consume callbacks.
			Singleton<LFUserData>.Instance.UseGameItems(EquipItems, null, null);
		}
	}

	/// <summary>
	/// Linear scan by code; it returns the first match, or null if InitInGameItemByLobby has not
	/// added the code.
	/// </summary>
	public LFInGameItemInfo GetInGameItemInfo(string code){

		for (int i = 0; i < ingameItemInfos.Count; i++) {
			if (ingameItemInfos [i].code == code) {
				return ingameItemInfos [i];
			}
		}
		return null;
	}

	/// <summary>
	/// Unknown codes and items with no local count are ignored, so nothing can be equipped without
	/// stock.
	/// </summary>
	public void EquipInGameItem(string code, bool isequip){

		var item = GetInGameItemInfo (code);

		if (item == null || item.count <= 0)
			return;

		item.isequip = isequip;
	}

	/// <summary>
	/// Only the local copy changes: the count drops by one and the item unequips. Calling it again
	/// before re-equipping does nothing.
	/// </summary>
	public void UsedInGameItem(string code){

		var item = GetInGameItemInfo (code);
		if (item == null || item.count <= 0 || item.isequip == false)
			return;

		item.count--;
		item.isequip = false;
	}
	/// <summary>
	/// True only for a known item with stock left that is currently equipped.
	/// </summary>
	public bool IsUseableInGameItem(string code){
		var item = GetInGameItemInfo (code);
		if (item == null || item.count <= 0 || item.isequip == false)
			return false;
		else
			return true;
	}

	/// <summary>
	/// Scales the amount by type: coin and upgradepoint are multiplied by 1000 (2 becomes 2000),
	/// while ruby and medal types, like unknown types, keep the value.
	/// </summary>
	public void ShowMeTheMoney(string type, int value, OnComplete onComplete) {
		this.onCompleteShowMeTheMoney = onComplete;

		switch (type) {
		case "coin":
			value *= 1000;
			break;
		case "ruby":
			break;
		case "upgradepoint":
			value *= 1000;
			break;
		case "medal_tier01":
		case "medal_tier02":
		case "medal_tier03":
			break;
		}
	}

	void OnErrorGamOverSurvival(ApiException error) {
		Debug.LogError ("RequestSurvivalOver Error:" + error.ToString ());
	}

	void OnErrorLog(ApiException error) {
	}

	/// <summary>
	/// Skips players already cached and the player's own index; otherwise the reply lands in
	/// recentUsers through OnReceiveRecentUserInfo.
	/// </summary>
	public void GetRecentUserInfo(int recentUserIdx) {
		if (this.recentUsers.ContainsKey (recentUserIdx) == true || recentUserIdx == userIdx)
			return;

		GetUserInfoV2 (recentUserIdx, OnReceiveRecentUserInfo);


    }

    /// <summary>
    /// Creates an empty list for each of the seven fixed race codes; only these keys are ever
    /// filled later.
    /// </summary>
    private void InitCostumeIndexByRaceCode() {
		string[] raceCode = new string[] {"lu", "kg", "pl", "pp", "my", "lk", "gi"};

		this.CostumeIndexByRace = new Dictionary<string, List<CostumeInfo>> ();
		for (int i = 0; i < raceCode.Length; i++) {

			List<CostumeInfo> list = new List<CostumeInfo> ();

			this.CostumeIndexByRace.Add (raceCode[i], list);


		}
	}

	/// <summary>
	/// Lists are cleared in place, so references held elsewhere see the new contents. Costumes
	/// without master data, or whose race is not one of the fixed codes, are left out.
	/// </summary>
	private void RefreshCostumeIndexByRaceCode() {
		foreach (var r in this.CostumeIndexByRace) {
			r.Value.Clear();
		}
		for (int i = 0; i < this.CostumesV2.Count; i++) {
			var m = LFMasterData.Instance.GetCostumeDataWithCostumeCode(this.CostumesV2[i].CostumeCode);
			if (m == null)
				continue;

			List<CostumeInfo> costumes = this.GetCostumeListByRaceCode(m.racecode);
			if (costumes == null)
				continue;

			costumes.Add(this.CostumesV2[i]);
		}
	}

	/// <summary>
	/// Returns the live list, or null for an unknown race code rather than an empty list.
	/// </summary>
	public List<CostumeInfo> GetCostumeListByRaceCode(string racecode) {
		if (!this.CostumeIndexByRace.ContainsKey (racecode))
			return null;
		
		return CostumeIndexByRace [racecode];
	}

	/// <summary>
	/// Needs CostumesV2 loaded; returns the first costume with that code or null.
	/// </summary>
	public CostumeInfo GetCostumeInfoByCode(string costumecode) {
		for (int i = 0; i < this.CostumesV2.Count; i++) {
			if (this.CostumesV2 [i].CostumeCode == costumecode) {
				return this.CostumesV2 [i];
			}
		}
		return null;
	}

	/// <summary>
	/// Returns the first equipped costume in that race's list, or null when there is none or the
	/// race is unknown.
	/// </summary>
	public CostumeInfo GetEquipCostumeByRaceCode(string racecode) {
		List<CostumeInfo> costumes = this.GetCostumeListByRaceCode (racecode);
		if (costumes == null || costumes.Count <= 0)
			return null;
		for (int i = 0; i < costumes.Count; i++) {
			if (costumes [i].Equiped)
				return costumes [i];
		}
		return null;
	}

	/// <summary>
	/// Out-of-range indexes, including negative ones, give null instead of throwing.
	/// </summary>
	public CostumeInfo GetCostumeByRaceCodeInIndex(string racecode, int index) {
		List<CostumeInfo> costumes = this.GetCostumeListByRaceCode (racecode);
		if (costumes == null || costumes.Count <= 0 || index < 0 || index >= costumes.Count)
			return null;
		
		return costumes [index];
	}

	public InventoryItem GetInventoryItemInfo(string code) {
		for (int i = 0; i < this.InventoryItems.Count; i++) {
			if (this.InventoryItems[i].ItemCode == code)
				return this.InventoryItems[i];
		}
		return null;
	}

	/// <summary>
	/// A missing item counts as zero, so callers need no null check.
	/// </summary>
	public int GetInventoryItemCount(string code) {
		InventoryItem info = this.GetInventoryItemInfo (code);
		if (info == null)
			return 0;
		return info.ItemAmount;
	}

	/// <summary>
	/// Reads the seconds needed to charge one ticket and the ticket cap from game settings; both
	/// feed the ticket methods below.
	/// </summary>
	void InitGameTicket() {
		this.ticketChargeTime = LFMasterData.Instance.GetGameSettingData ("ticketchargespd_sec");
		this.ticketMaxCount = LFMasterData.Instance.GetGameSettingData ("maxticket");
	}

	protected int ticketMaxCount;

	public int GetTicketMaxCount() {
		return this.ticketMaxCount;
	}

	protected int ticketChargeTime;

	/// <summary>
	/// Adds tickets charged since the charge start, capped at the maximum. Example: 3 tickets, a
	/// cap of 5, 600 seconds per ticket and 1500 seconds elapsed give min(5 - 3, 1500 / 600) = 2,
	/// so 5. A wallet already at or above the cap gets no increase.
	/// </summary>
	public int GetTicketCount() {
		int result = Singleton<LFUserData>.Instance.WalletV2.Ticket;
		int increase = 0;

		TimeSpan r = Singleton<LFUserData>.Instance.CurrentServerTime
			- Singleton<LFUserData>.Instance.refreshTicketTime;
		int sec = (int)r.TotalSeconds;

		if (sec > 0) {
			increase = Mathf.Min (this.ticketMaxCount - result, sec / this.ticketChargeTime);

			if (increase < 0)
				increase = 0;
		}

		return result + increase;
	}

	/// <summary>
	/// Seconds until the next ticket, or 0 when at the cap or when the charge start is not yet
	/// past. Example: 1500 seconds elapsed at 600 per ticket gives 600 - 1500 % 600 = 300.
	/// </summary>
	public int GetRemainTicketTime() {

		if (this.GetTicketCount () >= this.ticketMaxCount)
			return 0;

		TimeSpan r = Singleton<LFUserData>.Instance.CurrentServerTime
			- Singleton<LFUserData>.Instance.refreshTicketTime;

		int sec = (int)r.TotalSeconds;

		if (sec > 0)
			return this.ticketChargeTime - (sec % this.ticketChargeTime);
		else
			return 0;
	}

	/// <summary>
	/// Matches either a friend's nickname or their index as text, so "42" matches the friend with
	/// UserIdx 42; FriendsV2 must already be loaded.
	/// </summary>
	public bool IsFriend(string nicknameOrUuid) {
		foreach(UserInfo f in this.FriendsV2.Values) {
			if (f.Nickname.Equals (nicknameOrUuid))
				return true;

			if (f.UserIdx.ToString().Equals (nicknameOrUuid))
				return true;
		}
		return false;
	}

	/// <summary>
	/// Converts the cached user's tier key into a number through master data; user info must
	/// already be cached.
	/// </summary>
	public int GetTierByNumber() {
		return LFMasterData.GetTierNumberByKey (this.UserInfoV2.UserTier);
	}

	/// <summary>
	/// The cheat calls pass no error handler, and each success re-fetches the wallet so listeners
	/// see the new amounts.
	/// </summary>
	public void CheatBadge(int amount) {
		LFGameManager.Instance.StartCoroutine (this.cheatApiV3.CheatBadgeAmountAsync(this.userIdx, amount, this.OnReceiveCheat));
	} 
	public void CheatMaterion(int amount) {
		LFGameManager.Instance.StartCoroutine (this.cheatApiV3.CheatMaterionAmountAsync(this.userIdx, amount, this.OnReceiveCheat));
	} 
	public void CheatTicket(int amount) {
		LFGameManager.Instance.StartCoroutine (this.cheatApiV3.CheatTicketAmountAsync(this.userIdx, amount, this.OnReceiveCheat));
	}

	void OnReceiveCheat(DefaultResponse response) {
		this.GetWallet (null, null);
	}

	/// <summary>
	/// Matches the enum name against each entry's Type and returns the first count found; 0 when
	/// main scene data has not arrived or the type is absent.
	/// </summary>
	public int GetNewBadgeCount(BadgeType badgeType) {
		if (this.newCountList == null)
			return 0;
		
		string key = badgeType.ToString ();
		foreach (NewCountV3DataNewCount n in this.newCountList) {
			if (n.Type == key) {
				return n.Count;
			}
		}
		return 0;
	}
}
