/*
 * Plays the lobby end to end against a live test server. Each test reaches the home screen through
 * the real start flow, then builds by hand the GameObject trees its menus and panels read, presses
 * their UIButtons, and pumps frames until the UI or the server shows the expected state. At,
 * Hidden and Panel create objects and components on demand, so building a panel comes down to
 * naming paths and assigning fields, and Panel reruns the scene's private initializePanels to
 * register each new panel. Other players, a new season or time passing are imitated with direct
 * HTTP calls under a seeded user's token, EndSeason, or the server's Offset clock. Every test
 * calls Home before using main, and Dispose resets the engine loop and stops the server.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using WELVIVIK.Host;
using Xunit;

namespace WELVIVIK.Tests
{
	/// <summary>The lobby's menus: the home screen after login, with the menus, panels and map
	/// buildings of MainUIScene that the host does not build made here (only the fields their scripts read).</summary>
	public class LobbyMenuTests : IDisposable
	{
		/// <summary>
		/// Started by the constructor; xUnit makes a new instance of the class for each test, so
		/// each test gets its own server, which Dispose stops.
		/// </summary>
		private readonly GameServer server;
		/// <summary>
		/// Used only by Call, which sends each request synchronously; disposed with the test.
		/// </summary>
		private readonly HttpClient http = new HttpClient();
		/// <summary>
		/// Set by Home from LFMainUIScene.instance. The menu and panel helpers hang their objects
		/// under its transform, so it must be set again after every relaunch of the app; the
		/// settings test reassigns it by hand after its own Program.Run.
		/// </summary>
		private LFMainUIScene main;

		public LobbyMenuTests()
		{
			server = TestWorld.StartServer();
			TestWorld.NewDevice();
		}

		public void Dispose()
		{
			// Tear-down in this order: engine loop first, then the server, then the HTTP client.
			EngineLoop.Reset();
			server.Stop();
			http.Dispose();
		}

		// ---- the home screen and the scene parts it lacks ----

		/// <summary>The start road to the home screen (as TestWorld.ReachHome), with the prefabs the lobby loads registered.</summary>
		private void Home(string nickname = "Lobby", Action prefabs = null)
		{
			// NewProcess gives a clean app state, so Home can be called again partway through a
			// test to stand for a relaunch; the soul tree and building tests do this after moving
			// the server clock.
			TestWorld.NewProcess();
			// Registered before LoadScene, so the path resolves when the lobby loads it. Prefab
			// keeps the template inactive, so its script does not wake on the template itself.
			GameObject block = Prefab("panel_block");
			block.AddComponent<LFPanelBlock>();
			At<UISprite>(block.transform, "Sprite");
			EngineLoop.RegisterResource("Prefabs/UI/Popup/panel_block", block);
			// Caller-supplied prefabs (buildings, tutorial) are registered at the same point,
			// before the scene starts.
			prefabs?.Invoke();
			SceneManager.LoadScene(Scenes.Logo);
			// The flow logs in with this nickname; once it returns true, LFMainUIScene.instance is
			// the live lobby.
			Assert.True(Program.Run(nickname));
			main = LFMainUIScene.instance;
			// The scene's sound manager, its sounds left out.
			new GameObject("SoundManager").AddComponent<LFSoundManager>();
			// The tooltip object stays inactive; only its component is wired to the scene field.
			main.groupTooltip = Hidden(main.transform, "group_tooltip").AddComponent<LFGroupTooltip>();
			// Six effect objects, effect_materion0 through effect_materion5, found or created
			// under the wallet panel and stored as a GameObject array.
			main.panelWallet.materionEffects = Enumerable.Range(0, 6).Select(i => At<ParticleSystem>(main.panelWallet.transform, "effect_materion" + i).gameObject).ToArray();
		}

		/// <summary>
		/// Templates start inactive, and Unity does not run Awake on components of an inactive
		/// object until it is activated, so scripts added to a template do not run early.
		/// </summary>
		private static GameObject Prefab(string name)
		{
			GameObject go = new GameObject(name);
			go.SetActive(false);
			return go;
		}

		/// <summary>The component at a path under root, making the objects and the component that are missing.</summary>
		private static T At<T>(Transform root, string path) where T : Component
		{
			// Walks the slash-separated path one direct child at a time. For example,
			// At<UILabel>(root, "reward/count") finds or makes "reward" under root, then "count"
			// under it, and returns the UILabel there.
			Transform t = root;
			foreach (string name in path.Split('/'))
			{
				Transform child = t.Find(name);
				if (child == null)
				{
					child = new GameObject(name).transform;
					// Parented with worldPositionStays false, so the new child keeps a default
					// local transform under its parent.
					child.SetParent(t, false);
				}
				t = child;
			}
			// An existing component of type T is reused, so repeated calls with one path and type
			// return the same component, and different types stack on one object, as
			// frame/tab_friend gets both a UISprite and a UIButton.
			return t.GetComponent<T>() ?? t.gameObject.AddComponent<T>();
		}

		/// <summary>An inactive object (its scripts wake when it is shown) under parent.</summary>
		private static GameObject Hidden(Transform parent, string name)
		{
			// Deactivated before parenting, so the object stays inactive even under an active
			// parent. The Animator is there because panels read their open/close animator from
			// this same object, as the mission and ranking panels do with
			// p.GetComponent<Animator>().
			GameObject go = new GameObject(name);
			go.SetActive(false);
			go.transform.SetParent(parent, false);
			go.AddComponent<Animator>();
			return go;
		}

		/// <summary>
		/// Builds the label and two buttons of a yes/no style popup at these paths. button moves
		/// the positive button; the tutorial present passes frame/btn_ok. The Animator is added
		/// only when absent, so an object made by Hidden keeps its single one.
		/// </summary>
		private static void YesNoParts(Transform popup, string button = "frame/btn_yes")
		{
			if (popup.GetComponent<Animator>() == null)
				popup.gameObject.AddComponent<Animator>();
			At<UILabel>(popup, "frame/text");
			At<UIButton>(popup, button);
			At<UIButton>(popup, "frame/btn_no");
		}

		/// <summary>A panel of the "popup" list, registered there as the scene's Awake does with the panels it holds.</summary>
		private T Panel<T>(string name, Action<T> build) where T : LFPanelBase
		{
			// Panels go under the scene's "popup" child and start inactive because of Hidden.
			Transform popups = main.transform.Find("popup");
			GameObject go = Hidden(popups, name);
			// build runs while the object is still inactive, so the panel's Awake only runs later,
			// when it is shown, by which point every field it reads is set.
			build?.Invoke(go.AddComponent<T>());
			// initializePanels is non-public, so it is called through reflection; rerunning it
			// after each panel is added puts that panel in the scene's list. SoulTree and
			// BuildingPanels call Panel several times, each time rerunning it.
			typeof(LFMainUIScene).GetMethod("initializePanels", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(main, null);
			return go.GetComponent<T>();
		}

		private LFMainUISystemMenu SystemMenu()
		{
			// Built inactive, then every button and badge is assigned before the menu is shown.
			GameObject go = Hidden(main.transform, "system_menu");
			LFMainUISystemMenu menu = go.AddComponent<LFMainUISystemMenu>();
			menu.btnSetting = At<UIButton>(go.transform, "btn_setting");
			menu.btnGift = At<UIButton>(go.transform, "btn_gift");
			menu.btnMission = At<UIButton>(go.transform, "btn_mission");
			menu.sprGiftNew = At<UISprite>(go.transform, "gift_new");
			menu.sprMissionNew = At<UISprite>(go.transform, "mission_new");
			// Activated only after every field is set, since Awake and OnEnable run at
			// SetActive(true); assigning main.systemMenu links the scene to this menu.
			go.SetActive(true);
			return main.systemMenu = menu;
		}

		private LFMainUIMainMenu MainMenu(LFPanelFriends friends = null)
		{
			// Same pattern as SystemMenu: wire fields on an inactive object, then activate.
			GameObject go = Hidden(main.transform, "main_menu");
			LFMainUIMainMenu menu = go.AddComponent<LFMainUIMainMenu>();
			menu.btnBattle = At<UIButton>(go.transform, "btn_battle");
			menu.btnRanking = At<UIButton>(go.transform, "btn_ranking");
			menu.btnCharacter = At<UIButton>(go.transform, "btn_character");
			menu.btnShop = At<UIButton>(go.transform, "btn_shop");
			menu.btnFriends = At<UIButton>(go.transform, "btn_friends");
			menu.friendNewBadge = At<UISprite>(go.transform, "friend_new").gameObject;
			// Only the friends test passes a real panel here; in the other tests panelFriends
			// stays null.
			menu.panelFriends = friends;
			go.SetActive(true);
			return main.mainMenu = menu;
		}

		/// <summary>Frames until done, then one more so the scripts just shown have run Start.</summary>
		private bool Run(Func<bool> done, int frames = 300)
		{
			// Pumps frames until done holds or the frame budget runs out, then one more frame so
			// components activated on the last frame run Start. The RunUntil result is returned,
			// so a timeout shows up as a failed Assert.True at the call site.
			bool ok = Program.RunUntil(done, frames);
			EngineLoop.RunFrame();
			return ok;
		}

		// ---- the server, as other players and the calendar change it ----

		private JToken Call(string method, string path, string token, object body = null)
		{
			// Sends one request with the token as the raw Authorization header;
			// TryAddWithoutValidation stores it as given, with no scheme parsing.
			var request = new HttpRequestMessage(new HttpMethod(method), server.BaseUrl + path);
			request.Headers.TryAddWithoutValidation("Authorization", token);
			if (body != null)
				request.Content = new StringContent(JObject.FromObject(body).ToString(), Encoding.UTF8, "application/json");
			// http.Send and .Result both block, so the test thread waits for the reply; the reply
			// must be JSON, or JObject.Parse throws.
			string text = http.Send(request).Content.ReadAsStringAsync().Result;
			// Only the "data" field of the reply is returned; callers index into it.
			return JObject.Parse(text)["data"];
		}

		/// <summary>
		/// Both read the client's logged-in state, so they follow whichever account Program.Run
		/// signed in last.
		/// </summary>
		private static int MyIdx { get { return LFUserData.Instance.UserInfoV2.UserIdx; } }
		private static string MyToken { get { return LFUserData.Instance.Token; } }

		// ---- missions ----

		private LFPanelMission MissionPanel()
		{
			// The mission panel with one card template, item_mission, assigned as
			// missionItemPrefab.
			return Panel<LFPanelMission>("panel_mission", p =>
			{
				p.btnClose = At<UIButton>(p.transform, "btn_close");
				p.itemRoot = At<Transform>(p.transform, "items").gameObject;
				p.animOpenClose = p.GetComponent<Animator>();
				p.popupMissionDetail = Hidden(p.transform, "popup_detail").AddComponent<LFPopupMissionDetail>();
				GameObject card = new GameObject("item_mission");
				// The template sits beside itemRoot (the "items" child), not under it, so it is
				// not counted when the test reads the cards from itemRoot.
				card.transform.SetParent(p.transform, false);
				LFItemMissionBig item = card.AddComponent<LFItemMissionBig>();
				item.rewardImage = At<UISprite>(card.transform, "img_reward").gameObject;
				item.processImage = At<UISprite>(card.transform, "img_process").gameObject;
				item.completeDim = At<UISprite>(card.transform, "dim_complete").gameObject;
				item.btnGetReward = At<UIButton>(card.transform, "btn_reward");
				item.btnShowMissionDetail = At<UIButton>(card.transform, "btn_detail");
				// The reward icon and count sit under the reward child, on the same object as
				// LFItemMissionBigReward.
				item.missionReward = At<LFItemMissionBigReward>(card.transform, "reward");
				item.missionReward.rewardIcon = At<UISprite>(card.transform, "reward/icon");
				item.missionReward.rewardCount = At<UILabel>(card.transform, "reward/count");
				item.labelName = At<UILabel>(card.transform, "name");
				item.labelDesc = At<UILabel>(card.transform, "desc");
				item.itemAnimator = card.AddComponent<Animator>();
				p.missionItemPrefab = card;
			});
		}

		[Fact]
		public void MissionPanelListsTheChainsAndPaysAFinishedMission()
		{
			Home();
			LFMainUISystemMenu menu = SystemMenu();
			LFPanelMission panel = MissionPanel();
			// Logging in finished the attendance mission: its reward waits, and the menu shows the badge.
			Assert.True(menu.sprMissionNew.gameObject.activeSelf);

			menu.btnMission.OnClick();
			Assert.True(Run(() => panel.gameObject.activeSelf));
			// Three cards, in hierarchy order: card 0 is the finished attendance mission showing
			// its reward image, card 1 the battle mission still in progress.
			LFItemMissionBig[] cards = panel.itemRoot.GetComponentsInChildren<LFItemMissionBig>();
			Assert.Equal(3, cards.Length);
			Assert.True(cards[0].rewardImage.activeSelf);
			Assert.True(cards[1].processImage.activeSelf);
			Assert.False(cards[1].rewardImage.activeSelf);
			Assert.Equal("100", cards[0].missionReward.rewardCount.text);
			// Read before the claim; the wallet must end at this plus the 100 shown on card 0. For
			// example, 500 before must read 600 after.
			int materion = LFUserData.Instance.WalletV2.Materion;

			// The battle mission is not finished: the server refuses its reward, and the panel takes claims again.
			cards[1].btnGetReward.OnClick();
			// The refusal surfaces as a toast holding the master-data text for that server error;
			// the toast is found by type, with a null check for frames before it exists.
			Assert.True(Run(() => TestWorld.Find<LFSimpleToast>()?.label.text == LFMasterData.GetString("servererror_90003")));
			cards[0].btnGetReward.OnClick();
			// The claim is accepted once completeDim shows; the reward image and the menu badge
			// are then off.
			Assert.True(Run(() => cards[0].completeDim.activeSelf));
			Assert.False(cards[0].rewardImage.activeSelf);
			Assert.False(menu.sprMissionNew.gameObject.activeSelf);
			// The wallet label updates on a later frame than the card, so it has its own wait.
			Assert.True(Run(() => main.panelWallet.labelCountMaterion.text == (materion + 100).ToString()));
		}

		// ---- ranking ----

		private static LFItemRank RankRow(Transform parent)
		{
			// An inactive row template under parent, with every label and sprite the row script
			// fills and a UIButton on the row itself.
			GameObject row = new GameObject("item_rank");
			row.SetActive(false);
			row.transform.SetParent(parent, false);
			LFItemRank rank = row.AddComponent<LFItemRank>();
			row.AddComponent<UIButton>();
			rank.icon = At<UISprite>(row.transform, "icon");
			rank.userName = At<UILabel>(row.transform, "name");
			rank.tierIcon = At<UISprite>(row.transform, "tier");
			rank.tierScore = At<UILabel>(row.transform, "score");
			rank.rankLabel = At<UILabel>(row.transform, "rank");
			rank.rankSprite = At<UISprite>(row.transform, "rank_icon");
			return rank;
		}

		private LFPanelRanking RankingPanel()
		{
			// The ranking panel, with PVP and PVE views, one tab, a reward table, the player's own
			// line and the previous-season popup.
			return Panel<LFPanelRanking>("panel_ranking", p =>
			{
				Transform t = p.transform;
				p.viewPVP = At<Transform>(t, "view_pvp").gameObject;
				p.viewPVE = At<Transform>(t, "view_pve").gameObject;
				p.tabOn = new[] { At<UISprite>(t, "tab1_on").gameObject };
				p.tabOff = new[] { At<UIButton>(t, "tab1_off") };
				p.btnPrevRank = At<UIButton>(t, "btn_prev");
				p.btnReward = At<UIButton>(t, "btn_reward");
				p.btnClose = At<UIButton>(t, "btn_close");
				p.btnCloseReward = At<UIButton>(t, "btn_close_reward");
				p.animPanel = p.GetComponent<Animator>();
				p.pvpGrid = At<UIGrid>(t, "view_pvp/grid");
				p.pveGrid = At<UIGrid>(t, "view_pve/grid");
				// The row template sits under the panel root, not under either grid, so rows read
				// from pvpGrid exclude it.
				p.rankItemPrefab = RankRow(t).gameObject;
				p.rewardObj = At<Transform>(t, "reward").gameObject;
				p.rewardAnimator = p.rewardObj.AddComponent<Animator>();
				// One reward cell per tier in the master tier list, three per column: tier i goes
				// to col_{i/3}/sub_{i%3}, so tier 4 is col_1/sub_1 and tier 2 is col_0/sub_2.
				for (int i = 0; i < LFMasterData.Instance.GetTierList().Count; i++)
				{
					string cell = string.Format("frame/table/col_{0}/sub_{1}/", i / 3, i % 3);
					At<UISprite>(p.rewardObj.transform, cell + "tier_level/tier_icon");
					At<UILabel>(p.rewardObj.transform, cell + "tier_level/Label");
					At<UILabel>(p.rewardObj.transform, cell + "materion/Label");
				}
				p.tierIcon = At<UISprite>(t, "mine/tier");
				p.myScore = At<UILabel>(t, "mine/score");
				p.myRank = At<UILabel>(t, "mine/rank");
				p.endAt = At<UILabel>(t, "mine/end");
				// Built inactive by hand rather than through Hidden, so its Animator is added
				// explicitly; prevRankAnimator reads it below.
				GameObject prev = new GameObject("popup_prev");
				prev.SetActive(false);
				prev.transform.SetParent(t, false);
				prev.AddComponent<Animator>();
				At<UIButton>(prev.transform, "frame/btn_close");
				LFPopupSeasonRankingPrev popup = prev.AddComponent<LFPopupSeasonRankingPrev>();
				popup.myRankIcon = At<UISprite>(prev.transform, "mine/rank_icon");
				popup.myRankLabel = At<UILabel>(prev.transform, "mine/rank");
				popup.myIcon = At<UISprite>(prev.transform, "mine/icon");
				popup.myTierIcon = At<UISprite>(prev.transform, "mine/tier");
				popup.myScore = At<UILabel>(prev.transform, "mine/score");
				popup.myName = At<UILabel>(prev.transform, "mine/name");
				popup.grid = At<UIGrid>(prev.transform, "grid");
				// The popup gets its own row template, placed beside its grid.
				popup.rankItemPrefab = RankRow(prev.transform).gameObject;
				p.prevRankPanel = popup;
				p.prevRankObj = prev;
				p.prevRankAnimator = prev.GetComponent<Animator>();
			});
		}

		private void Play(string token, int userIdx, string result)
		{
			// Posts one Survival result for userIdx, with rank 1 for a Win and 2 otherwise. Only
			// the rival's token is used, yet the result can be for the lobby player, so the test
			// sets both players' records.
			Call("POST", "/game/result/" + userIdx, token, new { gameMode = "Survival", data = new[] { new { user_idx = userIdx, result, rank = result == "Win" ? 1 : 2 } } });
		}

		[Fact]
		public void RankingShowsTheCurrentAndThePreviousSeason()
		{
			int rival;
			// Seeded before Home, so the rival exists on the server when the lobby player logs in.
			string rivalToken = server.SeedUser("rival-device", "Rival", out rival);
			Home();
			LFMainUIMainMenu menu = MainMenu();
			LFPanelRanking panel = RankingPanel();
			// Season one: the rival wins and the lobby player loses. EndSeason closes it; in the
			// new season only the lobby player has a result, one win.
			Play(rivalToken, rival, "Win");
			Play(rivalToken, MyIdx, "Lose");
			server.EndSeason();
			Play(rivalToken, MyIdx, "Win");

			menu.btnRanking.OnClick();
			Assert.True(Run(() => panel.gameObject.activeSelf));
			// The current season has one ranked player: the lobby player at rank 1 with score 20
			// after that one win.
			LFItemRank[] rows = panel.pvpGrid.GetComponentsInChildren<LFItemRank>();
			Assert.Single(rows);
			Assert.Equal("Lobby", rows[0].userName.text);
			Assert.Equal("1", panel.myRank.text);
			Assert.Equal("20", panel.myScore.text);

			panel.btnPrevRank.OnClick();
			LFPopupSeasonRankingPrev prev = panel.prevRankPanel;
			Assert.True(Run(() => prev.gameObject.activeSelf));
			rows = prev.grid.GetComponentsInChildren<LFItemRank>();
			// The previous season lists Rival above Lobby; the player's own line there shows rank
			// 2 through rank_no_2 and a score of 0 after the loss.
			Assert.Equal(new[] { "Rival", "Lobby" }, rows.Select(r => r.userName.text));
			Assert.Equal("rank_no_2", prev.myRankIcon.spriteName);
			Assert.Equal("0", prev.myScore.text);
		}

		// ---- friends ----

		private static void UserRow(Transform view)
		{
			// Row template placed directly in a view, beside its grid, inactive. None of its parts
			// are assigned to fields, so they are created at the names the row script looks up;
			// the script is added last, after they exist.
			GameObject row = new GameObject("item_user_list");
			row.SetActive(false);
			row.transform.SetParent(view, false);
			Transform t = row.transform;
			At<UILabel>(t, "nickname");
			At<UISprite>(t, "img_offline");
			At<UISprite>(t, "img_online");
			At<UILabel>(t, "bg_tier/score_tier");
			At<UISprite>(t, "bg_tier/img_tier");
			At<UISprite>(t, "bg_thumb/img_character");
			At<UIButton>(t, "bg_thumb");
			foreach (string button in new[] { "btn_delete", "btn_add", "btn_cancel", "btn_accept", "btn_refuse" })
				At<UIButton>(t, button);
			row.AddComponent<LFItemUserList>();
		}

		private LFPanelFriends FriendsPanel()
		{
			// Apart from addFriendPopup and the four tab sprites, nothing here is assigned: every
			// part is created at the path the panel finds for itself.
			return Panel<LFPanelFriends>("panel_friends", p =>
			{
				Transform t = p.transform;
				At<UIButton>(t, "frame/btn_back");
				At<UIInput>(t, "frame/box_search/input");
				At<UISprite>(t, "frame/tab_friend");
				At<UIButton>(t, "frame/tab_friend");
				At<UILabel>(t, "frame/tab_friend/name");
				At<UISprite>(t, "frame/tab_request");
				At<UIButton>(t, "frame/tab_request");
				At<UILabel>(t, "frame/tab_request/name");
				At<UISprite>(t, "frame/tab_request/dot_notification");
				// Four detail tabs, tab1_off to tab4_off, each both a button and a toggle; the
				// test taps tab4_off for received requests.
				for (int i = 1; i <= 4; i++)
				{
					At<UIButton>(t, "frame/tab_detail/tab" + i + "_off");
					At<UIToggle>(t, "frame/tab_detail/tab" + i + "_off");
				}
				// Five views, each with a scroll view, a grid, a notice object, a row template and
				// its own LFScrollViewFriend.
				foreach (string view in new[] { "view_friend", "view_recommend", "view_SNS", "view_request_sent", "view_request_recieved" })
				{
					Transform v = At<Transform>(t, "frame/" + view);
					At<UIPanel>(v, "scroll_view");
					At<UIScrollView>(v, "scroll_view");
					At<UIGrid>(v, "scroll_view/grid");
					At<Transform>(v, "notice");
					UserRow(v);
					v.gameObject.AddComponent<LFScrollViewFriend>();
				}
				// The general yes/no popup is left for the panel to find (the test later uses
				// panel.popupYesNo), while the add-friend popup is assigned to addFriendPopup.
				GameObject yesNo = Hidden(t, "popup_yes_no");
				YesNoParts(yesNo.transform);
				yesNo.AddComponent<LFPopupYesNo>();
				GameObject add = Hidden(t, "popup_add_friend");
				YesNoParts(add.transform);
				p.addFriendPopup = add.AddComponent<LFPopupYesNo>();
				p.tabFriendsBG = At<UISprite>(t, "frame/tab_friend_bg");
				p.tabRequestBG = At<UISprite>(t, "frame/tab_request_bg");
				p.tabFriendsCheck = At<UISprite>(t, "frame/tab_friend_check");
				p.tabRequestCheck = At<UISprite>(t, "frame/tab_request_check");
			});
		}

		private static LFItemUserList[] Rows(LFPanelFriends panel, string view)
		{
			// Rows are read from the grid only, so the row template beside it is never counted.
			return panel.transform.Find("frame/" + view + "/scroll_view/grid").GetComponentsInChildren<LFItemUserList>();
		}

		private static void Press(Component row, string button)
		{
			// Clicks a row's button by child name, such as btn_add or btn_accept.
			row.transform.Find(button).GetComponent<UIButton>().OnClick();
		}

		private static void Yes(LFPopupYesNo popup)
		{
			popup.transform.Find("frame/btn_yes").GetComponent<UIButton>().OnClick();
		}

		/// <summary>Taps a tab and waits until the friend lists it fetches have arrived and filled its view.</summary>
		private LFItemUserList[] Tab(LFPanelFriends panel, string tab, string view)
		{
			// Compared by reference: the wait ends when a fetch replaces the FriendsV2 object, not
			// when its contents change, so the tapped tab must start a new fetch or Run times out.
			object cached = LFUserData.Instance.FriendsV2;
			panel.transform.Find(tab).GetComponent<UIButton>().OnClick();
			Assert.True(Run(() => LFUserData.Instance.FriendsV2 != cached));
			return Rows(panel, view);
		}

		private JToken MyFriends()
		{
			// The server's view of the player's friends, with friends, requested and received
			// lists.
			return Call("GET", "/user/" + MyIdx + "/friends", MyToken);
		}

		[Fact]
		public void FriendsSearchRequestAcceptRejectAndDelete()
		{
			int alice, bob, dave, carol;
			// Four seeded users; Bob and Dave get tokens because they send requests below.
			server.SeedUser("alice-device", "Alice", out alice);
			string bobToken = server.SeedUser("bob-device", "Bob", out bob);
			string daveToken = server.SeedUser("dave-device", "Dave", out dave);
			server.SeedUser("carol-device", "Carol", out carol);
			Home();
			LFPanelFriends panel = FriendsPanel();
			LFMainUIMainMenu menu = MainMenu(panel);
			// Bob and Dave each request the lobby player before the panel opens, so both are
			// pending for it.
			Call("POST", "/friend/request", bobToken, new { requester = bob, target = MyIdx });
			Call("POST", "/friend/request", daveToken, new { requester = dave, target = MyIdx });

			menu.btnFriends.OnClick();
			// With no friends yet, the friend view shows its notice.
			Assert.True(Run(() => panel.transform.Find("frame/view_friend/notice").gameObject.activeSelf));
			Assert.Empty(Rows(panel, "view_friend"));

			// Recommended: everyone who is not a friend and has no request pending either way.
			panel.transform.Find("frame/tab_request").GetComponent<UIButton>().OnClick();
			// Of the four seeded users, Bob and Dave have pending requests, so only Alice and
			// Carol are recommended: 2 rows.
			Assert.True(Run(() => Rows(panel, "view_recommend").Length == 2));
			LFItemUserList aliceRow = Rows(panel, "view_recommend").First(r => r.mUserInfo.Nickname == "Alice");
			Press(aliceRow, "btn_add");
			Yes(panel.popupYesNo);
			Assert.True(Run(() => Rows(panel, "view_recommend").Length == 1));
			// Alice leaves the recommendations and is the single entry in the server's requested
			// list.
			Assert.Equal(alice, (int)MyFriends()["requested"].Single()["userInfo"]["user_idx"]);

			// Search by nickname, then send the request from the popup.
			UIInput search = panel.transform.Find("frame/box_search/input").GetComponent<UIInput>();
			// Submitting a known nickname opens the add-friend popup, whose text is the
			// master-data format filled with the name.
			search.value = "Carol";
			search.Submit();
			Assert.True(Run(() => panel.addFriendPopup.gameObject.activeSelf));
			Assert.Equal(LFMasterData.Format("Friend_Popup_FriendRequest_Text_Descirption", "Carol"), panel.addFriendPopup.transform.Find("frame/text").GetComponent<UILabel>().text);
			Yes(panel.addFriendPopup);
			// Alice and Carol are now both requested. Each check is an HTTP call, and the wait is
			// capped at 60 frames.
			Assert.True(Run(() => MyFriends()["requested"].Count() == 2, 60));

			// A name nobody has: the not-found popup says so.
			search.value = "Nobody";
			search.Submit();
			string notFound = LFMasterData.Format("Friend_Popup_NotExist_Text_Description", "Nobody");
			// The not-found popup is found by type, and its label must equal the formatted text
			// for the searched name.
			Assert.True(Run(() => TestWorld.Find<LFPopupOK>()?.transform.Find("frame/text").GetComponent<UILabel>().text == notFound));
			Assert.Contains("Nobody", notFound);
			Console.WriteLine("Not found: " + notFound);

			// Received: accept Bob, refuse Dave.
			LFItemUserList[] received = Tab(panel, "frame/tab_detail/tab4_off", "view_request_recieved");
			// Received requests, Bob then Dave.
			Assert.Equal(new[] { "Bob", "Dave" }, received.Select(r => r.mUserInfo.Nickname));
			// Accepting takes no confirmation; refusing goes through popupYesNo. Each changes the
			// received list by one row.
			Press(received[0], "btn_accept");
			Assert.True(Run(() => Rows(panel, "view_request_recieved").Length == 1));
			Press(received[1], "btn_refuse");
			Yes(panel.popupYesNo);
			Assert.True(Run(() => Rows(panel, "view_request_recieved").Length == 0));
			// Nothing is left pending on the server after one accept and one refusal.
			Assert.Empty(MyFriends()["received"]);

			// The friend list shows Bob; deleting him empties it on the server.
			LFItemUserList[] friends = Tab(panel, "frame/tab_friend", "view_friend");
			Assert.Equal("Bob", friends.Single().mUserInfo.Nickname);
			Press(friends[0], "btn_delete");
			Yes(panel.popupYesNo);
			Assert.True(Run(() => Rows(panel, "view_friend").Length == 0));
			// After the confirmed delete the server's friend list is empty as well.
			Assert.Empty(MyFriends()["friends"]);
		}

		// ---- settings and language ----

		private static LFUIMotionToggle MotionToggle(Transform parent, string name)
		{
			// Built inactive, parts added, then the toggle script, then activated, so its Awake
			// already finds img_btn, name_on and name_off.
			GameObject go = new GameObject(name);
			go.SetActive(false);
			go.transform.SetParent(parent, false);
			go.AddComponent<UIButton>();
			At<UISprite>(go.transform, "img_btn");
			At<Transform>(go.transform, "name_on");
			At<Transform>(go.transform, "name_off");
			LFUIMotionToggle toggle = go.AddComponent<LFUIMotionToggle>();
			go.SetActive(true);
			return toggle;
		}

		private LFPanelSetting SettingPanel()
		{
			return Panel<LFPanelSetting>("panel_setting", p =>
			{
				Transform t = p.transform;
				At<UIButton>(t, "frame/btn_close");
				// The withdrawal confirmation is found by the panel through this name; the test
				// presses its btn_yes by path.
				GameObject unregist = Hidden(t, "popup_yes_no_unregist");
				YesNoParts(unregist.transform);
				unregist.AddComponent<LFPopupYesNo>();
				p.btnLanguage = At<UIButton>(t, "btn_language");
				p.btnCostomCenter = At<UIButton>(t, "btn_cs");
				p.btnUnregist = At<UIButton>(t, "btn_unregist");
				p.userID = At<UILabel>(t, "user_id");
				p.version = At<UILabel>(t, "version");
				p.btnCopyID = At<UIButton>(t, "btn_copy");
				p.btnFacebook = At<UIButton>(t, "btn_facebook");
				At<UISprite>(t, "btn_facebook");
				At<UILabel>(t, "btn_facebook/label");
				p.btnGoogle = At<UIButton>(t, "btn_google");
				At<UISprite>(t, "btn_google");
				At<UILabel>(t, "btn_google/label");
				p.inputCode = At<UIInput>(t, "input_code");
				p.toggleBGM = MotionToggle(t, "toggle_bgm");
				p.toggleSFX = MotionToggle(t, "toggle_sfx");
				p.toggleNoti = MotionToggle(t, "toggle_noti");
				GameObject language = Hidden(t, "popup_language");
				At<UIButton>(language.transform, "frame/btn_cancel");
				At<UIButton>(language.transform, "frame/btn_ok");
				// All seven language toggles share group 1, so in NGUI turning one on turns the
				// others off.
				foreach (string name in new[] { "korean", "english", "taiwanese", "thai", "vietnam", "indonesia", "malaysia" })
					At<UIToggle>(language.transform, "frame/bg/Grid/" + name + "/toggle_off").group = 1;
				p.popupLanguage = language.AddComponent<LFPopupSelectLanguage>();
			});
		}

		[Fact]
		public void SettingsAndLanguageAreSavedForTheNextStartAndWithdrawalSignsOut()
		{
			Home();
			LFMainUISystemMenu menu = SystemMenu();
			LFPanelSetting panel = SettingPanel();

			menu.btnSetting.OnClick();
			Assert.True(Run(() => panel.gameObject.activeSelf));
			// The user id label shows LFGameManager.Instance.welvivik.
			Assert.Equal(LFGameManager.Instance.welvivik, panel.userID.text);
			panel.toggleBGM.GetComponent<UIButton>().OnClick();
			// Turning the BGM toggle off sets the BGM AudioSource volume to 0 at once, without a
			// frame.
			Assert.Equal(0f, LFBGM.instance.GetComponent<AudioSource>().volume);

			// Picking another language saves it and starts over from the start scene.
			Assert.Equal(LFSystemInfo.TypeLanguage.EN, LFDataManager.systemInfo.typeLanguage);
			panel.btnLanguage.OnClick();
			Assert.True(Run(() => panel.popupLanguage.gameObject.activeSelf));
			panel.popupLanguage.transform.Find("frame/bg/Grid/korean/toggle_off").GetComponent<UIToggle>().OnClick();
			panel.popupLanguage.transform.Find("frame/btn_ok").GetComponent<UIButton>().OnClick();
			// The restart reaches the Start scene within 30 frames.
			Assert.True(Run(() => SceneManager.GetActiveScene().name == Scenes.Start, 30));

			// The next start of the app reads both back.
			TestWorld.NewProcess();
			SceneManager.LoadScene(Scenes.Logo);
			Assert.True(Program.Run("Lobby"));
			// Both the language choice and the BGM off state survived the relaunch.
			Assert.Equal(LFSystemInfo.TypeLanguage.KR, LFDataManager.systemInfo.typeLanguage);
			Assert.False(LFGameManager.Instance.GetBGMStatus());

			// Withdrawal, once the sign-in SDK confirms it, signs the user out before the start scene.
			main = LFMainUIScene.instance;
			menu = SystemMenu();
			panel = SettingPanel();
			menu.btnSetting.OnClick();
			Assert.True(Run(() => panel.gameObject.activeSelf));
			panel.btnUnregist.OnClick();
			// Pressing yes on the withdrawal popup leads to the Start scene with DidLogin false.
			panel.transform.Find("popup_yes_no_unregist/frame/btn_yes").GetComponent<UIButton>().OnClick();
			Assert.True(Run(() => SceneManager.GetActiveScene().name == Scenes.Start, 30));
			Assert.False(LFUserData.Instance.DidLogin);

			// Signed in again as a new account, the party link is the new account's: another player's invitation reaches it.
			int first = LFUserData.Instance.UserInfoV2.UserIdx;
			Assert.True(Program.Run("Newcomer"));
			Assert.NotEqual(first, LFUserData.Instance.UserInfoV2.UserIdx);
			// A second socket client connects as "other" and sends an invite addressed to the new
			// account's user index, as a string.
			socket.io.GroupSocketServer.RemoteUser other = socket.io.GroupSocketServer.ConnectUser("other");
			string ack = other.Emit("invite", new JObject { { "req_id", 1 }, { "to_user_id", LFUserData.Instance.UserInfoV2.UserIdx.ToString() } }.ToString());
			Console.WriteLine("Invitation to the new account: " + ack);
			// The ack is a JSON array; the test needs error "0" in its first element.
			Assert.Equal("0", (string)JArray.Parse(ack)[0]["error"]);
		}

		// ---- buildings and soul tree ----

		/// <summary>The level meshes a building swaps between, the template that holds them, and the popup of a building's cost.</summary>
		private static void BuildingPrefabs()
		{
			// A template with BuildingRoot and the animation event script, plus an inactive mesh
			// prefab for each code: three for building_ab, one for building_my.
			GameObject template = Prefab("BuildingTemplate");
			template.AddComponent<Animator>();
			template.AddComponent<LFBuildingAnimationEvent>();
			At<Transform>(template.transform, "BuildingRoot");
			EngineLoop.RegisterResource("AssetBundle/Building/BuildingTemplate", template);
			foreach (string code in new[] { "building_ab_1", "building_ab_2", "building_ab_3", "building_my_1" })
			{
				GameObject mesh = Prefab(code);
				mesh.AddComponent<MeshRenderer>();
				EngineLoop.RegisterResource("AssetBundle/Building/" + code, mesh);
			}
			// The cost popup a tap on an unbuilt building instantiates; its fields are wired here
			// because the prefab is never shown as a template.
			GameObject detail = Prefab("popup_yes_no_detail");
			LFPopupYesNoDetail cost = detail.AddComponent<LFPopupYesNoDetail>();
			cost.anim = detail.AddComponent<Animator>();
			cost.mDescription = At<UILabel>(detail.transform, "text");
			cost.mOKBtn = At<UIButton>(detail.transform, "btn_yes");
			cost.mNoBtn = At<UIButton>(detail.transform, "btn_no");
			cost.iconSprite = At<UISprite>(detail.transform, "cost/icon");
			cost.costCountLabel = At<UILabel>(detail.transform, "cost/count");
			EngineLoop.RegisterResource("Prefabs/UI/Popup/popup_yes_no_detail", detail);
			// The guide prefab is registered with the building prefabs.
			GuidePrefab();
		}

		/// <summary>The tutorial's pointer with its speech box.</summary>
		private static void GuidePrefab()
		{
			// textBox is the description label's parent, "box"; the guide body is a sibling
			// object.
			GameObject guide = Prefab("TutorialGuide");
			LFTutorialGuide script = guide.AddComponent<LFTutorialGuide>();
			script.description = At<UILabel>(guide.transform, "box/text");
			script.textBox = script.description.transform.parent.gameObject;
			script.bodyObject = At<Transform>(guide.transform, "body").gameObject;
			EngineLoop.RegisterResource("Prefabs/UI/Tutorial/TutorialGuide", guide);
		}

		/// <summary>The soul tree on the map and the panels it opens.</summary>
		private LFBuilding SoulTree()
		{
			// Registers three panels, the tree panel, the level-up popup and the upgrading popup,
			// each with its own rerun of initializePanels, then places the tree on the map as
			// building_ab.
			Panel<LFPanelSoulTree>("panel_soultree", p =>
			{
				p.closeBtn = At<UIButton>(p.transform, "btn_close");
				p.levelupBtn = At<UIButton>(p.transform, "btn_levelup");
				p.guideBtn = At<UIButton>(p.transform, "btn_guide");
				p.animator = p.GetComponent<Animator>();
				p.titleLabel = At<UILabel>(p.transform, "title");
			});
			Panel<LFPopupStructureLevelup>("popup_levelup", p =>
			{
				p.closeBtn = At<UIButton>(p.transform, "btn_close");
				p.upgradeBtn = At<UIButton>(p.transform, "btn_upgrade");
				// Labels first created by type; the four the popup reads are then assigned from
				// the same paths, so At returns the same components.
				foreach (string label in new[] { "title", "time", "prev", "next", "cost", "btn_label" })
					At<UILabel>(p.transform, label);
				p.spendTimeLabel = At<UILabel>(p.transform, "time");
				p.prevLevel = At<UILabel>(p.transform, "prev");
				p.nextLevel = At<UILabel>(p.transform, "next");
				p.costLabel = At<UILabel>(p.transform, "cost");
			});
			Panel<LFPopupBuildUpgrading>("popup_upgrading", p =>
			{
				p.currentLevel = At<UILabel>(p.transform, "level");
				p.nextLevel = At<UILabel>(p.transform, "next");
				p.complete = At<Transform>(p.transform, "complete").gameObject;
				p.upgrading = At<Transform>(p.transform, "upgrading").gameObject;
				p.remainTime = At<UILabel>(p.transform, "time");
				p.buildingBtn = At<UIButton>(p.transform, "btn_building");
				At<BoxCollider>(p.transform, "btn_building");
				p.mainBtn = At<UIButton>(p.transform, "btn_main");
				p.immediateBtn = At<UIButton>(p.transform, "btn_now");
				p.completeBtn = At<UIButton>(p.transform, "btn_complete");
				p.touchGuide = At<Transform>(p.transform, "touch_guide").gameObject;
			});
			return MapBuilding(BuildingType.building_ab);
		}

		/// <summary>A building on the map, shown.</summary>
		private static LFBuilding MapBuilding(BuildingType type)
		{
			// Placed under LFMainWorld, not the UI scene. Each *Panel field is the parent of the
			// label made by the path before it.
			GameObject go = Hidden(LFMainWorld.Instance.transform, type.ToString());
			go.AddComponent<UIButton>();
			go.AddComponent<BoxCollider>();
			LFBuilding building = go.AddComponent<LFBuilding>();
			building.buildingType = type;
			building.facePanel = At<Transform>(go.transform, "face").gameObject;
			building.status = At<UILabel>(go.transform, "status/label");
			building.statusPanel = building.status.transform.parent.gameObject;
			building.level = At<UILabel>(go.transform, "unlock/level");
			building.unlockPanel = building.level.transform.parent.gameObject;
			building.lockPanel = At<Transform>(go.transform, "lock").gameObject;
			building.notifyLabel = At<UILabel>(go.transform, "notify/label");
			building.notifyPanel = building.notifyLabel.transform.parent.gameObject;
			building.characterIcon = At<UISprite>(go.transform, "face/icon");
			building.uiAnimator = go.GetComponent<Animator>();
			building.buildingParent = At<Transform>(go.transform, "mesh");
			// Activated last, so LFBuilding wakes with every field set.
			go.SetActive(true);
			return building;
		}

		private JToken OnServer(string code)
		{
			// The player's buildings, picking the one with this building_code; First throws if
			// there is none.
			return Call("GET", "/v3/building/" + MyIdx, MyToken).First(b => (string)b["building_code"] == code);
		}

		[Fact]
		public void SoulTreeLevelsUpAndIsFinishedOnceTheServerTimeHasPassed()
		{
			Home(prefabs: BuildingPrefabs);
			LFBuilding tree = SoulTree();
			// A new player's soul tree is at level 1.
			Assert.Equal("[01d290]Lv.01[-]", tree.level.text);

			// Tapping the tree zooms in on it and opens its panel; the level-up popup starts the upgrade on the server.
			tree.GetComponent<UIButton>().OnClick();
			LFPanelSoulTree panel = LFMainUIScene.FindOpenPanel<LFPanelSoulTree>();
			// The title holds the current and top level.
			Assert.Contains("Lv.01/03", panel.titleLabel.text);
			panel.levelupBtn.OnClick();
			LFPopupStructureLevelup levelup = LFMainUIScene.FindOpenPanel<LFPopupStructureLevelup>();
			Assert.Equal("Lv. 02", levelup.nextLevel.text);
			levelup.upgradeBtn.OnClick();
			LFPopupBuildUpgrading upgrading = null;
			// The lambda stores the popup it found, so the asserts below use the last value.
			Assert.True(Run(() => (upgrading = LFMainUIScene.FindOpenPanel<LFPopupBuildUpgrading>()) != null));
			Assert.True(upgrading.upgrading.activeSelf);
			// The server now has an end time for the upgrade.
			Assert.False(string.IsNullOrEmpty((string)OnServer("building_ab")["levelup_end_date"]));
			// The server's badge balance after starting the upgrade.
			Assert.Equal(80, (int)Call("GET", "/user/" + MyIdx + "/wallet", MyToken)["badge"]);

			// Later (the server's clock moved past the end), the app starts again: the tree is ready, and a tap finishes it.
			server.Offset = TimeSpan.FromMinutes(2);
			Home(prefabs: BuildingPrefabs);
			tree = SoulTree();
			tree.GetComponent<UIButton>().OnClick();
			Assert.True(Run(() => (upgrading = LFMainUIScene.FindOpenPanel<LFPopupBuildUpgrading>()) != null));
			// Because the server time is past the end, the popup shows complete rather than
			// upgrading.
			Assert.True(upgrading.complete.activeSelf);
			upgrading.buildingBtn.OnClick();
			Assert.True(Run(() => tree.level.text == "[01d290]Lv.02[-]"));
			// The server now records level 2, matching the label.
			Assert.Equal(2, (int)OnServer("building_ab")["building_level"]);
		}

		/// <summary>The panel of a building with its six product slots, and the popup of one slot.</summary>
		private void BuildingPanels()
		{
			// The building panel with six slot buttons, btn_item_1 to btn_item_6, and an inactive
			// item_slot template assigned as ItemPrefab.
			Panel<LFPanelBuilding>("panel_building", p =>
			{
				p.mySpr = At<UITexture>(p.transform, "my");
				p.plSpr = At<UITexture>(p.transform, "pl");
				p.levelupBtn = At<UIButton>(p.transform, "btn_levelup");
				p.guideBtn = At<UIButton>(p.transform, "btn_guide");
				p.closeBtn = At<UIButton>(p.transform, "btn_close");
				p.itemUseGuideBtn = At<UIButton>(p.transform, "btn_item_guide");
				p.guideBtnLabel = At<UILabel>(p.transform, "btn_guide/label");
				p.guideLabel = At<UILabel>(p.transform, "guide");
				p.titleLabel = At<UILabel>(p.transform, "title");
				p.speechLabel = At<UILabel>(p.transform, "speech");
				p.animator = p.GetComponent<Animator>();
				for (int i = 1; i <= 6; i++)
					At<Transform>(p.transform, "btn_item_" + i);
				p.itemSlotParent = At<Transform>(p.transform, "slots");
				GameObject item = Prefab("item_slot");
				LFBuildingItemSlot slot = item.AddComponent<LFBuildingItemSlot>();
				slot.lockPanel = At<Transform>(item.transform, "lock").gameObject;
				// Each slot state field is the parent object of its icon sprite.
				slot.normalPanel = At<UISprite>(item.transform, "normal/icon").transform.parent.gameObject;
				slot.makingPanel = At<UISprite>(item.transform, "making/icon").transform.parent.gameObject;
				slot.completePanel = At<UISprite>(item.transform, "complete/icon").transform.parent.gameObject;
				slot.getEffect = At<Transform>(item.transform, "effect").gameObject;
				slot.btn = At<UIButton>(item.transform, "btn");
				slot.progress = At<UISprite>(item.transform, "progress");
				p.ItemPrefab = item;
			});
			// The popup for one slot, with its price, time and make button.
			Panel<LFPopupItemInfo>("popup_item_info", p =>
			{
				p.itemName = At<UILabel>(p.transform, "name");
				p.itemDesc = At<UILabel>(p.transform, "desc");
				p.count = At<UILabel>(p.transform, "count");
				p.remainTime = At<UILabel>(p.transform, "time");
				p.makingPrice = At<UILabel>(p.transform, "price");
				p.makingText = At<UILabel>(p.transform, "btn_make/label");
				p.itemIcon = At<UISprite>(p.transform, "icon");
				p.priceIcon = At<UISprite>(p.transform, "price_icon");
				p.maxPanel = At<Transform>(p.transform, "max").gameObject;
				p.normalPanel = At<Transform>(p.transform, "normal").gameObject;
				p.closeBtn = At<UIButton>(p.transform, "btn_close");
				p.makingBtn = At<UIButton>(p.transform, "btn_make");
			});
		}

		private LFPanelBuilding OpenPanel(LFBuilding building)
		{
			// Tapping the building opens its panel; the wait keeps the panel it found.
			building.GetComponent<UIButton>().OnClick();
			LFPanelBuilding panel = null;
			Assert.True(Run(() => (panel = LFMainUIScene.FindOpenPanel<LFPanelBuilding>()) != null));
			return panel;
		}

		[Fact]
		public void BuildingIsBuiltWithBadgesThenProducesAnItemThatIsCollectedLater()
		{
			// Miyo's room stands unbuilt; a tap asks for its badges, and yes builds it.
			Home(prefabs: BuildingPrefabs);
			// An unbuilt building shows no level.
			LFBuilding miyo = MapBuilding(BuildingType.building_my);
			Assert.Equal("[bababa]Lv.--[-]", miyo.level.text);
			miyo.GetComponent<UIButton>().OnClick();
			// The cost popup comes from the registered prefab and is found by type; it asks for 50
			// badges.
			LFPopupYesNoDetail cost = TestWorld.Find<LFPopupYesNoDetail>();
			Assert.Equal("X50", cost.costCountLabel.text);
			Assert.Equal("icon_badge_f_m", cost.iconSprite.spriteName);
			Console.WriteLine("Cost icon: " + cost.iconSprite.spriteName);
			// One frame runs before yes is pressed, so the popup's scripts have started.
			EngineLoop.RunFrame();
			cost.mOKBtn.OnClick();
			Assert.True(Run(() => miyo.level.text == "[ffda00]Lv.01[-]"));
			// After the build, the client's wallet holds 50 badges.
			Assert.Equal(50, LFUserData.Instance.WalletV2.Badge);

			// Its panel shows a slot per product of level 1; the first one's popup starts making it.
			BuildingPanels();
			LFPanelBuilding panel = OpenPanel(miyo);
			// Slot 1 is open but idle and slot 2 is locked; slot 0 is used below.
			Assert.True(panel.getItemSlot(1).normalPanel.activeSelf);
			Assert.True(panel.getItemSlot(2).lockPanel.activeSelf);
			panel.getItemSlot(0).btn.OnClick();
			LFPopupItemInfo info = LFMainUIScene.FindOpenPanel<LFPopupItemInfo>();
			info.makingBtn.OnClick();
			Assert.True(Run(() => panel.getItemSlot(0).makingPanel.activeSelf));
			// Starting the item on the server takes the badge balance from 50 to 40, a cost of 10.
			Assert.Equal(40, (int)Call("GET", "/user/" + MyIdx + "/wallet", MyToken)["badge"]);

			// Finishing it now costs the materion its popup shows for the time left.
			panel.getItemSlot(0).btn.OnClick();
			// The same popup shows again on a second tap; its price label now holds the materion
			// cost of finishing at once, parsed to an int.
			int price = int.Parse(info.makingPrice.text);
			Assert.True(price > 0);
			info.makingBtn.OnClick();
			// Expected wallet is StartMaterion minus price: a price of 30 on a start of 1000 must
			// read 970, on the label and on the server.
			Assert.True(Run(() => main.panelWallet.labelCountMaterion.text == (MasterValues.StartMaterion - price).ToString()));
			Assert.Equal(MasterValues.StartMaterion - price, (int)Call("GET", "/user/" + MyIdx + "/wallet", MyToken)["materion"]);

			// Once the server's clock has passed the end, the app starts again: the slot is done, and a tap collects it.
			server.Offset = TimeSpan.FromHours(2);
			Home(prefabs: BuildingPrefabs);
			BuildingPanels();
			panel = OpenPanel(MapBuilding(BuildingType.building_my));
			LFBuildingItemSlot slot = panel.getItemSlot(0);
			Assert.True(slot.completePanel.activeSelf);
			slot.btn.OnClick();
			Assert.True(Run(() => slot.normalPanel.activeSelf));
			// Collecting leaves item_count 1 in the server's first slot.
			Assert.Equal(1, (int)OnServer("building_my")["slot"][0]["item_count"]);
		}

		// ---- menu tutorial ----

		/// <summary>The tutorial's dialogue panel, the costume present and the guide.</summary>
		internal static void TutorialPrefabs()
		{
			// Registers the guide, the dialogue panel and the costume present popup, all before
			// the scene loads.
			GuidePrefab();
			GameObject panel = Prefab("TutorialScriptPanel");
			LFTutorialScriptPanel script = panel.AddComponent<LFTutorialScriptPanel>();
			script.skipBtn = At<UIButton>(panel.transform, "btn_skip");
			script.nextBtn = At<UIButton>(panel.transform, "btn_next");
			script.tutorialDescription = At<UILabel>(panel.transform, "desc");
			// The typewriter effect is on the same desc object as the description label.
			script.typewriterEffect = At<TypewriterEffect>(panel.transform, "desc");
			script.charName = At<UILabel>(panel.transform, "char_name");
			script.nextSprite = At<UISprite>(panel.transform, "next").gameObject;
			script.writeEffectSound = panel.AddComponent<AudioSource>();
			EngineLoop.RegisterResource("Prefabs/UI/Tutorial/TutoriaScriptlPanel", panel);
			GameObject present = Prefab("popup_present_tutorial");
			// The present's positive button is frame/btn_ok, which the test presses.
			YesNoParts(present.transform, "frame/btn_ok");
			present.AddComponent<LFPresentPopup>();
			EngineLoop.RegisterResource("Prefabs/UI/Popup/popup_present_tutorial", present);
		}

		private int SavedTutorial()
		{
			// Tutorial progress on the server is an int; the test compares it with TutorialStep
			// values cast to int and combined with | as flags.
			return (int)Call("GET", "/v3/tutorial/" + MyIdx, MyToken)["value"];
		}

		[Fact]
		public void MenuTutorialStepsAreSavedAndResumed()
		{
			Home(prefabs: TutorialPrefabs);
			LFTutorialScriptPanel intro = null;
			// The intro dialogue opens without a tap after the home screen.
			Assert.True(Run(() => (intro = TestWorld.Find<LFTutorialScriptPanel>()) != null));
			Assert.False(string.IsNullOrEmpty(intro.tutorialDescription.text));

			// Tapping through the dialog ends the intro step, saves it and opens the costume present.
			for (int i = 0; i < 20 && intro != null && TestWorld.Find<LFPresentPopup>() == null; i++)
			{
				intro.nextBtn.OnClick();
				EngineLoop.RunFrame();
				EngineLoop.RunFrame();
			}
			LFPresentPopup present = TestWorld.Find<LFPresentPopup>();
			Assert.NotNull(present);
			// Saving reaches the server asynchronously, so it is polled; after the dialogue, only
			// TutoIntro is saved.
			Assert.True(Run(() => SavedTutorial() == (int)LFTutorialManager.TutorialStep.TutoIntro, 60));

			present.transform.Find("frame/btn_ok").GetComponent<UIButton>().OnClick();
			// Both flags: the intro and the costume present.
			var done = LFTutorialManager.TutorialStep.TutoIntro | LFTutorialManager.TutorialStep.Present_Costume;
			Assert.True(Run(() => SavedTutorial() == (int)done, 60));
			Assert.True(LFTutorialManager.Instance.CheckStep(done));

			// A new start of the app loads the saved steps and does not replay the intro.
			TestWorld.NewProcess();
			TutorialPrefabs();
			SceneManager.LoadScene(Scenes.Logo);
			Assert.True(Program.Run("Lobby"));
			Assert.True(LFTutorialManager.Instance.CheckStep(done));
			EngineLoop.RunFrame();
			LFTutorialScriptPanel next = TestWorld.Find<LFTutorialScriptPanel>();
			// Either no dialogue panel or one with text other than the intro's shows the intro was
			// not replayed.
			Assert.True(next == null || next.tutorialDescription.text != intro.tutorialDescription.text);
		}
	}
}
