/*
 * Drives the game's home screen, matchmaking and pre-match lobby end to end against a test server,
 * using the host's engine loop. Each test builds only the scene objects and fields the game
 * scripts read, using path-based helpers, then clicks buttons and runs frames until the expected
 * state appears. Other players are simulated in two ways: as socket users that emit events, and as
 * Photon players whose events are raised on their behalf. Scene loads are caught by registered
 * callbacks, and the `loadings` counter tells the loading scene after matching apart from the
 * later hand-over to the battle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Reflection.Emit;
using System.Text;
using Newtonsoft.Json.Linq;
using socket.io;
using UnityEngine;
using UnityEngine.SceneManagement;
using WELVIVIK.Host;
using Xunit;

namespace WELVIVIK.Tests
{
	/// <summary>Party and chat, matchmaking and the pre-match lobby room, from the
	/// home screen after login. The MainUIScene panels beyond the host's, and the loading and lobby scenes, are built here
	/// with only the objects and fields their scripts read.</summary>
	public class PartyMatchTests : IDisposable
	{
		/// <summary>
		/// A fresh server for each test instance; xUnit builds a new instance per test, so no test
		/// sees another's users or rooms.
		/// </summary>
		private readonly GameServer server;

		public PartyMatchTests()
		{
			// Starts the server before the device is reset, so every test begins with a new device
			// identity on a running server.
			server = TestWorld.StartServer();
			TestWorld.NewDevice();
		}

		public void Dispose()
		{
			// Resets the engine loop before stopping the server, so no frame still in flight talks
			// to a stopped server.
			EngineLoop.Reset();
			server.Stop();
		}

		// ---- the world: home screen, prefabs and scenes ----

		/// <summary>Plays the start road to the home screen with the popup prefabs and this area's scenes registered.</summary>
		private LFMainUIScene Home(string nickname = Program.DefaultNickname)
		{
			// Prefabs are registered before the logo scene loads, so any script that loads them by
			// resource path during the start road finds them.
			TestWorld.NewProcess();
			RegisterPrefabs();
			SceneManager.LoadScene(Scenes.Logo);
			// Program.Run plays the whole start road for this nickname; the test stops here if it
			// does not reach the home screen.
			Assert.True(Program.Run(nickname));
			// The scene's sound manager, its sounds left out.
			new GameObject("SoundManager").AddComponent<LFSoundManager>();
			// The wallet's effect arrays are filled after Run, once LFMainUIScene.instance exists.
			LFMainUIWallet wallet = LFMainUIScene.instance.panelWallet;
			wallet.badgeEffects = Effects(wallet.transform, "badge");
			wallet.materionEffects = Effects(wallet.transform, "materion");
			wallet.ticketEffects = Effects(wallet.transform, "ticket");
			return LFMainUIScene.instance;
		}

		/// <summary>The wallet's gain effects, from small to large.</summary>
		private static GameObject[] Effects(Transform wallet, string name)
		{
			// Builds seven particle children, named like effect_badge0 to effect_badge6, and
			// returns their game objects in index order.
			return Enumerable.Range(0, 7).Select(i => Add<ParticleSystem>(wallet, "effect_" + name + i).gameObject).ToArray();
		}

		private static void RegisterPrefabs()
		{
			// Each prefab is built inactive through Prefab and registered under the resource path
			// the scripts load it from.
			GameObject popup = Prefab("popup_yes_no");
			popup.AddComponent<Animator>();
			Add<UILabel>(popup.transform, "frame/text");
			Add<UIButton>(popup.transform, "frame/btn_yes");
			Add<UIButton>(popup.transform, "frame/btn_no");
			popup.AddComponent<LFPopupYesNo>();
			EngineLoop.RegisterResource("Prefabs/UI/Popup/popup_yes_no", popup);

			GameObject block = Prefab("panel_block");
			block.AddComponent<LFPanelBlock>();
			Add<UISprite>(block.transform, "Sprite");
			EngineLoop.RegisterResource("Prefabs/UI/Popup/panel_block", block);

			GameObject btn = Prefab("GroupBtn");
			Add<UIButton>(btn.transform, "Member");
			Add<Transform>(btn.transform, "Member/Sprite");
			Add<UISprite>(btn.transform, "Member/Profile_img");
			Add<UIButton>(btn.transform, "Group_btn");
			Add<UIButton>(btn.transform, "Group_chat");
			btn.AddComponent<LFGroupBtn>();
			EngineLoop.RegisterResource("Prefabs/UI/Group/GroupBtn", btn);

			GameObject row = Prefab("GroupInviteItem");
			// The invite row's fields are set directly, while the other prefabs only get children
			// at the paths their scripts look up.
			LFGroupInviteItem item = row.AddComponent<LFGroupInviteItem>();
			item.nickNameLabel = Add<UILabel>(row.transform, "nickname");
			item.tierPointLabel = Add<UILabel>(row.transform, "tier_point");
			item.inviting = Add<Transform>(row.transform, "inviting").gameObject;
			item.connected = Add<Transform>(row.transform, "connected").gameObject;
			item.disconnected = Add<Transform>(row.transform, "disconnected").gameObject;
			item.inGame = Add<Transform>(row.transform, "ingame").gameObject;
			item.inviteBtn = Add<UIButton>(row.transform, "btn_invite");
			EngineLoop.RegisterResource("Prefabs/UI/Group/GroupInviteItem", row);
		}

		private static GameObject Prefab(string name)
		{
			GameObject go = new GameObject(name);
			go.SetActive(false);
			return go;
		}

		/// <summary>A child at a slash path, made where missing; the component found or added.</summary>
		private static T Add<T>(Transform parent, string path) where T : Component
		{
			// Walks the path one segment at a time and creates any child that is missing; with a
			// null parent, the first segment becomes a new root object.
			foreach (string name in path.Split('/'))
			{
				Transform child = parent == null ? null : parent.Find(name);
				if (child == null)
				{
					child = new GameObject(name).transform;
					// SetParent with false keeps the default local position, so the new child sits
					// at its parent's origin.
					child.SetParent(parent, false);
				}
				parent = child;
			}
			// Reuses a component already on the last object, so calling Add twice on one path
			// returns the same component rather than a second one.
			return parent.GetComponent<T>() ?? parent.gameObject.AddComponent<T>();
		}

		private static T Inactive<T>(Transform parent, string name) where T : Component
		{
			// The object is inactive while the component is added, so, as in Unity, the script's
			// start-up does not run until the caller has filled its fields and activated it.
			GameObject go = new GameObject(name);
			go.SetActive(false);
			go.transform.SetParent(parent, false);
			return go.AddComponent<T>();
		}

		/// <summary>The panels under MainUI's "popup" are registered as its Awake does for a scene that holds them.</summary>
		private static void RegisterPanels(LFMainUIScene main)
		{
			// Calls the private initializePanels by reflection; if the method is renamed,
			// GetMethod returns null and Invoke throws.
			typeof(LFMainUIScene).GetMethod("initializePanels", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, null);
		}

		/// <summary>Runs frames until done, giving the REST replies (real HTTP on loopback) time to arrive.</summary>
		private static bool Until(Func<bool> done, int frames = 500)
		{
			// Returns the engine loop's result, false once the frame budget runs out, and callers
			// assert on it.
			return EngineLoop.RunUntil(() =>
			{
				// The two-millisecond sleep each frame lets loopback HTTP replies land between
				// frames; 500 frames allow about a second of waiting.
				System.Threading.Thread.Sleep(2);
				return done();
			}, frames);
		}

		private static void Frames(int count = 3)
		{
			// Three frames by default, enough for start-up and queued callbacks to settle after a
			// setup step.
			for (int i = 0; i < count; i++)
				EngineLoop.RunFrame();
		}

		// ---- party and chat ----

		/// <summary>The player has done the tutorials that lock the party (the mask the server would load).</summary>
		private static void PastTutorials()
		{
			// ~0 sets every bit of the step mask, so any check for a finished tutorial step
			// passes.
			LFTutorialManager.Instance.tutorialStep = (LFTutorialManager.TutorialStep)~0;
		}

		/// <summary>Another player on the server, a friend of the logged-in one, connected to the group socket server.</summary>
		private GroupSocketServer.RemoteUser Friend(string nickname, out int idx)
		{
			// SeedUser returns the new user's token and gives back its index; the friend request
			// is sent as the new user and accepted as the logged-in one.
			string token = server.SeedUser("sn-" + nickname, nickname, out idx);
			int me = LFUserData.Instance.UserInfoV2.UserIdx;
			Send("POST", "/friend/request", token, new JObject { { "requester", idx }, { "target", me } });
			Send("PUT", "/friend/accept", LFUserData.Instance.Token, new JObject { { "requester", me }, { "target", idx } });
			// The socket user id is the decimal user index, which is the same string the
			// invitation's extra_data carries as user_id.
			return GroupSocketServer.ConnectUser(idx.ToString());
		}

		private void Send(string method, string path, string token, JObject body)
		{
			// Blocks on .Result and fails the test on any non-success status, so later steps can
			// rely on the friendship existing.
			using (HttpClient http = new HttpClient())
			{
				HttpRequestMessage request = new HttpRequestMessage(new HttpMethod(method), server.BaseUrl + path);
				request.Headers.TryAddWithoutValidation("Authorization", token);
				request.Content = new StringContent(body.ToString(), Encoding.UTF8, "application/json");
				Assert.True(http.SendAsync(request).Result.IsSuccessStatusCode);
			}
		}

		/// <summary>The party bar of MainUI with the player's own button and the invitation popup.</summary>
		private static LFGroupUIPanel GroupBar(LFMainUIScene main)
		{
			// The bar stays inactive until its own button and invite popup are assigned, so its
			// start-up sees them.
			LFGroupUIPanel bar = Inactive<LFGroupUIPanel>(main.transform, "group");
			Add<Transform>(bar.transform, "buttons");
			GameObject mine = new GameObject("my_group_btn");
			// The own button is activated only after isMine is set, so LFGroupBtn starts already
			// knowing it is the player's.
			mine.SetActive(false);
			mine.transform.SetParent(bar.transform, false);
			Add<Transform>(mine.transform, "Sprite");
			Add<UISprite>(mine.transform, "Member/Profile_img");
			mine.AddComponent<UIButton>();
			bar.myGroupBtn = mine.AddComponent<LFGroupBtn>();
			bar.myGroupBtn.isMine = true;
			mine.SetActive(true);
			LFPopupYesNo invite = bar.invitePopup = Inactive<LFPopupYesNo>(main.transform, "popup_invite");
			invite.gameObject.AddComponent<Animator>();
			Add<UILabel>(invite.transform, "frame/text");
			Add<UIButton>(invite.transform, "frame/btn_yes");
			Add<UIButton>(invite.transform, "frame/btn_no");
			bar.gameObject.SetActive(true);
			return bar;
		}

		private static LFGroupInvitePopup InvitePopup(LFMainUIScene main)
		{
			// Placed under MainUI's "popup" child, which is where RegisterPanels finds the panels
			// to register.
			LFGroupInvitePopup popup = Inactive<LFGroupInvitePopup>(main.transform.Find("popup"), "popup_group_invite");
			Add<UITable>(popup.transform, "List/Grid");
			Add<UIButton>(popup.transform, "BtnClose");
			Add<UIButton>(popup.transform, "BtnRefresh");
			popup.friendToggle = Add<UIToggle>(popup.transform, "toggle_friend");
			popup.recentToggle = Add<UIToggle>(popup.transform, "toggle_recent");
			popup.friendLabel = Add<UILabel>(popup.transform, "toggle_friend/label");
			popup.recentLabel = Add<UILabel>(popup.transform, "toggle_recent/label");
			popup.friendCheckObj = Add<Transform>(popup.transform, "toggle_friend/check").gameObject;
			popup.recentCheckObj = Add<Transform>(popup.transform, "toggle_recent/check").gameObject;
			return popup;
		}

		private static List<LFGroupBtn> SpawnedButtons(LFGroupUIPanel bar)
		{
			// Passing true includes inactive buttons, so hidden slots are counted too.
			return bar.transform.Find("buttons").GetComponentsInChildren<LFGroupBtn>(true).ToList();
		}

		private static LFChatPanel ChatPanel(Transform parent)
		{
			// The chat lives inside a team-battle room panel, because that is the owner the chat
			// panel is reached from.
			LFTeamBattleGameRoomPanel room = Inactive<LFTeamBattleGameRoomPanel>(parent, "room");
			room.backBtn = Add<UIButton>(room.transform, "btn_back");
			room.matchBtn = Add<UIButton>(room.transform, "btn_match");
			LFChatPanel chat = room.chatPanel = Add<LFChatPanel>(room.transform, "chat");
			chat.scrollView = Add<UIScrollViewExtend>(chat.transform, "scroll");
			chat.table = Add<UITable>(chat.transform, "scroll/table");
			chat.myChatItemObj = ChatItem("chat_mine");
			chat.otherChatItemObj = ChatItem("chat_other");
			room.gameObject.SetActive(true);
			// One frame lets the just-activated room and chat scripts start before the test calls
			// Chat.
			EngineLoop.RunFrame();
			return chat;
		}

		/// <summary>A chat line prefab: an active object kept under an inactive holder, so its copies show.</summary>
		private static GameObject ChatItem(string name)
		{
			GameObject go = new GameObject(name);
			// The holder is inactive while the item itself stays active, so copies made under the
			// table come out active and visible.
			go.transform.SetParent(Prefab("prefabs").transform, false);
			go.AddComponent<BoxCollider>();
			go.AddComponent<UIDragScrollView>();
			LFChatItem item = go.AddComponent<LFChatItem>();
			item.background = Add<UISprite>(go.transform, "bg");
			item.chatLabel = Add<UILabel>(go.transform, "label");
			return go;
		}

		[Fact]
		public void AFriendInvitedFromThePartyBarJoinsThePartyAndChatShowsTheLines()
		{
			// Test flow: home, party invite from the bar, the friend accepts over the socket, the
			// bar grows to two buttons, then one chat line.
			LFMainUIScene main = Home();
			PastTutorials();
			Assert.True(LFSocketManager.Instance.IsConnected());
			int friendIdx;
			GroupSocketServer.RemoteUser friend = Friend("Friendy", out friendIdx);
			LFGroupUIPanel bar = GroupBar(main);
			LFGroupInvitePopup popup = InvitePopup(main);
			// Panels are registered only after the bar and popup exist, since registration looks
			// for them under MainUI.
			RegisterPanels(main);
			Frames();

			// Alone, the leader's bar holds only the plus button.
			LFGroupBtn plus = Assert.Single(SpawnedButtons(bar));
			plus.transform.Find("Group_btn").GetComponent<UIButton>().OnClick();
			LFGroupInviteItem row = null;
			// The row appears only after the friend list arrives over HTTP, so the test waits with
			// Until rather than a fixed number of frames.
			Assert.True(Until(() => (row = popup.GetComponentInChildren<LFGroupInviteItem>()) != null));
			Assert.Equal("Friendy", row.nickNameLabel.text);
			Assert.True(row.connected.activeSelf);

			row.inviteBtn.OnClick();
			// Waits for the socket server to deliver "invited" to the friend, then runs frames so
			// the row can switch to its inviting marker.
			Assert.True(EngineLoop.RunUntil(() => friend.Received.Any(e => e.Key == "invited"), 100));
			Frames();
			Assert.True(row.inviting.activeSelf);
			JObject invited = JObject.Parse(friend.Received.First(e => e.Key == "invited").Value);
			Assert.Equal(LFUserData.Instance.UserInfoV2.Nickname, (string)invited["extra_data"]["user_nickname"]);

			// The friend accepts with the invitation_id from the payload it received; the reply is
			// a JSON array whose first element carries error "0" on success.
			string ack = friend.Emit("acceptInvitation", new JObject
			{
				{ "req_id", 1 },
				{ "invitation_id", invited["invitation_id"] },
				{ "extra_data", new JObject { { "user_id", friendIdx.ToString() }, { "user_nickname", "Friendy" }, { "user_score", 0 }, { "user_icon", 1 } } },
			}.ToString());
			Assert.Equal("0", (string)JArray.Parse(ack)[0]["error"]);
			// Two spawned buttons after acceptance: the friend's member button and the plus
			// button.
			Assert.True(EngineLoop.RunUntil(() => SpawnedButtons(bar).Count == 2, 100));

			LFGroupData party = LFSocketManager.Instance.groupData;
			Assert.True(party.IsGrouping() && party.iAmMaster);
			Assert.Equal("Friendy", party.groupMembers.Single(m => !m.isMine).userNickName);
			Assert.True(bar.myGroupBtn.transform.Find("Sprite").gameObject.activeSelf);
			// Exactly one spawned button shows its Member child, which is the friend's.
			Assert.Single(SpawnedButtons(bar), b => b.transform.Find("Member").gameObject.activeSelf);

			LFChatPanel chat = ChatPanel(main.transform);
			// False is passed for the first argument of Chat; the line is expected to appear as
			// the label of the first chat item in the table.
			chat.Chat(false, "hello");
			Assert.Equal("hello", chat.table.GetComponentInChildren<LFChatItem>().chatLabel.text);
		}

		// ---- matchmaking ----

		/// <summary>The battle menu of MainUI: the main menu's battle button, the battle panel, the start-battle popup,
		/// the matching popup and the party tooltip.</summary>
		internal static LFMainUIMainMenu BattleMenu(LFMainUIScene main)
		{
			// The menu is built active and set as mainMenu, while the battle popups stay inactive
			// under "popup" until the game opens them.
			Transform popups = main.transform.Find("popup");
			LFMainUIMainMenu menu = Inactive<LFMainUIMainMenu>(main.transform, "main_menu");
			menu.btnBattle = Add<UIButton>(menu.transform, "btn_battle");
			menu.btnRanking = Add<UIButton>(menu.transform, "btn_ranking");
			menu.btnCharacter = Add<UIButton>(menu.transform, "btn_character");
			menu.btnShop = Add<UIButton>(menu.transform, "btn_shop");
			menu.btnFriends = Add<UIButton>(menu.transform, "btn_friends");
			menu.friendNewBadge = Add<Transform>(menu.transform, "btn_friends/badge").gameObject;
			menu.gameObject.SetActive(true);
			main.mainMenu = menu;

			LFPanelBattle battle = Inactive<LFPanelBattle>(popups, "panel_battle");
			battle.gameObject.AddComponent<Animator>();
			battle.btnClose = Add<UIButton>(battle.transform, "btn_close");
			battle.btnStoryMode = Add<UIButton>(battle.transform, "btn_story");
			battle.btnSurvival = Add<UIButton>(battle.transform, "btn_survival");
			battle.btnTeamBattle = Add<UIButton>(battle.transform, "btn_team");

			LFPopupStartBattle start = Inactive<LFPopupStartBattle>(popups, "popup_start_battle");
			start.gameObject.AddComponent<Animator>();
			foreach (string path in new[] { "frame/btn_close", "frame/btn_play" })
				Add<UIButton>(start.transform, path);
			foreach (string path in new[] { "frame/title/name", "frame/description", "frame/btn_play/name" })
				Add<UILabel>(start.transform, path);

			LFPopupSelectChapterStoryMode story = Inactive<LFPopupSelectChapterStoryMode>(popups, "popup_select_chapter");
			story.gameObject.AddComponent<Animator>();
			foreach (string path in new[] { "frame/btn_arrow_left", "frame/btn_arrow_right", "frame/btn_close" })
				Add<UIButton>(story.transform, path);
			Transform episode = Add<Animator>(story.transform, "frame/episode").transform;
			foreach (string path in new[] { "bg/btn_play", "bg/difficulty/btn_plus", "bg/difficulty/btn_minus" })
				Add<UIButton>(episode, path);
			foreach (string path in new[] { "title/name", "bg/description", "bg/btn_play/name", "bg/difficulty/name", "bg/btn_play/count/count" })
				Add<UILabel>(episode, path);
			// The current episode panel is the same episode object the buttons and labels were
			// added under.
			story.currentEpisodePanel = episode.gameObject.AddComponent<LFItemChapterStoryMode>();
			story.currentEpisodePanel.texTitleImg = Add<UITexture>(episode, "bg/img");
			story.currentEpisodePanel.lockPanel = Add<Transform>(episode, "lock").gameObject;

			// The matching popup is made through Add and therefore starts active; Init is called
			// directly once its fields are set.
			LFPopupMatching matching = main.matchingPopup = Add<LFPopupMatching>(main.transform, "popup_matching");
			matching.cancelButton = Add<UIButton>(matching.transform, "btn_cancel");
			matching.testButton = Add<UIButton>(matching.transform, "btn_force");
			matching.infoLabel = Add<UILabel>(matching.transform, "label_info");
			matching.Init();

			LFGroupTooltip tooltip = main.groupTooltip = Inactive<LFGroupTooltip>(main.transform, "group_tooltip");
			Add<UILabel>(tooltip.transform, "ID_name");
			Add<UILabel>(tooltip.transform, "Btn1/Txt");
			Add<UILabel>(tooltip.transform, "Btn2/Txt");
			Add<UIButton>(tooltip.transform, "Btn1");
			Add<UIButton>(tooltip.transform, "Btn2");
			// The tooltip gets its own UIButton as well as Btn1 and Btn2 before it is activated.
			tooltip.gameObject.AddComponent<UIButton>();
			tooltip.gameObject.SetActive(true);
			// Registration runs last, once every panel under "popup" exists.
			RegisterPanels(main);
			return menu;
		}

		[Fact]
		public void SurvivalMatchingJoinsTheMatchedLobbyRoomAndLoadsTheLoadingScene()
		{
			LFMainUIScene main = Home();
			PastTutorials();
			LFMainUIMainMenu menu = BattleMenu(main);
			bool loading = false;
			// The LoadingScene callback only raises a flag, so the test sees the scene load
			// without building the scene.
			EngineLoop.RegisterScene("LoadingScene", () => loading = true);
			int otherIdx;
			server.SeedUser("sn-Rival", "Rival", out otherIdx);
			// The rival is connected but sends no matching request until the player's own request
			// is running.
			GroupSocketServer.RemoteUser other = GroupSocketServer.ConnectUser(otherIdx.ToString());
			Frames();

			menu.btnBattle.OnClick();
			LFPanelBattle battle = TestWorld.Find<LFPanelBattle>();
			Assert.True(battle.gameObject.activeSelf);
			battle.btnSurvival.OnClick();
			LFPopupStartBattle start = TestWorld.Find<LFPopupStartBattle>();
			// The survival button fills the start popup's title from the master-data string for
			// survival.
			Assert.Equal(LFMasterData.GetString("Battle_Popup_Survival_Text_Title"), start.transform.Find("frame/title/name").GetComponent<UILabel>().text);
			start.transform.Find("frame/btn_play").GetComponent<UIButton>().OnClick();
			Assert.True(main.matchingPopup.gameObject.activeSelf);

			// A second player asks for the same mode while the room waits.
			Frames(5);
			string ack = other.Emit("matchingStart", new JObject { { "req_id", 1 }, { "type", "survival" }, { "subtype", "" } }.ToString());
			// Reply shape: a JSON array whose first element has error "0".
			Assert.Equal("0", (string)JArray.Parse(ack)[0]["error"]);
			Assert.True(Until(() => loading, 600));

			LFMatchMakingResponse.Data matched = LFMatchMakingManager.Instance.curMatchingInfo.data;
			// Both id lists are sorted numerically, so the check holds whatever order the server
			// lists the players in. For example, ids 12 and 3 both become "3","12".
			Assert.Equal(new[] { LFUserData.Instance.UserInfoV2.UserIdx, otherIdx }.OrderBy(id => id).Select(id => id.ToString()), matched.players.Select(p => p.id).OrderBy(id => int.Parse(id)));
			Assert.Equal(LFGameManager.GameMode.Survival, LFMatchMakingManager.Instance.curGameMode);
			Assert.True(PhotonNetwork.inRoom);
			// The client joins a Photon room named after the match's roomName with "_lobby"
			// appended.
			Assert.Equal(matched.roomName + "_lobby", PhotonNetwork.room.Name);
		}

		[Fact]
		public void StoryChapterSelectMatchesIntoTheStoryLobbyRoom()
		{
			LFMainUIScene main = Home();
			PastTutorials();
			LFMainUIMainMenu menu = BattleMenu(main);
			bool loading = false;
			EngineLoop.RegisterScene("LoadingScene", () => loading = true);
			GroupSocketServer.RemoteUser[] others = new[] { "Ally", "Buddy" }.Select(nick =>
			{
				int idx;
				server.SeedUser("sn-" + nick, nick, out idx);
				return GroupSocketServer.ConnectUser(idx.ToString());
			}).ToArray();
			// The ticket count is read before play, so the server-side wallet can later be checked
			// for exactly one ticket spent.
			int tickets = LFUserData.Instance.WalletV2.Ticket;
			Frames();

			// Story opens the chapter select once the cleared-episode list arrives: ep1 open, ep2 locked to its right.
			menu.btnBattle.OnClick();
			TestWorld.Find<LFPanelBattle>().btnStoryMode.OnClick();
			LFPopupSelectChapterStoryMode popup = TestWorld.Find<LFPopupSelectChapterStoryMode>();
			Transform current = popup.currentEpisodePanel.transform;
			// The title turns to episode 1's name only after the cleared-episode list arrives over
			// HTTP, so this waits with Until.
			Assert.True(Until(() => current.Find("title/name").GetComponent<UILabel>().text == LFMasterData.GetString("episode_ep1_nm")));
			Assert.False(popup.currentEpisodePanel.lockPanel.activeSelf);
			Assert.True(popup.rightEpisodePanel.gameObject.activeSelf && popup.rightEpisodePanel.lockPanel.activeSelf);
			Assert.False(popup.leftEpisodePanel.gameObject.activeSelf);

			// Hard, then play: the matching popup shows while two more players ask for the same episode and difficulty.
			current.Find("bg/difficulty/btn_plus").GetComponent<UIButton>().OnClick();
			Assert.Equal(LFMasterData.GetString("Battle_Popup_Story_Level_Hard"), current.Find("bg/difficulty/name").GetComponent<UILabel>().text);
			current.Find("bg/btn_play").GetComponent<UIButton>().OnClick();
			Assert.True(main.matchingPopup.gameObject.activeSelf);
			Frames(5);
			foreach (GroupSocketServer.RemoteUser other in others)
				other.Emit("matchingStart", new JObject { { "req_id", 1 }, { "type", "story" }, { "subtype", "ep1_2" } }.ToString());
			Assert.True(Until(() => loading, 600));

			LFMatchMakingManager matching = LFMatchMakingManager.Instance;
			Assert.Equal(3, matching.curMatchingInfo.data.players.Count);
			Assert.Equal(LFGameManager.GameMode.Story, matching.curGameMode);
			Assert.Equal("ep1", matching.episodeCode);
			Assert.Equal(EPISODEDIFFICULTY.hard, matching.episodeDifficulty);
			Assert.Equal(matching.curMatchingInfo.data.roomName + "_lobby", PhotonNetwork.room.Name);
			// The room's custom properties carry the game mode as an int and the player count,
			// here 3.
			Assert.Equal((int)LFGameManager.GameMode.Story, PhotonNetwork.room.CustomProperties["gamemode"]);
			Assert.Equal(3, PhotonNetwork.room.CustomProperties["playercount"]);
			// "$..ticket" searches the wallet reply at any depth and takes the ticket field
			// wherever the server nests it.
			Assert.Equal(tickets - 1, (int)Get("/user/" + LFUserData.Instance.UserInfoV2.UserIdx + "/wallet").SelectToken("$..ticket"));
		}

		private JObject Get(string path)
		{
			// Sends a GET with the logged-in token; the status is not checked, so the body must
			// parse as a JSON object.
			using (HttpClient http = new HttpClient())
			{
				HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, server.BaseUrl + path);
				request.Headers.TryAddWithoutValidation("Authorization", LFUserData.Instance.Token);
				return JObject.Parse(http.SendAsync(request).Result.Content.ReadAsStringAsync().Result);
			}
		}

		// ---- pre-match lobby room ----

		/// <summary>The characters the room spawns: the actor with its view, agent and hit box, each costume's model, the name tag.</summary>
		private static void RegisterCharacters()
		{
			GameObject player = Prefab("Player_3d");
			player.AddComponent<PhotonView>();
			player.AddComponent<LFActor3DView>();
			player.AddComponent<UnityEngine.AI.NavMeshAgent>();
			player.AddComponent<BoxCollider>();
			player.AddComponent<LFPlayer>();
			Add<Transform>(player.transform, "Order");
			EngineLoop.RegisterResource("AssetBundle/Character/Player_3d", player);
			// Distinct registers each model resource once, even when several costumes share one.
			foreach (string resource in LFMasterData.Instance.costumeData.Values.Select(c => c.resource).Distinct())
			{
				GameObject model = Prefab(resource);
				model.AddComponent<PhotonView>();
				model.AddComponent<Animator>();
				model.AddComponent<LFPlayerAnimatorController>();
				EngineLoop.RegisterResource("AssetBundle/Character/Pc/" + resource, model);
			}
			GameObject tag = Prefab("PlayerName");
			LFPlayerNameView view = tag.AddComponent<LFPlayerNameView>();
			// Walks the name view's public fields. GameObject fields get a child named after the
			// field. Concrete component fields, other than LF types, get that component on such a
			// child. LF-typed fields stay unset.
			foreach (FieldInfo field in typeof(LFPlayerNameView).GetFields())
			{
				if (field.FieldType == typeof(GameObject))
					field.SetValue(view, Add<Transform>(tag.transform, field.Name).gameObject);
				else if (typeof(Component).IsAssignableFrom(field.FieldType) && !field.FieldType.IsAbstract && !field.FieldType.Name.StartsWith("LF"))
				{
					GameObject part = Add<Transform>(tag.transform, field.Name).gameObject;
					field.SetValue(view, part.GetComponent(field.FieldType) ?? part.AddComponent(field.FieldType));
				}
			}
			// hpSlider was filled by the loop above, and its bar is attached here so the slider
			// has a foreground to size.
			view.hpSlider.foregroundWidget = Add<UISprite>(view.hpSlider.transform, "bar");
			EngineLoop.RegisterResource("Prefabs/UI/PlayerName", tag);
		}

		/// <summary>LobbyScene: the camera, and under the UI root the lobby script with its input, character select, emoticon popup,
		/// start dim, HUD panel (slots, timer, ready, emoticons) and character panel.</summary>
		private static void BuildLobbyScene()
		{
			GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
			camera.AddComponent<Camera>();
			camera.AddComponent<AudioListener>();
			camera.AddComponent<UnityStandardAssets.ImageEffects.Blur>();
			camera.AddComponent<LFCameraFollow2D>();
			// The UI root gets its own UI camera, separate from the main camera that follows the
			// player.
			Transform root = new GameObject("UI Root").AddComponent<UIRoot>().transform;
			Add<Camera>(root, "Camera").gameObject.AddComponent<UICamera>();
			// The lobby stays inactive until every field and child is in place, and it is
			// activated last.
			LFLobbyScene lobby = Inactive<LFLobbyScene>(root, "LobbyScene");
			Transform t = lobby.transform;
			LFInputPanel input = Add<LFInputPanel>(t, "input");
			input.moveController = Add<Transform>(input.transform, "move").gameObject;
			input.attackController = Add<Transform>(input.transform, "attack").gameObject;
			input.skillBtn = Add<UIButton>(input.transform, "skill").gameObject;
			lobby.inputPanel = input.gameObject;
			lobby.inputControlPanel = Add<LFChargeControlPanel>(t, "control");
			lobby.charSelectPopup = Add<LFLobbyCharSelectPopup>(t, "popup_char_select");
			lobby.charSelectPopup.charSelectBtns = Enumerable.Range(0, 7).Select(i => Add<UIButton>(lobby.charSelectPopup.transform, "btn_char" + i)).ToArray();
			lobby.eIconSelectPopup = Add<LFLobbyEIconSelectPopup>(t, "popup_eicon");
			lobby.eIconSelectPopup.eIconBtns = Enumerable.Range(0, 4).Select(i => Add<UIButton>(lobby.eIconSelectPopup.transform, "btn_eicon" + i)).ToArray();
			lobby.startdim = Add<LFGameStartDim>(t, "dim");

			LFLobbyPanel hud = lobby.lobbyPanel = Inactive<LFLobbyPanel>(t, "lobby_panel");
			Transform h = hud.transform;
			// Three lists of six slots each, with the same children in every slot, so any mode's
			// list can be drawn.
			foreach (string list in new[] { "StoryCharList", "SurvivalCharList", "TeamBattleCharList" })
				for (int i = 0; i < 6; i++)
				{
					Transform slot = Add<Animator>(h, "TopMenu/TopLeft/" + list + "/CharSlot_" + i).transform;
					Add<UISprite>(slot, "Thumbnail");
					Add<UILabel>(slot, "Name");
					Add<UISprite>(slot, "HpGauge/bar");
					Add<UILabel>(slot, "Life/Label");
					foreach (string part in new[] { "Dead", "Cam", "Buff", "Ready" })
						Add<Transform>(slot, part);
					Add<UISprite>(slot, "empty_icon");
				}
			Add<Transform>(h, "TopMenu/TopLeft/TeamBattleCharList/VS");
			Add<Transform>(h, "TopMenu/TopRight/BuffList");
			Add<UILabel>(h, "TopRight/Time/Label");
			UIButton ready = Add<UIButton>(h, "BottomMenu/Ready_btn");
			// The ready and select buttons are wired to the HUD's handlers here, since there is no
			// scene that would wire them.
			ready.onClick.Add(new EventDelegate(hud.OnClickReady));
			Add<Transform>(h, "BottomMenu/Ready_btn/Ready_on");
			Add<Transform>(h, "BottomMenu/Ready_btn/Ready_off/btn_eft");
			Add<UIButton>(h, "BottomMenu/CharSelect_btn").onClick.Add(new EventDelegate(hud.OnClickCharSelect));
			Add<Transform>(h, "BottomMenu/CharSelect_btn/Select_off");
			Add<UISprite>(h, "BottomMenu/Emotion_btn/btnIcon");
			Add<UISprite>(h, "BottomMenu/EmotionList");
			Add<UIGrid>(h, "BottomMenu/EmotionList/Grid");
			Add<UISprite>(h, "BottomMenu/EmotionList/Emotion_Item/Icon");
			Add<LFUIData>(h, "BottomMenu/EmotionList/Emotion_Item");
			// The HUD is activated before the character panel is built.
			hud.gameObject.SetActive(true);

			LFPanelCharacter panel = lobby.panelCharacter = Inactive<LFPanelCharacter>(t, "panel_character");
			panel.gameObject.AddComponent<Animator>();
			Transform p = panel.transform;
			foreach (string path in new[] { "frame/btn_back", "frame/box_character/arrow_left", "frame/box_character/arrow_right", "frame/btn_equip", "frame/btn_charselect" })
				Add<UIButton>(p, path);
			foreach (string path in new[] { "frame/title", "frame/header/name", "frame/btn_equip/name" })
				Add<UILabel>(p, path);
			Add<UISprite>(p, "frame/box_character/emblem");
			Add<UIGrid>(p, "frame/box_character/grid_page");
			Add<UISprite>(p, "frame/box_character/page/page_on");
			// The page holder is hidden once its page_on child has been made.
			p.Find("frame/box_character/page").gameObject.SetActive(false);
			for (int i = 0; i < 5; i++)
				Add<UISprite>(p, "frame/header/table/star" + i);
			Add<UITable>(p, "frame/header/table");
			foreach (string stat in new[] { "hp", "attack", "critical" })
			{
				foreach (string bar in new[] { "down", "normal", "up" })
				{
					Add<UILabel>(p, "frame/stats/" + stat + "/guage/" + bar + "/text");
					Add<UIProgressBar>(p, "frame/stats/" + stat + "/guage/" + bar);
				}
				Add<LFCostumeProgressBar>(p, "frame/stats/" + stat + "/guage");
			}
			// Three skill items, numbered item_1 to item_3, each linked to its own speech box.
			for (int i = 1; i <= 3; i++)
			{
				Add<UISprite>(p, "frame/stats/item_" + i + "/icon");
				LFSpeechBox box = Add<LFSpeechBox>(p, "frame/stats/item_" + i + "/speech");
				box.labelTitle = Add<UILabel>(box.transform, "title");
				box.labelDescription = Add<UILabel>(box.transform, "desc");
				Add<LFCostumeSkillButton>(p, "frame/stats/item_" + i).speechBox = box;
			}
			Add<UIGrid>(p, "frame/character_select/grid");
			Add<Transform>(p, "frame/RenderTextuerRoot");
			panel.dimSprite = Add<UISprite>(p, "dim");
			panel.patternSprite = Add<UISprite>(p, "pattern");
			lobby.gameObject.SetActive(true);
		}

		/// <summary>A lobby map (LobbyScene_*): one player spawn marker a slot.</summary>
		private static void BuildLobbyMap()
		{
			LFMapComponent map = new GameObject("Map").AddComponent<LFMapComponent>();
			Add<LFMapItemManager>(map.transform, "Items");
			// Six spawn markers, 3 units apart on x, so slot 2 spawns at (6,0,0); the first param
			// is the slot index as text.
			for (int slot = 0; slot < 6; slot++)
			{
				LFMapTrigger marker = Add<LFMapTrigger>(map.transform, "Triggers/spawn" + slot);
				marker.transform.position = new Vector3(slot * 3, 0, 0);
				marker.triggerType = MapTriggerType.PLAYERSPAWN;
				marker.triggerTeam = LFMapTrigger.TEAM.TEAM_NONE;
				marker.triggerParams = new[] { slot.ToString(), "0" };
			}
			// The trigger root is added after the markers exist under "Triggers".
			map.transform.Find("Triggers").gameObject.AddComponent<LFMapTriggerRoot>();
		}

		private static void BuildLoadingScene()
		{
			new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
			Transform root = new GameObject("UI Root").AddComponent<UIRoot>().transform;
			// Progress label and bar under an inactive loading script, which is activated once
			// both are in place.
			LFLoadingScene loading = Inactive<LFLoadingScene>(root, "LoadingScene");
			Add<UILabel>(loading.transform, "ProgressBar/Label");
			Add<UIProgressBar>(loading.transform, "ProgressBar");
			loading.gameObject.SetActive(true);
		}

		/// <summary>An event of the other matched player's client, as its lobby sends it.</summary>
		private static void RaiseAs(PhotonPlayer other, LFGAMEPROTOCOLID code, object content, bool toAll = true)
		{
			// With toAll false, the event goes to a target list holding the single actor number 0
			// instead of to every receiver.
			RaiseEventOptions options = toAll ? new RaiseEventOptions { Receivers = ReceiverGroup.All } : new RaiseEventOptions { TargetActors = new int[1] };
			// RaiseEventAs makes the event appear to come from the other player; the test fails if
			// it cannot be raised.
			Assert.True(PhotonNetwork.RaiseEventAs(other, (byte)code, content, options));
		}

		/// <summary>
		/// Counts LoadingScene loads: 1 after matching, 2 at the hand-over to the battle. It starts
		/// at 0 for each test, since xUnit builds a new instance per test.
		/// </summary>
		private int loadings;

		/// <summary>Survival matching from the home screen into the lobby room, alone or with a second player whose client joins
		/// the room and reports its load done; returns once the server plugin's start has run the lobby rule.</summary>
		private LFLobbyScene EnterLobby(bool withRival, out PhotonPlayer other)
		{
			LFMainUIScene main = Home();
			PastTutorials();
			LFMainUIMainMenu menu = BattleMenu(main);
			RegisterCharacters();
			// The second loading scene is the battle's: here it only marks the hand-over.
			EngineLoop.RegisterScene("LoadingScene", () =>
			{
				// Only the first load builds the loading scene; the second only raises the count,
				// which the tests wait on.
				if (++loadings == 1)
					BuildLoadingScene();
			});
			EngineLoop.RegisterScene("LobbyScene", BuildLobbyScene);
			EngineLoop.RegisterScene("LobbyScene_Survival", BuildLobbyMap);
			int rivalIdx;
			server.SeedUser("sn-Rival", "Rival", out rivalIdx);
			GroupSocketServer.RemoteUser rival = GroupSocketServer.ConnectUser(rivalIdx.ToString());
			Frames();

			menu.btnBattle.OnClick();
			TestWorld.Find<LFPanelBattle>().btnSurvival.OnClick();
			TestWorld.Find<LFPopupStartBattle>().transform.Find("frame/btn_play").GetComponent<UIButton>().OnClick();
			Frames(5);
			other = null;
			if (withRival)
				rival.Emit("matchingStart", new JObject { { "req_id", 1 }, { "type", "survival" }, { "subtype", "" } }.ToString());
			// Alone, the player is matched into a lobby room without the rival; 900 frames cover
			// the matching wait.
			Assert.True(Until(() => PhotonNetwork.inRoom && PhotonNetwork.room.Name.EndsWith("_lobby"), 900));
			if (withRival)
			{
				// The rival joins as a remote Photon player with its user index as uuid and the
				// gi_train costume.
				other = PhotonNetwork.AddRemotePlayer("Rival", new ExitGames.Client.Photon.Hashtable { { "uuid", rivalIdx.ToString() }, { "costumecode", "gi_train" } });
				// The rival's plugin-ready event goes only to the target list, as that player's
				// lobby would send it after loading.
				RaiseAs(other, LFGAMEPROTOCOLID.SERVER_PLUGIN_READY, new LFServerPluginReqData().SerializeToStr(), false);
			}
			LFLobbyRule rule = null;
			// Waits until the game manager's rule is the lobby rule and has started, then checks
			// one or two playing players.
			Assert.True(Until(() => (rule = LFGameManager.Instance.Rule as LFLobbyRule) != null && rule.IsGameStart, 900));
			Assert.Equal(withRival ? 2 : 1, rule.playingPlayer.Count);
			return LFLobbyScene.instance;
		}

		[Fact]
		public void TheMatchedPlayersPickTheirCharactersInTheLobbyRoomAndStartGameHandsOverToTheBattle()
		{
			PhotonPlayer other;
			LFLobbyScene lobby = EnterLobby(true, out other);
			string roomName = LFMatchMakingManager.Instance.curMatchingInfo.data.roomName;

			// The server's start opens the character select over the lobby, with the player spawned in the room.
			Transform hud = lobby.lobbyPanel.transform;
			Transform slots = hud.Find("TopMenu/TopLeft/SurvivalCharList");
			// The player's actor exists only once the lobby rule has spawned it.
			LFPlayer me = LFGameManager.Instance.ActorManager.GetMyPlayer();
			Assert.NotNull(me);
			Transform frame = lobby.panelCharacter.transform.Find("frame");
			Assert.True(lobby.panelCharacter.gameObject.activeSelf);
			Assert.False(hud.Find("TopMenu").gameObject.activeSelf);
			Assert.Equal(LFMasterData.GetString("costume_" + MasterValues.StartCostume + "_nm"), frame.Find("header/name").GetComponent<UILabel>().text);
			// Slot 1 holds the rival, and its thumbnail follows from its gi_train costume
			// property.
			Assert.Equal("Rival", slots.Find("CharSlot_1/Name").GetComponent<UILabel>().text);
			Assert.Equal("battle_profile_gi", slots.Find("CharSlot_1/Thumbnail").GetComponent<UISprite>().spriteName);

			// The picks: the room was joined with the first owned costume; the panel offers the equipped one first.
			Assert.Equal(MasterValues.StartTrainCostume, me.actorCostumeCode);
			// Select takes the equipped costume the panel offers first, replacing the first owned
			// costume the room was joined with.
			frame.Find("btn_charselect").GetComponent<UIButton>().OnClick();
			// The rival changes to kg_train, and its slot thumbnail is expected to follow it after
			// a few frames.
			RaiseAs(other, LFGAMEPROTOCOLID.LOBBY_USER_CHAR_CHANGE, LFLobby_UserCharacterChange.Create(other.ID, "kg_train").SerializeToStr());
			Frames();
			Assert.Equal(MasterValues.StartCostume, me.actorCostumeCode);
			// The pick is also written to the player's Photon costumecode property, which the game
			// room later carries over.
			Assert.Equal(MasterValues.StartCostume, PhotonNetwork.player.CustomProperties["costumecode"]);
			Assert.False(lobby.panelCharacter.GetComponent<Animator>().GetBool("on"));
			Assert.True(hud.Find("TopMenu").gameObject.activeSelf);
			Assert.Equal("battle_profile_kg", slots.Find("CharSlot_1/Thumbnail").GetComponent<UISprite>().spriteName);

			// READY alone: the other player still picks, so the room waits.
			hud.Find("BottomMenu/Ready_btn").GetComponent<UIButton>().OnClick();
			Frames();
			Assert.True(hud.Find("BottomMenu/Ready_btn/Ready_on").gameObject.activeSelf);
			Assert.True(slots.Find("CharSlot_0/Ready").gameObject.activeSelf);
			Assert.False(slots.Find("CharSlot_1/Ready").gameObject.activeSelf);
			Assert.Equal(roomName + "_lobby", PhotonNetwork.room.Name);

			// Both READY: each lobby asks the server plugin to start the game (180), and its lobby_start moves them to the game room.
			RaiseAs(other, LFGAMEPROTOCOLID.LOBBY_USER_STATUS, LFLobby_UserStatus.Create(other.ID, (int)LFLobbyPlayerData.UserLobbyStatus.READY).SerializeToStr());
			// One frame is enough for the rival's READY status to show on slot 1.
			Frames(1);
			Assert.True(slots.Find("CharSlot_1/Ready").gameObject.activeSelf);
			// The plugin's lobby-ready event starts the move to the game room, which ends at the
			// second loading.
			RaiseAs(other, LFGAMEPROTOCOLID.SERVER_PLUGIN_LOBBY_READY, string.Empty);
			Assert.True(Until(() => loadings == 2, 300));
			Assert.Equal(roomName + "_game", PhotonNetwork.room.Name);
			// After the move, matchmaking no longer counts as connected to the lobby, and the game
			// room keeps the player count of 2.
			Assert.False(LFMatchMakingManager.Instance.isLobbyConnect);
			Assert.Equal(2, PhotonNetwork.room.CustomProperties["playercount"]);
			Assert.Equal(MasterValues.StartCostume, PhotonNetwork.player.CustomProperties["costumecode"]);
		}

		[Fact]
		public void TheLobbyStartsTheGameByItselfWhenItsMinuteRunsOutWithoutReady()
		{
			PhotonPlayer other;
			LFLobbyScene lobby = EnterLobby(false, out other);
			Transform hud = lobby.lobbyPanel.transform;
			// Eleven one-second frames take the timer label to "49" while nobody is ready; the
			// ready button's effect shows.
			for (int second = 0; second < 11; second++)
				EngineLoop.RunFrame(1f);
			Assert.Equal("49", hud.Find("TopRight/Time/Label").GetComponent<UILabel>().text);
			Assert.True(hud.Find("BottomMenu/Ready_btn/Ready_off/btn_eft").gameObject.activeSelf);
			Assert.True(PhotonNetwork.room.Name.EndsWith("_lobby"));

			// Up to 59 more seconds, stopping early once the second loading shows the lobby has
			// started the game by itself.
			for (int second = 11; second < 70 && loadings < 2; second++)
				EngineLoop.RunFrame(1f);
			Assert.Equal(2, loadings);
			Assert.True(PhotonNetwork.room.Name.EndsWith("_game"));
		}
	}
}
