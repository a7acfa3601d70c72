using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using Xunit;

namespace WELVIVIK.Tests
{
	/// <summary>A battle as a matched player meets it (loading, survival, squad, result, cheat panel):
	/// logged in at home, the game's matchmaking joins the Photon game room, the loading scene loads the mode's scene, the
	/// server plugin stand-in answers ready/start/end/gameover. The scenes' root objects and the prefabs the game instantiates are
	/// built here with only what their scripts read (the engine stand-in loads no scene files).</summary>
	public class BattleModeTests : IDisposable
	{
		private readonly GameServer server;

		public BattleModeTests()
		{
			server = TestWorld.StartServer();
			TestWorld.NewDevice();
			Assert.True(TestWorld.ReachHome("Fighter"));
			EngineLoop.RegisterResource("AssetBundle/Character/Player_3d", PlayerPrefab<LFPlayer>("Player_3d"));
			EngineLoop.RegisterResource("AssetBundle/Character/Player_AI", PlayerPrefab<LFAIPlayer>("Player_AI"));
			foreach (string model in LFMasterData.Instance.costumeData.Values.Select(c => c.resource).Distinct())
				EngineLoop.RegisterResource("AssetBundle/Character/Pc/" + model, ModelPrefab(model));
			GameObject name = new GameObject("PlayerName");
			name.SetActive(false);
			LFPlayerNameView nameView = name.AddComponent<LFPlayerNameView>();
			Wire(nameView);
			nameView.hpSlider.foregroundWidget = Add<UISprite>(nameView.hpSlider.transform, "gauge");
			EngineLoop.RegisterResource("Prefabs/UI/PlayerName", name);
			GameObject fade = new GameObject("Result_bg_ani");
			fade.SetActive(false);
			fade.AddComponent<LFResultInGameFade>().fadeAnimator = fade.AddComponent<Animator>();
			EngineLoop.RegisterResource("Prefabs/UI/Result/Result_bg_ani", fade);
			EngineLoop.RegisterScene("LoadingScene", BuildLoadingScene);
			EngineLoop.RegisterScene("SurvivalScene01", () => BuildGameScene<LFSurvivalGameScene>(6));
			EngineLoop.RegisterScene("SquadScene01", () => BuildGameScene<LFSquadGameScene>(6));
			EngineLoop.RegisterScene("ResultScene", BuildResultScene);
		}

		public void Dispose()
		{
			EngineLoop.Reset();
			server.Stop();
		}

		static T Add<T>(Transform parent, string name) where T : Component
		{
			GameObject go = new GameObject(name);
			if (parent != null)
				go.transform.SetParent(parent, false);
			return go.GetComponent<T>() ?? go.AddComponent<T>();
		}

		static T Inactive<T>(Transform parent, string name) where T : Component
		{
			GameObject go = new GameObject(name);
			go.SetActive(false);
			if (parent != null)
				go.transform.SetParent(parent, false);
			return go.AddComponent<T>();
		}

		/// <summary>A character prefab: the actor with its view, agent and hit box; the view's model sits under "Order".</summary>
		static GameObject PlayerPrefab<T>(string name) where T : LFPlayer
		{
			GameObject go = new GameObject(name);
			go.SetActive(false);
			go.AddComponent<PhotonView>();
			go.AddComponent<LFActor3DView>();
			go.AddComponent<NavMeshAgent>();
			go.AddComponent<BoxCollider>();
			go.AddComponent<T>();
			new GameObject("Order").transform.SetParent(go.transform, false);
			return go;
		}

		/// <summary>A UI prefab's script with each of its widgets and parts (inspector fields of engine and NGUI types) as a child.</summary>
		static void Wire(MonoBehaviour script)
		{
			foreach (var field in script.GetType().GetFields())
			{
				Type type = field.FieldType;
				if (field.GetValue(script) != null || type.IsAbstract || type.Name.StartsWith("LF"))
					continue;
				if (type == typeof(GameObject))
					field.SetValue(script, Add<Transform>(script.transform, field.Name).gameObject);
				else if (typeof(Component).IsAssignableFrom(type))
				{
					GameObject part = Add<Transform>(script.transform, field.Name).gameObject;
					field.SetValue(script, part.GetComponent(type) ?? part.AddComponent(type));
				}
			}
		}

