/*
 * Drives the lobby through the game client against a test server: each test starts a server and a
 * new device, reaches the home screen, taps buttons, runs engine frames, then checks labels, open
 * panels and user data. The host lacks the home scene's menus, popups and panels, so a sceneLoaded
 * handler builds them by path with At and Inactive each time the main UI scene loads and wires
 * their fields. Once they exist, the handler calls the scene's private initializePanels by
 * reflection and stores the menus and the reward popup in fields the tests read. The constructor
 * registers the prefabs the lobby loads by path, and Dispose undoes the hook, resets the loop and
 * stops the server.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using WELVIVIK.Host;
using Xunit;

namespace WELVIVIK.Tests
{
	/// <summary>The lobby: the home screen after login and the panels it opens. The home scene
	/// gets the objects the example host leaves out (menus, popups, the panels under "popup") as the scene file holds
	/// them: added when the scene loads, before its Start, and its panel list taken again as its Awake takes it.</summary>
	public class LobbyTests : IDisposable
	{
		/// <summary>
		/// Started in the constructor and stopped in Dispose; xUnit makes a new instance for each
		/// test, so each test gets its own server.
		/// </summary>
		private readonly GameServer server;
		/// <summary>
		/// These four are set by OnSceneLoaded and are null until the home scene first loads; a
		/// later load of the scene replaces them with the new objects.
		/// </summary>
		private LFMainUIScene main;
		private LFMainUIMainMenu mainMenu;
		private LFMainUISystemMenu systemMenu;
		private LFPopupRankingReward rankingReward;

		public LobbyTests()
		{
			// The server runs before the device is made and before any scene loads, so reaching
			// home can talk to it.
			server = TestWorld.StartServer();
			TestWorld.NewDevice();
			// SceneManager.sceneLoaded is static, so this handler must be added before the first
			// home scene loads and removed in Dispose; otherwise it would keep firing in later
			// tests with this instance's fields.
			SceneManager.sceneLoaded += OnSceneLoaded;
			// Done before any test reaches home, since the lobby loads these resources by path
			// while it runs.
			RegisterPrefabs();
		}

		public void Dispose()
		{
			// Unhooked first, so nothing that happens while the loop is reset can run this
			// instance's handler.
			SceneManager.sceneLoaded -= OnSceneLoaded;
			EngineLoop.Reset();
			server.Stop();
		}

		private void Home()
		{
			// "Lobby" is the name that the profile label and the user info panel are later
			// expected to show.
			Assert.True(TestWorld.ReachHome("Lobby"));
		}

		private static void Tap(UIButton button)
		{
			// Calls the click handler directly and then runs one frame, so the UI changes that
			// follow a click are in place; replies from the server need Wait instead.
			button.OnClick();
			EngineLoop.RunFrame();
		}

		/// <summary>Runs frames until done, for at most five seconds: the server answers on its own thread.</summary>
		private static bool Wait(Func<bool> done)
		{
			// The deadline uses wall-clock time because the condition waits on the server's
			// thread, not on a count of frames.
			DateTime until = DateTime.Now.AddSeconds(5);
			// The condition is checked before the first frame, so nothing runs when it already
			// holds.
			while (!done() && DateTime.Now < until)
			{
				EngineLoop.RunFrame();
				// A short sleep gives the server thread time between frames.
				System.Threading.Thread.Sleep(1);
			}
			// Checked once more after the loop, so a condition met on the last frame before the
			// deadline still counts.
			return done();
		}

		[Fact]
		public void HomeScreenShowsProfileWalletTicketsAndBadges()
		{
			Home();
			Assert.Equal("Lobby", main.userProfile.transform.Find("user_name").GetComponent<UILabel>().text);
			// A new player starts with zero points and the first tier.
			Assert.Equal("0", main.userProfile.labelPoint.text);
			Assert.Equal(LFMasterData.Instance.playerTierData["ptier_01"].img_sprite, main.userProfile.sprTier.spriteName);
			Assert.Equal(MasterValues.StartMaterion.ToString(), main.panelWallet.labelCountMaterion.text);
			Assert.Equal(MasterValues.StartBadge.ToString(), main.panelWallet.labelCountBadge.text);
			// The ticket cap comes from the game settings, so this test does not depend on a fixed
			// number.
			int max = LFMasterData.Instance.GetGameSettingData("maxticket");
			Assert.Equal($"[FCDA31FF]{MasterValues.StartTicket}[-] / {max}", main.panelWallet.ticketControl.curCountLabel.text);
			// The refill timer shows only below the cap: if StartTicket equals max, the timer is
			// expected to be hidden.
			Assert.Equal(MasterValues.StartTicket < max, main.panelWallet.ticketControl.timerRoot.activeSelf);
			// The welcome gift lights the gift badge; no friend request is waiting.
			Assert.True(systemMenu.sprGiftNew.gameObject.activeSelf);
			// The friend badge stays off because no request is waiting.
			Assert.False(mainMenu.friendNewBadge.activeSelf);
		}

		[Fact]
		public void SeasonTierRewardPopsUpOnTheNextHomeScreen()
		{
			Home();
			// A won game, as the battle server records it with the player's token, puts the player in the season; the season ends.
			TestWorld.RecordWin(server);
			server.EndSeason();

			// The next start of the app: the returning player's home screen shows the season's reward, which the gift box holds.
			Assert.True(TestWorld.ReachHome(null));
			// The popup appears only once the server's answer arrives after loading, so the test
			// waits for it.
			Assert.True(Wait(() => rankingReward != null && rankingReward.gameObject.activeSelf));
			Assert.Equal(LFMasterData.GetString("Ranking_AlertPopup_Title2"), rankingReward.titleText.text);
			LFDBPlayertier tier = LFMasterData.Instance.playerTierData["ptier_01"];
			// The label is "x" plus the tier's reward count; a count of 50 reads "x50".
			Assert.Equal("x" + tier.season_reward_cnt, rankingReward.rewardCountLabel.text);
			Assert.Contains(LFUserData.Instance.GiftsV2, g => g.ItemCode == tier.season_reward_type && g.RewardAmount == tier.season_reward_cnt);
			// Tapping OK must hide the popup before the next home load.
			Tap(rankingReward.okayBtn);
			Assert.False(rankingReward.gameObject.activeSelf);

			// Back home later in the run, as the result screen's button takes the player: the reward was shown once and does not pop up again.
			LFGameManager.Instance.LoadingManager.LoadMainUIScene();
			// The wait ends once a tutorial script panel exists in the newly loaded scene.
			Assert.True(Wait(() => TestWorld.Find<LFTutorialScriptPanel>() != null));
			Assert.False(rankingReward.gameObject.activeSelf);
		}

		[Fact]
		public void CharacterPanelListsTheRaceCostumesAndEquipsOne()
		{
			Home();
			Tap(mainMenu.btnCharacter);
			// The lookup runs after the tap's frame, once the panel is open.
			LFPanelCharacter panel = LFMainUIScene.FindOpenPanel<LFPanelCharacter>();
			Assert.NotNull(panel);
			Transform frame = panel.transform.Find("frame");
			// The same two labels are read again after each tap, since the panel rewrites them in
			// place as the shown costume changes.
			UILabel name = frame.Find("header/name").GetComponent<UILabel>();
			UILabel equip = frame.Find("btn_equip/name").GetComponent<UILabel>();
			Assert.Equal(LFMasterData.GetString("costume_" + MasterValues.StartCostume + "_nm"), name.text);
			Assert.Equal(LFMasterData.GetString("Character_Button_Wearing"), equip.text);

			// One step right from the start costume shows the train costume, which is not worn
			// yet.
			Tap(frame.Find("box_character/arrow_right").GetComponent<UIButton>());
			Assert.Equal(LFMasterData.GetString("costume_" + MasterValues.StartTrainCostume + "_nm"), name.text);
			Assert.Equal(LFMasterData.GetString("Character_Button_Wear"), equip.text);

			Tap(frame.Find("btn_equip").GetComponent<UIButton>());
			// Equipping waits for the server; the frame that follows lets the panel redraw from
			// the new data.
			Assert.True(Wait(() => LFUserData.Instance.GetCostumeInfoByCode(MasterValues.StartTrainCostume).Equiped == true));
			EngineLoop.RunFrame();
			Assert.Equal(LFMasterData.GetString("costume_" + MasterValues.StartTrainCostume + "_nm"), name.text);
			Assert.Equal(LFMasterData.GetString("Character_Button_Wearing"), equip.text);
			// Wearing the train costume takes the start costume off, as both belong to one race.
			Assert.False(LFUserData.Instance.GetCostumeInfoByCode(MasterValues.StartCostume).Equiped == true);

			// A drawn costume of another race is worn by that race, and the first race keeps its own.
			Tap(frame.Find("btn_back").GetComponent<UIButton>());
			LFPanelShop shop = OpenShop();
			var (drawn, result) = Draw(shop);
			Tap(result.btnGoToShop);
			Tap(shop.btnClose);
			Tap(mainMenu.btnCharacter);
			// The race's index is its code's position among raceData keys; BuildCharacterPanel
			// names the grid children 0 to Count-1 in that order, so a race third in the table is
			// "character_select/grid/2".
			int race = LFMasterData.Instance.raceData.Keys.ToList().IndexOf(LFMasterData.Instance.costumeData[drawn].racecode);
			Tap(frame.Find("character_select/grid/" + race).GetComponent<UIButton>());
			Assert.Equal(LFMasterData.GetString("costume_" + drawn + "_nm"), name.text);
			Assert.Equal(LFMasterData.GetString("Character_Button_Wearing"), equip.text);
			Assert.True(LFUserData.Instance.GetCostumeInfoByCode(drawn).Equiped == true);
			// Each race keeps its own worn costume: the drawn one and the train costume are both
			// on.
			Assert.True(LFUserData.Instance.GetCostumeInfoByCode(MasterValues.StartTrainCostume).Equiped == true);

			// Wearing the first race's other costume again leaves the drawn one on.
			Tap(frame.Find("character_select/grid/" + LFMasterData.Instance.raceData.Keys.ToList().IndexOf(LFMasterData.Instance.costumeData[MasterValues.StartCostume].racecode)).GetComponent<UIButton>());
			// After selecting the first race, one step right shows the start costume, as the next
			// assertion requires.
			Tap(frame.Find("box_character/arrow_right").GetComponent<UIButton>());
			Assert.Equal(LFMasterData.GetString("costume_" + MasterValues.StartCostume + "_nm"), name.text);
			Tap(frame.Find("btn_equip").GetComponent<UIButton>());
			// Putting the start costume back on changes only its own race; the drawn costume stays
			// on.
			Assert.True(Wait(() => LFUserData.Instance.GetCostumeInfoByCode(MasterValues.StartCostume).Equiped == true));
			Assert.True(LFUserData.Instance.GetCostumeInfoByCode(drawn).Equiped == true);
		}

		private LFPanelShop OpenShop()
		{
			// The shop is looked up after the tap's frame, once it is open.
			Tap(mainMenu.btnShop);
			return LFMainUIScene.FindOpenPanel<LFPanelShop>();
		}

		/// <summary>The badge gacha's card, bought with yes; returns the drawn costume once the result shows it and the costumes are fetched again.</summary>
		private (string costume, LFPanelShopGachaResult result) Draw(LFPanelShop shop)
		{
			// The count before buying lets the wait below tell that the costume list was fetched
			// again.
			int owned = LFUserData.Instance.CostumesV2.Count;
			Tap(Card(shop).btnPurchase);
			Assert.True(shop.popupPurchase.gameObject.activeSelf);
			// The yes button of the purchase popup confirms the buy.
			Tap(shop.popupPurchase.transform.Find("frame/btn_yes").GetComponent<UIButton>());
			// The normal gacha's result panel, wired in BuildShop, shows the drawn costume.
			LFPanelShopGachaResult result = shop.sceneGacha.transform.Find("gacha_normal").GetComponent<LFAnimTriggerGacha>().gachaResult;
			// Both parts must hold: the title is filled in once the result shows, and the list
			// grows by one once the costumes are fetched again.
			Assert.True(Wait(() => result.labelTitle.text != "" && LFUserData.Instance.CostumesV2.Count == owned + 1));
			// Single throws on zero or several matches, so Draw fits only a player who owns no
			// gacha costume before the draw.
			return (LFUserData.Instance.CostumesV2.Select(c => c.CostumeCode).Single(c => MasterValues.GachaCostumes.Contains(c)), result);
		}

		private static LFItemShopGacha Card(LFPanelShop shop)
		{
			// Single throws if the badge gacha card is missing or listed twice.
			return shop.viewGacha.grid.GetComponentsInChildren<LFItemShopGacha>().Single(i => i.productId == "badgegacha_01");
		}

		[Fact]
		public void ShopGachaPurchaseShowsTheDrawnCostumeAndRefreshesTheWallet()
		{
			Home();
			LFPanelShop shop = OpenShop();
			Assert.NotNull(shop);
			// Holding a silver key, the badge gacha costs the key; the draw spends it and no badge.
			Assert.Equal("1", Card(shop).labelPrice.text);
			Assert.Equal("shop_gacha_silver_key", Card(shop).sprCoin.spriteName);
			var (drawn, result) = Draw(shop);
			Assert.Equal(LFMasterData.GetString(LFMasterData.Instance.costumeData[drawn].name), result.labelTitle.text);
			// The main UI is hidden while the gacha scene plays; the gacha scene sits beside the
			// UI root, so it stays visible.
			Assert.False(main.gameObject.activeSelf);
			// The key count drops only after the server's reply, so this waits; the badge label is
			// meant to stay at the start value.
			Assert.True(Wait(() => LFUserData.Instance.WalletV2.KeyNormal == 0));
			Assert.Equal(MasterValues.StartBadge.ToString(), main.panelWallet.labelCountBadge.text);

			// Back to the shop, the main UI returns and the gacha scene hides.
			Tap(result.btnGoToShop);
			Assert.True(main.gameObject.activeSelf);
			Assert.False(shop.sceneGacha.gameObject.activeSelf);
			Assert.True(shop.gameObject.activeSelf);

			// With no key left the card costs badges, and the next draw takes them.
			Tap(shop.btnClose);
			// Closing and reopening makes the card show its price again; the panel is the same
			// object, so the return value is not needed.
			OpenShop();
			Assert.Equal("10", Card(shop).labelPrice.text);
			Tap(Card(shop).btnPurchase);
			Tap(shop.popupPurchase.transform.Find("frame/btn_yes").GetComponent<UIButton>());
			// The draw takes 10 badges: a start of B badges should read B-10 once the wallet is
			// refreshed.
			Assert.True(Wait(() => main.panelWallet.labelCountBadge.text == (MasterValues.StartBadge - 10).ToString()));
		}

		[Fact]
		public void OwnProfileChangesTheUserIcon()
		{
			Home();
			// The party bar's own slot opens the tooltip; "my info" opens the profile.
			main.groupTooltip.Init(false, true, false, LFUserData.Instance.UserInfoV2.Uuid);
			Tap(main.groupTooltip.transform.Find("Btn1").GetComponent<UIButton>());
			LFPanelUserInfo panel = LFMainUIScene.FindOpenPanel<LFPanelUserInfo>();
			Assert.NotNull(panel);
			Transform info = panel.transform.Find("frame/box_top/item_user_info");
			Assert.Equal("Lobby", info.Find("user_name").GetComponent<UILabel>().text);
			UIButton change = panel.transform.Find("frame/box_top/btn_change_icon").GetComponent<UIButton>();
			Assert.True(change.gameObject.activeSelf);

			Tap(change);
			LFPopupChangeUserIcon popup = panel.transform.Find("popup_icon_change").GetComponent<LFPopupChangeUserIcon>();
			Assert.True(popup.gameObject.activeSelf);
			// One frame lets the popup set up its grid before a toggle is changed.
			EngineLoop.RunFrame();
			// The icon items are named by index in BuildUserInfo; setting the toggle fires
			// OnValueChangedIcon through its onChange.
			popup.grid.transform.Find("3").GetComponent<UIToggle>().value = true;
			Tap(popup.btnChoice);

			// The index 3 selects the sprite name the profile images should show.
			string icon = LFPopupChangeUserIcon.arrspriteName[3];
			UISprite profileIcon = main.userProfile.transform.Find("my_profile/img_char").GetComponent<UISprite>();
			Assert.True(Wait(() => profileIcon.spriteName == icon));
			Assert.Equal(icon, info.Find("bg_thumb/img_char").GetComponent<UISprite>().spriteName);
			bool fetched = false;
			int serverIcon = -1;
			// A fresh fetch from the server checks that the choice was saved there, as the index 3
			// rather than the sprite name.
			LFUserData.Instance.GetUserInfoV2(LFUserData.Instance.UserInfoV2.UserIdx, r => { serverIcon = r.Data.User.UserIcon; fetched = true; });
			Assert.True(Wait(() => fetched));
			Assert.Equal(3, serverIcon);
		}

		[Fact]
		public void GiftBoxClaimsAGiftAndRefreshes()
		{
			Home();
			Tap(systemMenu.btnGift);
			LFPanelGift panel = LFMainUIScene.FindOpenPanel<LFPanelGift>();
			Assert.NotNull(panel);
			// A new player's box holds one gift, the welcome gift, so Single finds it.
			LFItemGift gift = panel.grid.GetComponentsInChildren<LFItemGift>().Single();
			Assert.Equal(LFMasterData.GetString("item_materion_nm") + " x 500", gift.desc.text);

			Tap(gift.btnRecieve);
			// The box empties only after the server answers: the empty panel shows and no gift
			// item remains.
			Assert.True(Wait(() => panel.emptyPanel.activeSelf && panel.grid.GetComponentsInChildren<LFItemGift>().Length == 0));
			// The wallet's materion rises by the gift's 500.
			Assert.True(Wait(() => main.panelWallet.labelCountMaterion.text == (MasterValues.StartMaterion + 500).ToString()));
			Assert.False(systemMenu.sprGiftNew.gameObject.activeSelf);
		}

		[Fact]
		public void ClaimAllEmptiesTheBoxAndRefreshesTheWallet()
		{
			Home();
			Tap(systemMenu.btnGift);
			LFPanelGift panel = LFMainUIScene.FindOpenPanel<LFPanelGift>();
			Tap(panel.rewardAllBtn);
			// Claiming all shows an OK popup, and the box ends empty.
			Assert.True(Wait(() => TestWorld.Find<LFPopupOK>() != null && panel.emptyPanel.activeSelf));
			Assert.Equal(LFMasterData.GetString("Present_popup_ReceiveAll_able"), TestWorld.Find<LFPopupOK>().transform.Find("frame/text").GetComponent<UILabel>().text);
			Assert.True(Wait(() => main.panelWallet.labelCountMaterion.text == (MasterValues.StartMaterion + 500).ToString()));
		}

		[Fact]
		public void ClaimAllWithAnEmptyBoxIsRefused()
		{
			Home();
			Tap(systemMenu.btnGift);
			LFPanelGift panel = LFMainUIScene.FindOpenPanel<LFPanelGift>();
			// The single gift is claimed first, so the box is empty before claiming all.
			Tap(panel.grid.GetComponentsInChildren<LFItemGift>().Single().btnRecieve);
			Assert.True(Wait(() => panel.emptyPanel.activeSelf));

			// Claiming all with nothing to claim shows the "disable" message instead of the "able"
			// one.
			Tap(panel.rewardAllBtn);
			LFPopupOK ok = TestWorld.Find<LFPopupOK>();
			Assert.NotNull(ok);
			Assert.Equal(LFMasterData.GetString("Present_popup_ReceiveAll_disable"), ok.transform.Find("frame/text").GetComponent<UILabel>().text);
		}

		// ---- the home scene's objects beyond the host's, as the scene file holds them ----

		private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
		{
			// Other scenes are left alone; only the main UI scene gets the extra objects.
			if (scene.name != Scenes.MainUI)
				return;
			// The instance belongs to the scene that has just loaded, so each load rewires the new
			// objects.
			main = LFMainUIScene.instance;
			Transform ui = main.transform;
			// The panels go under "popup"; the menus, tooltip and reward popup go straight under
			// the UI root.
			Transform popup = ui.Find("popup");

			new GameObject("SoundManager").AddComponent<LFSoundManager>();
			main.objWorld = LFMainWorld.Instance.gameObject;
			main.objWorldCamera = LFMainWorld.Instance.mainCamera.gameObject;

			// The ticket control is made inactive so it wakes only after its fields below are set.
			LFMainUIWalletTicket ticket = Inactive<LFMainUIWalletTicket>(main.panelWallet.transform, "ticket");
			ticket.curCountLabel = At<UILabel>(ticket.transform, "label_count");
			ticket.maxImage = At<UISprite>(ticket.transform, "max").gameObject;
			ticket.timerRoot = At<Transform>(ticket.transform, "timer").gameObject;
			ticket.ticketTimeLabel = At<UILabel>(ticket.transform, "timer/label");
			main.panelWallet.ticketControl = ticket;
			// Each effect list holds objects named by index, so ("effect_badge", 7) gives
			// effect_badge0 to effect_badge6.
			main.panelWallet.badgeEffects = Effects(main.panelWallet.transform, "effect_badge", 7);
			main.panelWallet.materionEffects = Effects(main.panelWallet.transform, "effect_materion", 6);
			main.panelWallet.ticketEffects = Effects(main.panelWallet.transform, "effect_ticket", 6);
			// Activated only after it is fully wired and attached to the wallet.
			ticket.gameObject.SetActive(true);

			// The main menu follows the same order: inactive, wired, given to the scene, then
			// activated.
			mainMenu = Inactive<LFMainUIMainMenu>(ui, "main_menu");
			mainMenu.btnBattle = At<UIButton>(mainMenu.transform, "btn_battle");
			mainMenu.btnRanking = At<UIButton>(mainMenu.transform, "btn_ranking");
			mainMenu.btnCharacter = At<UIButton>(mainMenu.transform, "btn_character");
			mainMenu.btnShop = At<UIButton>(mainMenu.transform, "btn_shop");
			mainMenu.btnFriends = At<UIButton>(mainMenu.transform, "btn_friends");
			mainMenu.friendNewBadge = At<UISprite>(mainMenu.transform, "btn_friends/new").gameObject;
			main.mainMenu = mainMenu;
			mainMenu.gameObject.SetActive(true);

			systemMenu = Inactive<LFMainUISystemMenu>(ui, "system_menu");
			systemMenu.btnSetting = At<UIButton>(systemMenu.transform, "btn_setting");
			systemMenu.btnGift = At<UIButton>(systemMenu.transform, "btn_gift");
			systemMenu.btnMission = At<UIButton>(systemMenu.transform, "btn_mission");
			systemMenu.sprGiftNew = At<UISprite>(systemMenu.transform, "btn_gift/new");
			systemMenu.sprMissionNew = At<UISprite>(systemMenu.transform, "btn_mission/new");
			main.systemMenu = systemMenu;
			systemMenu.gameObject.SetActive(true);

			// The tooltip stays inactive here; a test sets it up with Init before using it.
			LFGroupTooltip tooltip = Inactive<LFGroupTooltip>(ui, "group_tooltip");
			// "" puts the UIButton on the tooltip's own object; the other calls create the
			// children the tooltip finds by name.
			At<UIButton>(tooltip.transform, "");
			At<UILabel>(tooltip.transform, "ID_name");
			At<UILabel>(tooltip.transform, "Btn1/Txt");
			At<UILabel>(tooltip.transform, "Btn2/Txt");
			At<UIButton>(tooltip.transform, "Btn1");
			At<UIButton>(tooltip.transform, "Btn2");
			main.groupTooltip = tooltip;

			// The reward popup stays inactive; the scene shows it when there is a season reward.
			rankingReward = Inactive<LFPopupRankingReward>(ui, "popup_ranking_reward");
			rankingReward.titleText = At<UILabel>(rankingReward.transform, "title");
			rankingReward.tierText = At<UILabel>(rankingReward.transform, "tier");
			rankingReward.tierIcon = At<UISprite>(rankingReward.transform, "tier_icon");
			rankingReward.rewardIcon = At<UISprite>(rankingReward.transform, "reward_icon");
			rankingReward.rewardCountLabel = At<UILabel>(rankingReward.transform, "reward_count");
			rankingReward.okayBtn = At<UIButton>(rankingReward.transform, "btn_ok");
			main.popupRankingReward = rankingReward;

			// All panels must exist before initializePanels runs, so the scene's panel list
			// includes them.
			BuildCharacterPanel(popup);
			main.shopPanel = BuildShop(popup, ui);
			main.panelUserInfo = BuildUserInfo(popup);
			BuildGiftPanel(popup);
			// The method is private, so it is reached by reflection; if the name did not match,
			// GetMethod would return null and Invoke would throw.
			typeof(LFMainUIScene).GetMethod("initializePanels", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(main, null);
		}

		/// <summary>The wallet's gain effects, one particle system a size.</summary>
		private static GameObject[] Effects(Transform wallet, string name, int count)
		{
			// Each effect is made or found by name and switched off, so no gain effect shows until
			// the wallet turns it on.
			return Enumerable.Range(0, count).Select(i =>
			{
				GameObject effect = At<ParticleSystem>(wallet, name + i).gameObject;
				effect.SetActive(false);
				return effect;
			}).ToArray();
		}

		private static void BuildCharacterPanel(Transform popup)
		{
			// The panel stays inactive until the character button opens it.
			LFPanelCharacter panel = Inactive<LFPanelCharacter>(popup, "panel_character");
			panel.gameObject.AddComponent<Animator>();
			Transform t = panel.transform;
			At<UIButton>(t, "frame/btn_back");
			At<UILabel>(t, "frame/title");
			At<UIButton>(t, "frame/box_character/arrow_left");
			At<UIButton>(t, "frame/box_character/arrow_right");
			At<UISprite>(t, "frame/box_character/emblem");
			At<UIGrid>(t, "frame/box_character/grid_page");
			At<UISprite>(t, "frame/box_character/page/page_on");
			// The page indicator is hidden from the start.
			t.Find("frame/box_character/page").gameObject.SetActive(false);
			At<UILabel>(t, "frame/header/name");
			// Five star sprites, star0 to star4, sit in the header table.
			for (int i = 0; i < 5; i++)
				At<UISprite>(t, "frame/header/table/star" + i);
			At<UITable>(t, "frame/header/table");
			// Each stat gets its three bars' labels, then the bars, then the costume progress bar
			// on the gauge.
			foreach (string stat in new[] { "hp", "attack", "critical" })
			{
				foreach (string bar in new[] { "down", "normal", "up" })
					At<UILabel>(t, "frame/stats/" + stat + "/guage/" + bar + "/text");
				foreach (string bar in new[] { "down", "normal", "up" })
					At<UIProgressBar>(t, "frame/stats/" + stat + "/guage/" + bar);
				At<LFCostumeProgressBar>(t, "frame/stats/" + stat + "/guage");
			}
			// Skill items 1 to 3 each link their skill button to their own speech box.
			for (int i = 1; i <= 3; i++)
			{
				At<UISprite>(t, "frame/stats/item_" + i + "/icon");
				LFSpeechBox box = At<LFSpeechBox>(t, "frame/stats/item_" + i + "/speech");
				box.labelTitle = At<UILabel>(box.transform, "title");
				box.labelDescription = At<UILabel>(box.transform, "desc");
				At<LFCostumeSkillButton>(t, "frame/stats/item_" + i).speechBox = box;
			}
			At<UIButton>(t, "frame/btn_equip");
			At<UILabel>(t, "frame/btn_equip/name");
			At<UIButton>(t, "frame/btn_charselect");
			At<UIGrid>(t, "frame/character_select/grid");
			// The race list: an icon a race, in the order of the race table.
			for (int i = 0; i < LFMasterData.Instance.raceData.Count; i++)
			{
				At<UISprite>(t, "frame/character_select/grid/" + i + "/img");
				At<UILabel>(t, "frame/character_select/grid/" + i + "/number");
				At<UIButton>(t, "frame/character_select/grid/" + i);
				At<LFCharacterListItem>(t, "frame/character_select/grid/" + i);
			}
			At<Transform>(t, "frame/RenderTextuerRoot");
			// The dim and pattern sprites sit at the panel's top level.
			panel.dimSprite = At<UISprite>(t, "dim");
			panel.patternSprite = At<UISprite>(t, "pattern");
		}

		private static LFPanelShop BuildShop(Transform popup, Transform ui)
		{
			LFPanelShop shop = Inactive<LFPanelShop>(popup, "panel_shop");
			Transform t = shop.transform;
			shop.animPanel = shop.gameObject.AddComponent<Animator>();
			shop.btnClose = At<UIButton>(t, "btn_close");
			shop.shopTab = At<LFPanelShopTab>(t, "tab");
			// The tab arrays hold four entries, paired by index with on0 to on3 and off0 to off3.
			shop.shopTab.tabOn = new GameObject[4];
			shop.shopTab.tabOff = new UIButton[4];
			for (int i = 0; i < 4; i++)
			{
				shop.shopTab.tabOn[i] = At<UISprite>(t, "tab/on" + i).gameObject;
				shop.shopTab.tabOff[i] = At<UIButton>(t, "tab/off" + i);
			}
			shop.viewGacha = ShopView<LFItemShopGacha>(t, "view_gacha");
			shop.viewTicket = ShopView<LFItemShopTicket>(t, "view_ticket");
			shop.viewBadge = ShopView<LFItemShopBadge>(t, "view_badge");
			shop.viewMaterion = At<Transform>(t, "view_materion").gameObject;
			// The purchase popup carries the yes and no buttons the tests tap.
			LFPopupYesNo yesNo = At<LFPopupYesNo>(t, "popup_purchase");
			yesNo.gameObject.AddComponent<Animator>();
			At<UILabel>(yesNo.transform, "frame/text");
			At<UIButton>(yesNo.transform, "frame/btn_yes");
			At<UIButton>(yesNo.transform, "frame/btn_no");
			shop.popupPurchase = yesNo;

			// The gacha scene sits under the UI root's parent, not under it, so it stays visible
			// while the main UI is hidden.
			LFSceneGacha gacha = Inactive<LFSceneGacha>(ui.parent, "scene_gacha");
			// Each gacha kind has its own result panel; Draw reads the one under gacha_normal.
			foreach (string kind in new[] { "gacha_free", "gacha_normal", "gacha_premium" })
			{
				LFAnimTriggerGacha trigger = At<LFAnimTriggerGacha>(gacha.transform, kind);
				trigger.gameObject.AddComponent<Animator>();
				trigger.gacha = gacha;
				LFPanelShopGachaResult result = trigger.gachaResult = At<LFPanelShopGachaResult>(trigger.transform, "result");
				result.sprItem = At<UISprite>(result.transform, "item");
				result.labelTitle = At<UILabel>(result.transform, "title");
				result.btnOpenGachaAgain = At<UIButton>(result.transform, "btn_again");
				result.btnGoToShop = At<UIButton>(result.transform, "btn_shop");
				result.costIconSprite = At<UISprite>(result.transform, "btn_again/cost_icon");
				result.costLabel = At<UILabel>(result.transform, "btn_again/cost");
				result.viewCostume = At<LFViewCostume>(result.transform, "costume");
				At<Transform>(result.transform, "costume/RenderTextuerRoot");
			}
			// The stat popup sits under the gacha scene at "UI Root/popup_character_stat".
			LFPopupCostumeStat stat = At<LFPopupCostumeStat>(gacha.transform, "UI Root/popup_character_stat");
			At<UIButton>(stat.transform, "frame/btn_ok");
			shop.sceneGacha = gacha;
			return shop;
		}

		private static LFScrollViewShop ShopView<T>(Transform shop, string name) where T : LFItemShopBase
		{
			LFScrollViewShop view = At<LFScrollViewShop>(shop, name);
			view.grid = At<UIGrid>(view.transform, "grid");
			// The view's single item is a template: wired, hidden, then stored as prefabItem.
			T item = At<T>(view.transform, "item");
			item.sprItem = At<UISprite>(item.transform, "icon");
			item.btnPurchase = At<UIButton>(item.transform, "btn_purchase");
			item.labelName = At<UILabel>(item.transform, "name");
			item.labelPrice = At<UILabel>(item.transform, "btn_purchase/price");
			item.objBonus = At<UISprite>(item.transform, "bonus").gameObject;
			item.labelPercentageBonus = At<UILabel>(item.transform, "bonus/percent");
			// Only gacha items get the coin sprite, timer and receive button.
			if (item is LFItemShopGacha gacha)
			{
				gacha.sprCoin = At<UISprite>(item.transform, "btn_purchase/coin");
				gacha.timer = At<Transform>(item.transform, "timer").gameObject;
				gacha.timerLabel = At<UILabel>(item.transform, "timer/label");
				gacha.receiveBtn = At<UIButton>(item.transform, "btn_receive");
			}
			item.gameObject.SetActive(false);
			view.prefabItem = item;
			return view;
		}

		private static LFPanelUserInfo BuildUserInfo(Transform popup)
		{
			LFPanelUserInfo panel = Inactive<LFPanelUserInfo>(popup, "panel_user_info");
			panel.gameObject.AddComponent<Animator>();
			Transform t = panel.transform;
			// All four top buttons are created, including the change-icon button the profile test
			// taps.
			foreach (string button in new[] { "frame/btn_close", "frame/box_top/btn_change_icon", "frame/box_top/btn_add", "frame/box_top/btn_delete" })
				At<UIButton>(t, button);
			At<UISprite>(t, "frame/box_top/item_user_info/bg_thumb/img_char");
			At<UISprite>(t, "frame/box_top/item_user_info/bg_tier/img_tier");
			At<UILabel>(t, "frame/box_top/item_user_info/bg_tier/score");
			At<UILabel>(t, "frame/box_top/item_user_info/user_name");
			At<LFItemUserInfoBasic>(t, "frame/box_top/item_user_info");
			At<UIGrid>(t, "frame/box_bottom/characters/Grid");
			At<LFViewCharacterList>(t, "frame/box_bottom/characters");

			LFPopupChangeUserIcon icons = Inactive<LFPopupChangeUserIcon>(t, "popup_icon_change");
			icons.gameObject.AddComponent<Animator>();
			icons.btnClose = At<UIButton>(icons.transform, "btn_close");
			icons.btnChoice = At<UIButton>(icons.transform, "btn_choice");
			icons.grid = At<UIGrid>(icons.transform, "grid");
			// One item per sprite name, each named by its index, so the test finds item "3" by
			// that name.
			for (int i = 0; i < LFPopupChangeUserIcon.arrspriteName.Length; i++)
			{
				LFPopupChangeUserIconItem item = At<LFPopupChangeUserIconItem>(icons.grid.transform, i.ToString());
				item.iconImage = At<UISprite>(item.transform, "icon");
				item.selectedImage = At<UISprite>(item.transform, "selected").gameObject;
				item.equipedImage = At<UISprite>(item.transform, "equiped").gameObject;
				UIToggle toggle = At<UIToggle>(item.transform, "");
				// Toggles that share group 1 switch one another off, so only one icon is selected
				// at a time.
				toggle.group = 1;
				// Each change calls OnValueChangedIcon on the popup by method name.
				toggle.onChange.Add(new EventDelegate(icons, "OnValueChangedIcon"));
			}
			return panel;
		}

		private static void BuildGiftPanel(Transform popup)
		{
			LFPanelGift panel = Inactive<LFPanelGift>(popup, "panel_gift");
			Transform t = panel.transform;
			panel.animOpenClose = panel.gameObject.AddComponent<Animator>();
			panel.btnClose = At<UIButton>(t, "btn_close");
			panel.rewardAllBtn = At<UIButton>(t, "btn_reward_all");
			panel.grid = At<UIGrid>(t, "grid");
			panel.emptyPanel = At<UISprite>(t, "empty").gameObject;
			// The gift item is a hidden template stored as giftItem.
			LFItemGift item = At<LFItemGift>(t, "item_gift");
			item.btnRecieve = At<UIButton>(item.transform, "btn_receive");
			item.icon = At<UISprite>(item.transform, "icon");
			item.count = At<UILabel>(item.transform, "count");
			item.desc = At<UILabel>(item.transform, "desc");
			item.remainTime = At<UILabel>(item.transform, "remain");
			item.title = At<UILabel>(item.transform, "title");
			item.gameObject.SetActive(false);
			panel.giftItem = item.gameObject;
		}

		/// <summary>Prefabs the lobby loads by path: the icon toast and the costume models of the preview.</summary>
		private static void RegisterPrefabs()
		{
			// Prefabs are kept inactive so their scripts do not wake when registered.
			GameObject toast = Prefab("IconToast");
			LFIconToast iconToast = toast.AddComponent<LFIconToast>();
			iconToast.icon = At<UISprite>(toast.transform, "icon");
			iconToast.count = At<UILabel>(toast.transform, "count");
			EngineLoop.RegisterResource("Prefabs/UI/Popup/IconToast", toast);

			// The costume codes the lobby shows are also their model resources (LFDBcostume.resource).
			foreach (string costume in new[] { MasterValues.StartCostume, MasterValues.StartTrainCostume }.Concat(MasterValues.GachaCostumes))
			{
				GameObject model = Prefab(costume);
				model.AddComponent<Animator>();
				model.AddComponent<LFPlayerAnimatorController>();
				// Each model is registered under "AssetBundle/Character/Pc/" plus its costume
				// code.
				EngineLoop.RegisterResource("AssetBundle/Character/Pc/" + costume, model);
			}
		}

		private static GameObject Prefab(string name)
		{
			GameObject go = new GameObject(name);
			// Left inactive so that nothing on it runs until it is used.
			go.SetActive(false);
			return go;
		}

		/// <summary>The component T on the object at the path under parent, made with its path when missing ("" is parent itself).</summary>
		private static T At<T>(Transform parent, string path) where T : Component
		{
			Transform t = parent;
			// An empty path returns a component on the parent itself.
			if (path != "")
				foreach (string part in path.Split('/'))
				{
					// Each path part is found or created in turn, so At<UILabel>(t, "frame/title")
					// makes frame and title when they are missing.
					Transform child = t.Find(part);
					if (child == null)
					{
						child = new GameObject(part).transform;
						// SetParent with false keeps the new child's local position at its default
						// under the parent.
						child.SetParent(t, false);
					}
					t = child;
				}
			// An existing component is reused, so calling At twice on the same path returns the
			// same object.
			return t.GetComponent<T>() ?? t.gameObject.AddComponent<T>();
		}

		/// <summary>A script on an inactive object: it wakes when activated, after its fields are set.</summary>
		private static T Inactive<T>(Transform parent, string name) where T : Component
		{
			GameObject go = new GameObject(name);
			// The object is switched off before the component is added, so its Awake waits until
			// the object is activated.
			go.SetActive(false);
			go.transform.SetParent(parent, false);
			return go.AddComponent<T>();
		}
	}
}