		/// <summary>A scene script with its panels as children, each panel's own parts filled the same way (Wire), and
		/// the rows of panels or widgets three long.</summary>
		static void WireTree(MonoBehaviour script)
		{
			foreach (var field in script.GetType().GetFields())
			{
				Type type = field.FieldType;
				object value = field.GetValue(script);
				if (field.IsStatic || value != null && (value as System.Collections.ICollection)?.Count != 0)
					continue;
				if (type.Name.StartsWith("LF") && typeof(MonoBehaviour).IsAssignableFrom(type))
					field.SetValue(script, Part(script.transform, field.Name, type));
				else if (type.IsArray && typeof(Component).IsAssignableFrom(type.GetElementType()))
				{
					Array row = Array.CreateInstance(type.GetElementType(), 3);
					for (int i = 0; i < 3; i++)
						row.SetValue(Part(script.transform, field.Name + i, type.GetElementType()), i);
					field.SetValue(script, row);
				}
				else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) && typeof(Component).IsAssignableFrom(type.GetGenericArguments()[0]))
				{
					System.Collections.IList row = (System.Collections.IList)Activator.CreateInstance(type);
					for (int i = 0; i < 3; i++)
						row.Add(Part(script.transform, field.Name + i, type.GetGenericArguments()[0]));
					field.SetValue(script, row);
				}
			}
			Wire(script);
		}

		static Component Part(Transform parent, string name, Type type)
		{
			GameObject go = Add<Transform>(parent, name).gameObject;
			Component part = go.GetComponent(type) ?? go.AddComponent(type);
			if (type.Name.StartsWith("LF"))
				WireTree((MonoBehaviour)part);
			return part;
		}

		/// <summary>ResultScene: the result script with its panels, the six places of the characters and the animators.</summary>
		static void BuildResultScene()
		{
			LFResultUIScene result = Inactive<LFResultUIScene>(UIRootWithCamera(), "ResultScene");
			WireTree(result);
			result.gameObject.SetActive(true);
		}

		/// <summary>A character's model: its animator and the script that hands the animation to the actor.</summary>
		static GameObject ModelPrefab(string name)
		{
			GameObject go = new GameObject(name);
			go.SetActive(false);
			go.AddComponent<PhotonView>();
			go.AddComponent<Animator>();
			go.AddComponent<LFPlayerAnimatorController>();
			return go;
		}

		internal static void BuildLoadingScene()
		{
			Transform root = UIRootWithCamera();
			LFLoadingScene loading = Inactive<LFLoadingScene>(root, "LoadingScene");
			Add<UILabel>(Add<UIProgressBar>(loading.transform, "ProgressBar").transform, "Label");
			loading.gameObject.SetActive(true);
		}

		static Transform UIRootWithCamera()
		{
			GameObject camera = new GameObject("Main Camera");
			camera.tag = "MainCamera";
			camera.AddComponent<Camera>();
			camera.AddComponent<LFCameraFollow2D>();
			camera.AddComponent<AudioListener>();
			new GameObject("SoundManager").AddComponent<LFSoundManager>();
			Transform root = new GameObject("UI Root").AddComponent<UIRoot>().transform;
			Add<UICamera>(root, "Camera").gameObject.AddComponent<Camera>();
			return root;
		}

		/// <summary>A mode's game scene: its UI script with the panels it drives, and the map with one spawn marker a slot.</summary>
		static T BuildGameScene<T>(int slots) where T : LFGameScene
		{
			Transform root = UIRootWithCamera();
			T scene = Inactive<T>(root, "GameScene");
			Add<Transform>(scene.transform, "input");
			scene.inputControlPanel = Add<LFChargeControlPanel>(scene.transform, "control");
			scene.startdim = Add<LFGameStartDim>(scene.transform, "dim");
			LFGameStartPanel start = Add<LFGameStartPanel>(scene.transform, "start_map_name");
			start.modeName = Add<UILabel>(start.transform, "label_mode");
			start.mapName = Add<UILabel>(start.transform, "label_map");
			start.effectGo = Inactive<LFStartCountPanel>(start.transform, "count").gameObject;
			scene.startMapNameObj = start.gameObject;
			LFInGameUIMatchGameEffect effect = scene.matchGameEffect = Add<LFInGameUIMatchGameEffect>(scene.transform, "match_effect");
			effect.matchAnimator = effect.gameObject.AddComponent<Animator>();
			effect.countDownEffect = Add<Transform>(effect.transform, "countdown").gameObject;
			effect.countDownLabel = Add<UILabel>(effect.countDownEffect.transform, "label_count");
			LFWarningPanel warning = scene.warningPanel = Add<LFWarningPanel>(scene.transform, "warning");
			warning.secStepLabel = Add<UILabel>(warning.transform, "label_sec");
			warning.warningLabel = Add<UILabel>(warning.transform, "label_warning");
			scene.audioMixerGroup = ((AudioMixer)Resources.Load("RM_Sound_Mix")).FindMatchingGroups("Master")[0];
			// The kill feed's entry: the killer's and the dead's frame, name and icon under "Tween".
			LFKillStatusPanel kills = scene.killStatusPanel = Add<LFKillStatusPanel>(scene.transform, "kill_status");
			kills.killObject = Add<Transform>(kills.transform, "kill").gameObject;
			kills.killObject.SetActive(false);
			Transform tween = Add<Transform>(kills.killObject.transform, "Tween");
			foreach (string side in new[] { "Killer", "Die" })
			{
				Transform frame = Add<UISprite>(tween, side).transform;
				Add<UILabel>(frame, "Name");
				Add<UISprite>(frame, side + "Icon");
			}
			Add<UISprite>(tween, "KillerNPC");

			LFSurvivalGameScene survival = scene as LFSurvivalGameScene;
			if (survival != null)
			{
				survival.charList = CharList(scene.transform, slots - 1);
				LFSurvivalStatusComponent status = survival.myStatus = Inactive<LFSurvivalStatusComponent>(scene.transform, "my_status");
				status.mIcon = Add<UISprite>(status.transform, "icon");
				status.mHeart = Enumerable.Range(0, 3).Select(i => Add<UISprite>(status.transform, "heart" + i)).ToArray();
				status.mHpBar = Add<UISlider>(status.transform, "hp");
				status.mHpRedBar = Add<UISlider>(status.transform, "hp_red");
				status.mHpLabel = Add<UILabel>(status.transform, "label_hp");
				status.mCamObject = Add<Transform>(status.transform, "cam").gameObject;
				status.mDead = Add<Transform>(status.transform, "dead").gameObject;
				status.hitAnimator = Add<Animator>(status.transform, "hit");
				status.gameObject.SetActive(true);
				survival.watchPanel = Add<LFSurvivalWatchModePanel>(scene.transform, "watch");
				Wire(survival.waitingPanel = Inactive<LFIngameWaitingPanel>(scene.transform, "waiting"));
			}
			LFSquadGameScene squad = scene as LFSquadGameScene;
			if (squad != null)
			{
				// The local player's slot, then two teammates and three enemies.
				squad.charList = CharList(scene.transform, slots);
				Wire(squad.blueTeamInfo = Add<LFSquadUITeamPointInfo>(scene.transform, "blue_team"));
				Wire(squad.redTeamInfo = Add<LFSquadUITeamPointInfo>(scene.transform, "red_team"));
				Wire(squad.timeInfo = Add<LFSquidUITimeInfo>(scene.transform, "time"));
			}
			scene.gameObject.SetActive(true);

			LFMapComponent map = new GameObject("Map").AddComponent<LFMapComponent>();
			Add<LFMapItemManager>(map.transform, "Items");
			Transform triggers = Add<LFMapTriggerRoot>(map.transform, "Triggers").transform;
			for (int slot = 0; slot < slots; slot++)
			{
				LFMapTrigger marker = Add<LFMapTrigger>(triggers, "spawn" + slot);
				marker.transform.position = new Vector3(slot * 3, 0, 0);
				marker.triggerType = MapTriggerType.PLAYERSPAWN;
				marker.triggerTeam = LFMapTrigger.TEAM.TEAM_NONE;
				marker.triggerParams = new[] { slot.ToString(), "0" };
			}
			// The first closing block's fence: its walls go when the block closes.
			LFMapFence fence = Add<LFMapFence>(Add<LFMapFenceRoot>(map.transform, "Fences").transform, "fence1");
			fence.fenceLevel = 1;
			fence.deactiveObjLists = new List<GameObject> { Add<Transform>(fence.transform, "wall").gameObject };
			return scene;
		}

		/// <summary>The status slots of the players: "CharSlot_i" with the parts InGameCharSlot finds by name.</summary>
		static GameObject CharList(Transform parent, int count)
		{
			GameObject list = Add<Transform>(parent, "char_list").gameObject;
			for (int i = 0; i < count; i++)
			{
				Transform slot = Add<Animator>(list.transform, "CharSlot_" + i).transform;
				Add<UISprite>(slot, "Thumbnail");
				Add<UILabel>(slot, "Name");
				Add<UISprite>(Add<Transform>(slot, "HpGauge"), "bar");
				Add<UILabel>(Add<Transform>(slot, "Life"), "Label");
				foreach (string part in new[] { "Dead", "Cam", "Buff", "Ready" })
					Add<Transform>(slot, part);
				Add<UISprite>(slot, "empty_icon");
			}
			return list;
		}

		/// <summary>The matched game as the matching server hands it to the game: the lobby callback takes the Photon
		/// connection, joins the game room through the game's own CreateOrJoinGameRoom, and the loading scene starts.</summary>
		internal static void EnterMatchedGame(LFGameManager.GameMode mode)
		{
			LFMatchMakingManager matching = Singleton<LFMatchMakingManager>.Instance;
			matching.Init();
			matching.UserName = Singleton<LFUserData>.Instance.GetUuid();
			matching.NickName = Singleton<LFUserData>.Instance.UserInfoV2.Nickname;
			matching.curGameMode = mode;
			LFMatchPlayerInfo me = new LFMatchPlayerInfo { id = matching.UserName, nick = matching.NickName };
			LFMatchMakingResponse.Data data = new LFMatchMakingResponse.Data { roomName = "battle_001", type = LFMatchMakingManager.GetModeName(mode, false),
				subtype = LFMatchMakingManager.GetModeName(mode), matching = new LFMatchTeamInfo() };
			data.properties["mode"] = LFMatchMakingManager.GetModeName(mode);
			data.players.Add(me);
			data.matching.A.Add(me);
			matching.curMatchingInfo = new LFMatchMakingResponse { data = data };
			// What the matching room and the pre-match lobby room left on the player: its uuid, its REST token,
			// and its side from the matching (A in a team mode).
			PhotonNetwork.player.SetCustomProperties(new ExitGames.Client.Photon.Hashtable { { "uuid", matching.UserName }, { "token", Singleton<LFUserData>.Instance.Token } });
			PhotonNetwork.player.SetTeam(mode == LFGameManager.GameMode.Survival ? PunTeams.Team.none : PunTeams.Team.A);
			matching.GetCallBack<LFLobbyRoomCallBack>().ActiveCallback();
			PhotonNetwork.ConnectToMaster(LFGameManager.ServerManager.PhotonServerAddress, LFGameManager.ServerManager.PhotonPort,
				LFMatchMakingManager.photonAppID, LFMatchMakingManager.gameVersion);
		}

		/// <summary>Game time in half-second frames, until done or the seconds have passed.</summary>
		static bool RunSeconds(Func<bool> done, float seconds)
		{
			for (float t = 0; t < seconds && !done(); t += 0.5f)
				EngineLoop.RunFrame(0.5f);
			return done();
		}

		/// <summary>A blow of the killer's takes the player's last HP, once the player is back from the last death.</summary>
		static void KnockOut(LFPlayer player, LFPlayer killer)
		{
			Assert.True(RunSeconds(() => !player.statusEffectManager.CurrentDie(), 10));
			player.ReduceHp(player.Hp, killer);
		}

		static LFGameManager StartedBattle(LFGameManager.GameMode mode, string scene)
		{
			EnterMatchedGame(mode);
			LFGameManager game = LFGameManager.Instance;
			Assert.True(EngineLoop.RunUntil(() => SceneManager.GetActiveScene().name == scene && game.isGameStart, 900));
			return game;
		}

		[Fact]
		public void MatchedPlayerLoadsIntoTheSurvivalBattleAndTheServerStartsIt()
		{
			EnterMatchedGame(LFGameManager.GameMode.Survival);
			LFGameManager game = LFGameManager.Instance;
			Assert.True(EngineLoop.RunUntil(() => SceneManager.GetActiveScene().name == "SurvivalScene01", 300));
			Assert.True(PhotonNetwork.inRoom);
			Assert.Equal("SurvivalRulePlugin", PhotonNetwork.room.Plugins[0]);
			Assert.IsType<LFSurvivalRule>(game.Rule);
			Assert.True(EngineLoop.RunUntil(() => game.isGameStart, 600));
			Assert.NotNull(game.ActorManager.GetMyPlayer());
			Assert.Equal(6, game.ActorManager.GetPlayerList().Count);
			Assert.True(game.Rule.IsGameStart);
		}
	
		[Fact]
		public void SurvivalCountsLivesClosesTheBlocksAndRanksTheEliminated()
		{
			LFGameManager game = StartedBattle(LFGameManager.GameMode.Survival, "SurvivalScene01");
			LFSurvivalRule rule = (LFSurvivalRule)game.Rule;
			LFPlayer me = game.ActorManager.GetMyPlayer();
			List<LFPlayer> bots = game.ActorManager.GetPlayerList().Where(p => p != me).ToList();

			// A death costs a life; the third is the end of that player.
			KnockOut(bots[0], me);
			Assert.Equal(2, rule.GetSurvivalPlayerData(bots[0].ID).remainLife);
			KnockOut(bots[0], me);
			KnockOut(bots[0], me);
			Assert.True(bots[0].isGameOver);
			Assert.Equal(5, rule.RemainPlayerCount());
			EngineLoop.RunFrame(1f);
			for (int life = 0; life < 3; life++)
				KnockOut(bots[1], me);
			Assert.Equal(5, rule.GetSurvivalPlayerData(bots[1].ID).rank);
			Assert.Equal(6, rule.GetSurvivalPlayerData(bots[0].ID).rank);

			// The first block warns five seconds ahead, then closes behind its fence.
			GameObject wall = GameObject.Find("wall");
			LFWarningPanel warning = UnityEngine.Object.FindObjectOfType<LFGameScene>().warningPanel;
			Assert.True(RunSeconds(() => warning.gameObject.activeSelf, 200));
			Assert.True(wall.activeSelf);
			Assert.True(RunSeconds(() => !wall.activeSelf, 10));
			Assert.True(rule.GetRemainTime() < 900 - 120);
		}

		[Fact]
		public void SquadKillsScoreForTheKillersTeamAndTheTimeOverGivesItTheWin()
		{
			LFGameManager game = StartedBattle(LFGameManager.GameMode.Squad, "SquadScene01");
			LFSquadRule rule = (LFSquadRule)game.Rule;
			LFSquadGameScene scene = (LFSquadGameScene)game.uiScene;
			LFPlayer me = game.ActorManager.GetMyPlayer();
			Assert.Equal(PunTeams.Team.A, me.team);
			LFPlayer enemy = game.ActorManager.GetPlayerList().First(p => p.team == PunTeams.Team.B);

			// A kill goes to the server plugin, whose count comes back as the killer's team point.
			enemy.ReduceHp(enemy.Hp, me);
			Assert.True(RunSeconds(() => scene.blueTeamInfo.pointLabel.text == "1", 2));
			Assert.Equal("0", scene.redTeamInfo.pointLabel.text);
			Assert.Equal("Fighter", scene.killStatusPanel.killerNameLabel.text);

			// At the end of the time the team ahead wins; the server's end takes everyone to the result.
			Assert.True(RunSeconds(() => rule.IsGameFinish, 310));
			Assert.Equal(PunTeams.Team.A, rule.WinTeam);
			Assert.Equal("0", scene.timeInfo.timeLabel.text);
			Assert.True(RunSeconds(() => LFGameManager.resultData != null, 10));
			Assert.Equal(LFResultData.BattleResult.Win, LFGameManager.resultData.mBattleResult);
		}

		[Fact]
		public void TheLastEliminationShowsTheResultWithItsRewardsAndTheTapGoesHome()
		{
			// Four games won before, as the battle server records them with the player's token: one more win crosses a tier.
			for (int i = 0; i < 4; i++)
				TestWorld.RecordWin(server);
			Assert.True(TestWorld.ReachHome(null));
			LFGameManager game = StartedBattle(LFGameManager.GameMode.Survival, "SurvivalScene01");
			LFPlayer me = game.ActorManager.GetMyPlayer();
			foreach (LFPlayer bot in game.ActorManager.GetPlayerList().Where(p => p != me).ToList())
				for (int life = 0; life < 3; life++)
					KnockOut(bot, me);
			// The last elimination ends the match at once: the clock and later deaths no longer count.
			Assert.True(game.Rule.IsGameFinish);

			// The server's end and gameover make the result data; the result scene shows the winner and the points won.
			Assert.True(RunSeconds(() => SceneManager.GetActiveScene().name == "ResultScene", 10));
			LFResultUIScene result = TestWorld.Find<LFResultUIScene>();
			Assert.Equal(1, LFGameManager.resultData.mMyRank);
			Assert.Equal("Fighter", result.survivalVictoryResultPanel.nicknameLabel.text);
			Assert.True(result.victoryAnimator.GetBool("on"));
			Assert.Equal(5 * MasterValues.WinPoint + "/199", result.resultRewardPoint.tierPointLabel.text);
			Assert.Equal("+20 UP", result.resultRewardPoint.tierPointUpLabel.text);

			// The tier change shows before the rewards; then the rewards; the tap goes back to the home screen.
			LFResultTierChange tier = result.resultTierChange;
			LFResultRewardPanel rewards = result.resultRewardPanel;
			Assert.True(RunSeconds(() => tier.gameObject.activeSelf, 6));
			Assert.True(tier.tierAnimation.GetBool("up"));
			Assert.Equal("tier_icon_02", tier.tierIconImage[0].spriteName);
			Assert.Contains(LFMasterData.GetString("tier_02_nm"), tier.tierChangeLabel[0].text);
			Assert.Equal("", rewards.totalCount.text);
			Assert.True(RunSeconds(() => rewards.rewardBadge[0].titleLabel.text == LFMasterData.GetString("Result_Reward_Text_WIN"), 6));
			Assert.Equal(string.Format(LFMasterData.GetString("Result_Reward_Text_GRADE"), 1), rewards.rewardBadge[1].titleLabel.text);
			Assert.False(rewards.rewardBadge[2].gameObject.activeSelf);
			Assert.True(rewards.victorySign.activeSelf && !rewards.survivalOverSign.activeSelf);
			rewards.gotoMainBtn.OnClick();
			Assert.True(EngineLoop.RunUntil(() => LFMainUIScene.instance != null && LFMainUIScene.instance.panelWallet.labelCountBadge.text != "", 300));
			Assert.Equal("MainUIScene", SceneManager.GetActiveScene().name);
			Assert.False(PhotonNetwork.connected);

			// The server recorded the game: the home screen shows the points, the tier and the badges won.
			LFMainUIScene home = LFMainUIScene.instance;
			Assert.Equal((5 * MasterValues.WinPoint).ToString(), home.userProfile.labelPoint.text);
			Assert.Equal(LFMasterData.Instance.playerTierData["ptier_02"].img_sprite, home.userProfile.sprTier.spriteName);
			Assert.Equal((MasterValues.StartBadge + 5 * MasterValues.WinBadge).ToString(), home.panelWallet.labelCountBadge.text);
		}

		[Fact]
		public void APlayerKnockedOutByBotsSeesTheirRank()
		{
			LFGameManager game = StartedBattle(LFGameManager.GameMode.Survival, "SurvivalScene01");
			LFPlayer me = game.ActorManager.GetMyPlayer();
			List<LFPlayer> bots = game.ActorManager.GetPlayerList().Where(p => p != me).ToList();
			// Each takes the lives of the one before it in turn: a bot is out first, then the player, then the other bots; the last bot is in no fight.
			List<LFPlayer> falling = new List<LFPlayer> { bots[0], me, bots[1], bots[2], bots[3] };
			for (int life = 0; life < 3; life++)
			{
				Assert.True(RunSeconds(() => falling.All(p => !p.statusEffectManager.CurrentDie()), 10));
				for (int i = 0; i < falling.Count; i++)
					falling[i].ReduceHp(falling[i].Hp, falling[(i + 1) % falling.Count]);
			}

			Assert.True(RunSeconds(() => SceneManager.GetActiveScene().name == "ResultScene", 10));
			LFResultUIScene result = TestWorld.Find<LFResultUIScene>();
			Assert.Equal(5, LFGameManager.resultData.mMyRank);
			Assert.True(result.survivalOverAnimator.GetBool("on") && !result.victoryAnimator.GetBool("on"));
			Assert.Equal("result_trophy_5", result.survivalOverResultPanel.resultRankSprite.spriteName);
		}

		[Fact]
		public void SquadEndsAtOnceWhenATeamReachesTheKillLimit()
		{
			LFGameManager game = StartedBattle(LFGameManager.GameMode.Squad, "SquadScene01");
			LFSquadRule rule = (LFSquadRule)game.Rule;
			// The server's kill totals as they arrive: the other side passes the master data's limit of 30.
			rule.OnSetTeamBattlePoint(4, 31);
			Assert.True(rule.IsGameFinish);
			Assert.Equal(PunTeams.Team.B, rule.WinTeam);
			Assert.Equal(30, rule.GetOtherTeamPoint());
			Assert.True(RunSeconds(() => LFGameManager.resultData != null, 10));
			Assert.Equal(LFResultData.BattleResult.Lose, LFGameManager.resultData.mBattleResult);
		}

		[Fact]
		public void AFourFingerHoldInBattleOpensTheCheatPanelWhoseCheatAddsBadges()
		{
			// The cheat panel prefab (Prefabs/UI/CheatSetting): the panel script with its close button, toggles and input.
			GameObject prefab = new GameObject("CheatSetting");
			prefab.SetActive(false);
			LFCheatPanel panel = prefab.AddComponent<LFCheatPanel>();
			panel.close = Add<UIButton>(prefab.transform, "btn_close");
			panel.off = Add<UIToggle>(prefab.transform, "toggle_off");
			panel.on = Add<UIToggle>(prefab.transform, "toggle_on");
			panel.cheatInput = Add<UIInput>(prefab.transform, "input");
			EngineLoop.RegisterResource("Prefabs/UI/CheatSetting", prefab);
			StartedBattle(LFGameManager.GameMode.Survival, "SurvivalScene01");

			// Four fingers on the screen: held 4 s of frame time, the game opens the panel under the UI root.
			Input.touchSupported = true;
			Input.SetTouches(Enumerable.Range(0, 4).Select(i => new Touch { fingerId = i, position = new Vector2(200 + 200 * i, 360) }).ToArray());
			RunSeconds(() => false, 3);
			Assert.Null(TestWorld.Find<LFCheatPanel>());
			Assert.True(RunSeconds(() => TestWorld.Find<LFCheatPanel>() != null, 2));
			Input.SetTouches();
			LFCheatPanel cheat = TestWorld.Find<LFCheatPanel>();
			Assert.Same(UIRoot.list[0].transform, cheat.transform.parent);
			EngineLoop.RunFrame();
			Console.WriteLine("Cheat panel opened: " + cheat.name + " under " + cheat.transform.parent.name);

			// An unknown command does nothing but clear the field; addbadge adds to the wallet through the server.
			int badge = LFUserData.Instance.WalletV2.Badge;
			cheat.cheatInput.value = "fly 1";
			cheat.cheatInput.Submit();
			Assert.Equal("", cheat.cheatInput.value);
			cheat.cheatInput.value = "addbadge 50";
			cheat.cheatInput.Submit();
			Assert.True(EngineLoop.RunUntil(() => { System.Threading.Thread.Sleep(2); return LFUserData.Instance.WalletV2.Badge == badge + 50; }, 500));
			Console.WriteLine("Wallet badges: " + badge + " -> " + LFUserData.Instance.WalletV2.Badge);
		}
	}
}
