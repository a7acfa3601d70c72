using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Reflection;
using System.Reflection.Emit;
using Cyletix.Pub.Native;
using UnityEngine;
using UnityEngine.SceneManagement;
using WELVIVIK.Host;
using Xunit;

namespace WELVIVIK.Tests
{
	/// <summary>The offline battle scenes and the tools: each scene is opened as the game opens it
	/// directly (the combat tutorial from a new account's home screen), with only the scene objects and prefabs its
	/// scripts read built here.</summary>
	public class StoryTests : IDisposable
	{
		public StoryTests()
		{
			TestWorld.NewProcess();
		}

		public void Dispose()
		{
			EngineLoop.Reset();
		}

		static T Add<T>(Transform parent, string name) where T : Component
		{
			GameObject go = new GameObject(name);
			if (parent != null)
				go.transform.SetParent(parent, false);
			return go.GetComponent<T>() ?? go.AddComponent<T>();
		}

		static Camera MainCamera()
		{
			GameObject camera = new GameObject("Main Camera");
			camera.tag = "MainCamera";
			return camera.AddComponent<Camera>();
		}


		/// <summary>What a battle scene file holds for its scripts: every empty inspector field of a game script gets its
		/// own child object (a widget, a panel, a plain object), the game's panels wired the same way in turn.</summary>
		static void Wire(Component script, int depth = 2, params string[] skip)
		{
			foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
			{
				if (!field.IsPublic && field.GetCustomAttribute<SerializeField>() == null || skip.Contains(field.Name) || field.GetValue(script) is UnityEngine.Object o && o != null)
					continue;
				Type type = field.FieldType;
				if (type == typeof(GameObject))
				{
					GameObject go = new GameObject(field.Name);
					go.transform.SetParent(script.transform, false);
					field.SetValue(script, go);
				}
				else if (type == typeof(Transform))
					field.SetValue(script, Add<Transform>(script.transform, field.Name));
				else if (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && type != typeof(UIRoot) && type != typeof(Camera)
					&& !typeof(LFActor).IsAssignableFrom(type) && !typeof(LFScene).IsAssignableFrom(type))
				{
					Component c = Add<Transform>(script.transform, field.Name).gameObject.AddComponent(type);
					field.SetValue(script, c);
					if (c is UIProgressBar bar)
						bar.foregroundWidget = Add<UISprite>(bar.transform, "foreground");
					if (depth > 0 && type.Assembly == typeof(LFGameManager).Assembly)
						Wire(c, depth - 1);
				}
			}
		}

		/// <summary>The master data where the patch puts it on the device.</summary>
		static void PatchedData()
		{
			string target = Path.Combine(Application.persistentDataPath, "PUB", "Resource", "data");
			Directory.CreateDirectory(target);
			foreach (string file in Directory.GetFiles(Path.Combine(NXPatcherNative.SourceDirectory(), "data")))
				File.Copy(file, Path.Combine(target, Path.GetFileName(file)), true);
		}

		/// <summary>The prefabs a battle instantiates: the actors (with the parts their scripts look up) and one model
		/// for every character, NPC and boss path.</summary>
		internal static void BattlePrefabs()
		{
			foreach (string model in new[] { "Pc/gi_train", "Pc/lu_train", "Npc/pu_soccer_gunner", "Npc/pu_zombie", "Boss/kg_dv2_0", "Boss/kg_dv2_1", "Boss/bh_hand" })
			{
				GameObject go = new GameObject(model.Substring(model.IndexOf('/') + 1));
				go.SetActive(false);
				go.AddComponent<Animator>();
				go.AddComponent<LFPlayerAnimatorController>();
				EngineLoop.RegisterResource("AssetBundle/Character/" + model, go);
			}
			LFPlayerNameView nameView = Prefab<LFPlayerNameView>("Prefabs/UI/PlayerName");
			foreach (GameObject number in new[] { nameView.playerDamageObject, nameView.playerCriDamageObject, nameView.enemyDamageObject, nameView.enemyCriDamageObject })
				number.AddComponent<LFDamageComponent>().damageLabel = number.AddComponent<UILabel>();
			Wire(nameView.potionGameObject.AddComponent<LFHPComponent>());
			GameObject fade = new GameObject("Result_bg_ani");
			fade.SetActive(false);
			fade.AddComponent<LFResultInGameFade>().fadeAnimator = fade.AddComponent<Animator>();
			EngineLoop.RegisterResource("Prefabs/UI/Result/Result_bg_ani", fade);
			foreach (string name in new[] { "Player_3d", "Player_AI", "Player_Npc", "Player_Boss", "Player_Direct" })
			{
				GameObject actor = new GameObject(name);
				actor.SetActive(false);
				actor.AddComponent<PhotonView>();
				actor.AddComponent<UnityEngine.AI.NavMeshAgent>();
				actor.AddComponent<BoxCollider>();
				actor.AddComponent<LFActor3DView>();
				switch (name)
				{
					case "Player_3d": actor.AddComponent<LFPlayer>(); break;
					case "Player_AI": actor.AddComponent<LFAIPlayer>(); break;
					case "Player_Npc": actor.AddComponent<LFNpc>(); break;
					case "Player_Boss": actor.AddComponent<LFBossPlayer>(); break;
					case "Player_Direct": actor.AddComponent<LFDirectActor>(); break;
				}
				Add<Transform>(actor.transform, "Order");
				EngineLoop.RegisterResource("AssetBundle/Character/" + name, actor);
			}
		}

		/// <summary>A UI prefab with its script wired.</summary>
		static T Prefab<T>(string path) where T : MonoBehaviour
		{
			GameObject go = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
			go.SetActive(false);
			T script = go.AddComponent<T>();
			Wire(script);
			EngineLoop.RegisterResource(path, go);
			return script;
		}

		/// <summary>A battle scene as its file holds it: the camera, the NGUI root with the scene's script (wired), and
		/// a map with its triggers under a trigger root.</summary>
		static T BattleScene<T>(params string[] skip) where T : LFScene
		{
			Camera camera = MainCamera();
			camera.gameObject.AddComponent<LFCameraFollow2D>();
			camera.gameObject.AddComponent<AudioListener>();
			// The game manager comes first, as it does from the lobby (opened alone, the scene's name picks the rule).
			Assert.NotNull(LFGameManager.Instance);
			LFBGM.Init();
			Transform ui = new GameObject("UI Root").AddComponent<UIRoot>().transform;
			Add<Camera>(ui, "Camera").gameObject.AddComponent<UICamera>();
			GameObject sceneObject = new GameObject(typeof(T).Name);
			sceneObject.SetActive(false);
			sceneObject.transform.SetParent(ui, false);
			Add<Transform>(sceneObject.transform, "input").gameObject.AddComponent<LFChargeControlPanel>();
			T scene = sceneObject.AddComponent<T>();
			scene.inputControlPanel = scene.transform.Find("input").GetComponent<LFChargeControlPanel>();
			Wire(scene.inputControlPanel.gameObject.AddComponent<LFInputPanel>());
			if (scene is LFGameScene battle)
				battle.inputPanel = scene.inputControlPanel.gameObject;
			Wire(scene, 2, skip);
			if (scene is LFGameScene game && game.startMapNameObj != null)
				Wire(game.startMapNameObj.AddComponent<LFGameStartPanel>());
			GameObject map = new GameObject("map");
			map.AddComponent<LFMapComponent>();
			Add<LFMapItemManager>(map.transform, "items");
			Add<LFMapTriggerRoot>(map.transform, "triggers");
			return scene;
		}

		internal static LFMapTrigger Trigger(MapTriggerType type, Vector3 pos, params string[] param)
		{
			Transform root = UnityEngine.Object.FindObjectOfType<LFMapTriggerRoot>().transform;
			LFMapTrigger trigger = Add<LFMapTrigger>(root, type.ToString());
			trigger.triggerType = type;
			trigger.transform.position = pos;
			for (int i = 0; i < param.Length; i++)
				trigger.triggerParams[i] = param[i];
			return trigger;
		}

		/// <summary>A tap on a button of the scene file: its onClick calls the scene's handler with the argument set there.</summary>
		static void Tap(MonoBehaviour target, string method, object arg)
		{
			UIButton button = Add<UIButton>(target.transform, "btn_" + method);
			EventDelegate call = new EventDelegate(target, method);
			call.parameters[0].value = arg;
			button.onClick.Add(call);
			button.OnClick();
		}

		[Fact]
		public void TestbedSpawnsTheBossAndAnNpcOffline()
		{
			PatchedData();
			BattlePrefabs();
			GameObject kuga = new GameObject("kg_origin");
			kuga.SetActive(false);
			kuga.AddComponent<Animator>();
			kuga.AddComponent<LFPlayerAnimatorController>();
			EngineLoop.RegisterResource("AssetBundle/Character/Pc/kg_origin", kuga);
			LFTestbedScene testbed = null;
			EngineLoop.RegisterScene("Testbed", () =>
			{
				testbed = BattleScene<LFTestbedScene>();
				Trigger(MapTriggerType.PLAYERSPAWN, new Vector3(1, 0, 1), "0");
				testbed.gameObject.SetActive(true);
			});
			SceneManager.LoadScene("Testbed");
			Assert.True(EngineLoop.RunUntil(() => LFGameManager.Instance.ActorManager.GetMyPlayer() != null, 100));
			LFPlayer player = LFGameManager.Instance.ActorManager.GetMyPlayer();
			Assert.IsType<LFSurvivalRule>(LFGameManager.Instance.Rule);
			Assert.Equal("gi_train", player.actorCostumeCode);
			EngineLoop.RunFrame();
			Assert.Contains("GUY/eft_character_gi_attack_missile", testbed.descriptionLabel.text);

			// Another race: its origin costume (the costume buttons' default).
			Tap(testbed, "OnClickCharacter", "kg");
			Assert.Equal("kg_origin", player.actorCostumeCode);
			Assert.Equal("kg", player.raceData.racecode);
			Console.WriteLine("Testbed character: " + player.actorCostumeCode);
			Assert.Contains("KUGA/eft_character_kg_attack_fire", testbed.descriptionLabel.text);

			Tap(testbed, "OnClickNpc", "pu_soccer_gunner");
			Assert.True(EngineLoop.RunUntil(() => LFGameManager.Instance.ActorManager.GetNpcList().Count == 1, 30));
			Assert.True(testbed.npcSet.activeSelf);
			Assert.False(testbed.costumeSet.activeSelf);

			Tap(testbed, "OnClickBoss", "BOSS_DV2");
			Assert.True(EngineLoop.RunUntil(() => LFGameManager.Instance.ActorManager.BossPlayer != null, 30));
			Assert.True(testbed.bossPatternSet.activeSelf);
			LFBossPlayer boss = LFGameManager.Instance.ActorManager.BossPlayer;
			Assert.Equal("BOSS_DV2", boss.bossData.Bosscode);
			EngineLoop.RunFrame();
			Assert.Same(player, boss.currentFireTarget);

			// The first attack button: the boss punches and the panel lists the attack's effects.
			LFUIData attack = Add<LFUIData>(testbed.transform, "btn_attack1");
			attack.strkey = "attack";
			attack.value = 1;
			Tap(testbed, "OnClickBossPattern", attack);
			Assert.True(boss.statusEffectManager.IsAttacking());
			Assert.Contains("attack1 start : BOSS/DV2/eft_boss_kg_punch", testbed.descriptionLabel.text);
			Console.WriteLine("Boss attack: " + testbed.descriptionLabel.text);

			LFUIData end = Add<LFUIData>(testbed.transform, "btn_end");
			end.strkey = "end";
			Tap(testbed, "OnClickBossPattern", end);
			EngineLoop.RunFrame();
			Assert.Null(LFGameManager.Instance.ActorManager.BossPlayer);
			Assert.True(testbed.costumeSet.activeSelf);
		}

		/// <summary>A map scene loaded beside the battle scene: a spawn point for slot 0 and a goal. The engine's unload
		/// keeps objects, so the map of the scene before goes as its unload would take it.</summary>
		internal static void MapScene(string name, Action extra = null)
		{
			EngineLoop.RegisterScene(name, () =>
			{
				foreach (LFMapComponent old in UnityEngine.Object.FindObjectsOfType<LFMapComponent>())
					UnityEngine.Object.DestroyImmediate(old.gameObject);
				GameObject map = new GameObject(name);
				map.AddComponent<LFMapComponent>();
				Add<LFMapItemManager>(map.transform, "items");
				Add<LFMapTriggerRoot>(map.transform, "triggers");
				Trigger(MapTriggerType.PLAYERSPAWN, new Vector3(1, 0, 1), "0");
				Trigger(MapTriggerType.GOAL, new Vector3(5, 0, 5));
				extra?.Invoke();
			});
		}

		static void Enter(LFTrigger trigger, LFActor actor)
		{
			typeof(LFTrigger).GetMethod("OnTriggerEnter", BindingFlags.Instance | BindingFlags.NonPublic)
				.Invoke(trigger, new object[] { actor.GetComponent<BoxCollider>() });
		}

		/// <summary>The story scene as its file holds it: the wired scene script, three character slots with the parts
		/// a slot reads, and the start panel's countdown.</summary>
		internal static LFStoryGameScene StoryScene()
		{
			LFStoryGameScene scene = BattleScene<LFStoryGameScene>("videoTexture");
			scene.charList.transform.DetachChildren();
			for (int i = 0; i < 3; i++)
			{
				Transform slot = Add<Animator>(scene.charList.transform, "CharSlot_" + i).transform;
				Add<UISprite>(slot, "Thumbnail");
				Add<UILabel>(slot, "Name");
				Add<UISprite>(Add<Transform>(slot, "HpGauge"), "bar");
				Add<UILabel>(Add<Transform>(slot, "Life"), "Label");
				foreach (string part in new[] { "Dead", "Cam", "Buff", "Ready" })
					Add<Transform>(slot, part);
				Add<UISprite>(slot, "empty_icon");
			}
			scene.videoTexture = Add<UITexture>(scene.transform, "videoTexture");
			scene.startMapNameObj.GetComponent<LFGameStartPanel>().effectGo.AddComponent<LFStartCountPanel>();
			new GameObject("SoundManager").AddComponent<LFSoundManager>();
			scene.audioMixerGroup = ((UnityEngine.Audio.AudioMixer)Resources.Load("RM_Sound_Mix")).FindMatchingGroups("Master")[0];
			return scene;
		}

		[Fact]
		public void StoryEpisodeClearsTheEnemiesThenBeatsTheBossToTheWin()
		{
			PatchedData();
			BattlePrefabs();
			GameObject hero = new GameObject("my_origin");
			hero.SetActive(false);
			hero.AddComponent<Animator>();
			hero.AddComponent<LFPlayerAnimatorController>();
			EngineLoop.RegisterResource("AssetBundle/Character/Pc/my_origin", hero);
			foreach (string effect in new[] { "Characters/BOSS/BlackHand/eft_boss_bh_idle", "Characters/BOSS/DV2/eft_boss_kg_punch",
				"Characters/BOSS/DV2/eft_boss_kg_stom_bullet", "Characters/BOSS/DV2/eft_boss_kg_wrath", "Characters/BOSS/DV2/eft_boss_kg_energyball_missile" })
			{
				GameObject go = new GameObject(effect);
				go.SetActive(false);
				foreach (string layer in new[] { "Top", "Mid", "Bottom" })
					Add<Transform>(go.transform, layer);
				go.AddComponent<LFEffectResourceRoot>();
				EngineLoop.RegisterResource("Effects/" + effect, go);
			}
			LFStoryGameScene scene = null;
			EngineLoop.RegisterScene("StoryScene01", () =>
			{
				scene = StoryScene();
				scene.gameObject.SetActive(true);
			});
			// Chapter 1: two start spawners and an alarm that calls in one more; the boss chapter: the boss's spawn point.
			MapScene("ep1_ch1", () =>
			{
				foreach (string code in new[] { "pu_soccer_gunner", "pu_zombie" })
					Trigger(MapTriggerType.MONSTERSPAWN, new Vector3(4, 0, 3)).gameObject.AddComponent<LFMonsterSpawnTrigger>().enemyCode = code;
				LFMonsterSpawnTrigger alarmed = Trigger(MapTriggerType.MONSTERSPAWN, new Vector3(6, 0, 3)).gameObject.AddComponent<LFMonsterSpawnTrigger>();
				alarmed.enemyCode = "pu_zombie";
				alarmed.type = LFMonsterSpawnTrigger.MonsterSpawnType.Event;
				Trigger(MapTriggerType.INVOKE, new Vector3(3, 0, 3), "alarm").gameObject.AddComponent<LFInvokeTrigger>().triggerList.Add(alarmed);
			});
			MapScene("ep1_ch2", () => Trigger(MapTriggerType.BOSSSPAWN, new Vector3(1, 0, 8)).gameObject.AddComponent<LFBossSpawnTrigger>().spawnBossCode = "BOSS_DV2");

			SceneManager.LoadScene("StoryScene01");
			LFGameManager manager = LFGameManager.Instance;
			Assert.True(EngineLoop.RunUntil(() => manager.Rule is LFStoryRule r && r.curChapterIndex == 1, 300));
			LFStoryRule rule = (LFStoryRule)manager.Rule;
			scene.OnClickMovieSkip();
			Assert.True(EngineLoop.RunUntil(() => rule.IsGameStart, 900));
			LFPlayer player = manager.ActorManager.GetMyPlayer();
			Assert.Equal(2, manager.ActorManager.GetNpcList().Count);
			Enter(manager.TriggerManager.GetTriggerListByType(MapTriggerType.INVOKE)[0], player);
			Assert.Equal(3, manager.ActorManager.GetNpcList().Count);
			Assert.True(scene.notifyMessage.activeSelf);
			EngineLoop.RunFrame();
			foreach (LFNpc npc in manager.ActorManager.GetNpcList().ToArray())
				npc.OnHit(player, npc.Hp, PlayerStatus.Idle, 0f);

			// The boss chapter: its entrance, then the fight through the phases the master data sets on HP.
			Assert.True(EngineLoop.RunUntil(() => rule.curChapterIndex == 2 && rule.IsGameStart, 1500));
			Assert.True(rule.isBossChapter);
			LFBossPlayer boss = manager.ActorManager.BossPlayer;
			Assert.Equal("BOSS_DV2", boss.bossData.Bosscode);
			Assert.True(scene.bossUIObject.activeSelf);
			LFBossCustomLogicBase logic = boss.customLogic;

			// The boss's blows: its AI picks a pattern, the clip's events fire it, and the engine reports its zones and
			// bullets touching the player, until one gets past the player's evasion (a rush hits nothing here).
			LFPlayerAnimatorController bossClip = boss.GetView<LFActor3DView>().animatorContoller;
			Animator bossAnimator = bossClip.GetComponent<Animator>();
			int before = player.Hp;
			for (int blow = 0; blow < 100 && player.Hp == before; blow++)
			{
				Assert.True(EngineLoop.RunUntil(() => boss.statusEffectManager.IsAttacking(), 900));
				bossClip.AttackStart(logic.bossPatternNumber);
				bossClip.OnFireWeapon(logic.bossPatternNumber);
				Touch<LFWideAttackZone>(player);
				Touch<LFBullet>(player);
				bossClip.OnFireWeaponFinish(logic.bossPatternNumber);
				bossAnimator.Play("idle");
				bossClip.OnStateEnter(bossAnimator.GetCurrentAnimatorStateInfo(0));
				Assert.True(EngineLoop.RunUntil(() => !boss.statusEffectManager.IsAttacking() && !boss.statusEffectManager.IsRush(), 300));
			}
			Assert.True(player.Hp < before);
			Console.WriteLine("Boss blow: player HP " + before + " -> " + player.Hp);
			boss.OnHit(player, 40000, PlayerStatus.Idle, 0f, null, true);
			Assert.Equal("60000/100000", scene.bossHpLabel.text);
			Assert.True(EngineLoop.RunUntil(() => logic.bossPhase == BossPhaseMode.SecondPhase, 400));
			Assert.Equal("BOSS_DV2_MASKOFF", logic.curbossPhaseDataList[0].phasetype);
			boss.OnHit(player, 40000, PlayerStatus.Idle, 0f, null, true);
			Assert.True(EngineLoop.RunUntil(() => logic.bossPhase == BossPhaseMode.Berserk, 400));
			boss.OnHit(player, boss.Hp, PlayerStatus.Idle, 0f, null, true);

			// The death cutscene, then the win (the result scene waits for the server's results, which an episode
			// opened offline has none of).
			Assert.True(boss.statusEffectManager.CurrentDie());
			Assert.True(EngineLoop.RunUntil(() => rule.IsGameFinish, 900));
			Assert.False(manager.isGameStart);
			Assert.False(scene.itemList.activeSelf);
		}

		[Fact]
		public void CombatTutorialRunsMoveAttackChargeSkillThenGoesHome()
		{
			GameServer server = TestWorld.StartServer();
			try
			{
				TestWorld.NewDevice();
				TestWorld.NewProcess();
				LobbyMenuTests.TutorialPrefabs();
				SceneManager.LoadScene(Scenes.Logo);
				Assert.True(Program.Run("tutee"));
				CombatTutorial();
			}
			finally
			{
				server.Stop();
			}
		}

		/// <summary>A new account's home screen as the player reads it: the intro, the costume present and the closing
		/// line, then the battle button the guide points at, and the battle panel's dialogue to its end.</summary>
		static void GoToBattle()
		{
			new GameObject("SoundManager").AddComponent<LFSoundManager>();
			LFMainUIMainMenu menu = PartyMatchTests.BattleMenu(LFMainUIScene.instance);
			ReadDialogue();
			TestWorld.Find<LFPresentPopup>().transform.Find("frame/btn_ok").GetComponent<UIButton>().OnClick();
			ReadDialogue();
			Assert.NotNull(menu.btnBattle.GetComponentInChildren<LFTutorialGuide>(true));
			menu.btnBattle.OnClick();
			ReadDialogue();
			Console.WriteLine("Tutorial steps done: 0x" + ((int)LFTutorialManager.Instance.tutorialStep).ToString("X"));
		}

		/// <summary>The dialogue panel that shows next, tapped through to its last line.</summary>
		static void ReadDialogue()
		{
			LFTutorialScriptPanel panel = null;
			Assert.True(Program.RunUntil(() => (panel = TestWorld.Find<LFTutorialScriptPanel>()) != null, 300));
			for (int i = 0; i < 10 && panel != null; i++)
			{
				panel.nextBtn.OnClick();
				EngineLoop.RunFrame();
			}
			Assert.True(panel == null);
		}

		/// <summary>The control panel as NGUI reports a finger on it: pressed where the pointer is, moved, let go. Its
		/// left half is the move pad, its right half the attack pad.</summary>
		static void Press(LFChargeControlPanel pad, Vector3 at, bool pressed = true)
		{
			Input.mousePosition = at;
			pad.SendMessage("OnPress", pressed);
		}

		/// <summary>The move pad pushed toward a spot and held until the player stands there.</summary>
		static void Walk(LFChargeControlPanel pad, LFPlayer player, Vector3 spot)
		{
			spot.y = player.transform.position.y;
			Vector3 way = spot - player.transform.position;
			Press(pad, new Vector3(300, 300));
			Input.mousePosition += new Vector3(way.x, way.z).normalized * 100f;
			pad.SendMessage("OnDrag", new Vector2(way.x, way.z));
			Assert.True(EngineLoop.RunUntil(() => Vector3.Distance(player.transform.position, spot) < 0.3f, 300));
			Press(pad, Input.mousePosition, false);
		}

		/// <summary>The attack pad held for the given seconds (0: a tap), then let go.</summary>
		static void Attack(LFChargeControlPanel pad, float hold)
		{
			Press(pad, new Vector3(1000, 300));
			EngineLoop.RunFrame(hold);
			Press(pad, new Vector3(1000, 300), false);
		}

		/// <summary>The engine reports what touches the actor's hit box: every live bullet or attack zone of the type.</summary>
		static void Touch<T>(LFActor actor) where T : Component
		{
			foreach (T hit in UnityEngine.Object.FindObjectsOfType<T>())
				hit.SendMessage("OnTriggerEnter", actor.hitCollider);
		}

		static void CombatTutorial()
		{
			BattlePrefabs();
			foreach (string effect in new[] { "ITEM/eft_ingame_item_speed", "LIU/eft_character_lu_attack_missile", "LIU/eft_character_lu_chargeray_missile",
				"LIU/eft_character_lu_chargeray_behit", "LIU/eft_character_lu_active_behit" })
			{
				GameObject go = new GameObject(effect);
				go.SetActive(false);
				foreach (string layer in new[] { "Top", "Mid", "Bottom" })
					Add<Transform>(go.transform, layer);
				if (effect.StartsWith("ITEM"))
					go.AddComponent<LFMapItem>();
				else
					go.AddComponent<LFEffectResourceRoot>();
				EngineLoop.RegisterResource("Effects/Characters/" + effect, go);
			}
			// The character's body (its skill leaps), and its shadow with the charge indicator the charge shows.
			GameObject pc = Resources.Load<GameObject>("AssetBundle/Character/Player_3d");
			pc.AddComponent<Rigidbody>();
			Wire(pc.GetComponent<LFActor3DView>().shadowView = Add<LFPlayerShadowView>(pc.transform, "Shadow"));
			GameObject indicator = new GameObject("eft_ari_lu_chargeray");
			indicator.SetActive(false);
			Add<Transform>(indicator.transform, "Range01");
			EngineLoop.RegisterResource("ChargeIndicator/eft_ari_lu_chargeray", indicator);
			LFTutorialGameScene scene = null;
			EngineLoop.RegisterScene("TutorialScene", () =>
			{
				scene = BattleScene<LFTutorialGameScene>("videoPlayer", "videoTexture");
				// The skill button sits in the input panel; its panel script wires the tap to the scene.
				LFInputPanel input = scene.inputControlPanel.GetComponent<LFInputPanel>();
				input.skillBtn.AddComponent<UIButton>();
				LFSkillControllUI skill = Add<LFSkillControllUI>(input.transform, "skill");
				skill.skillBtn = input.skillBtn;
				Wire(skill);
				scene.gameObject.SetActive(true);
			});
			// The first chapter's map has an item spot, the others a zombie in front of the spawn point.
			MapScene("tutorial_combat_chap1", () => Trigger(MapTriggerType.ITEMSPAWN, new Vector3(4, 0, 1), "type1", "0"));
			for (int chapter = 2; chapter <= 4; chapter++)
				MapScene("tutorial_combat_chap" + chapter, () => Trigger(MapTriggerType.MONSTERSPAWN, new Vector3(1, 0, 4)).gameObject.AddComponent<LFMonsterSpawnTrigger>().enemyCode = "pu_zombie");
			bool home = false;
			EngineLoop.RegisterScene("MainUIScene", () => home = true);
			LFGameManager manager = LFGameManager.Instance;
			GoToBattle();
			LFTutorialRule rule = manager.Rule as LFTutorialRule;
			Assert.NotNull(rule);
			Assert.True(EngineLoop.RunUntil(() => scene != null, 300));
			LFChargeControlPanel pad = (LFChargeControlPanel)scene.inputControlPanel;
			LFInputPanel input = pad.GetComponent<LFInputPanel>();

			// MOVE: the guide's writing ends, the game starts, and the player walks to the item spot and picks the item up.
			Assert.True(EngineLoop.RunUntil(() => scene.guideMove.activeSelf, 600));
			LFPlayer player = manager.ActorManager.GetMyPlayer();
			Assert.Equal("lu_train", player.actorCostumeCode);
			scene.OnWriteEffectEnd();
			Assert.True(EngineLoop.RunUntil(() => rule.IsGameStart, 60));
			LFMapItem item = UnityEngine.Object.FindObjectOfType<LFMapItem>();
			Walk(pad, player, item.transform.position);
			item.SendMessage("OnTriggerEnter", player.hitCollider);
			Assert.Equal(LFTutorialRule.eTutorialStep.Complete, rule.curStep);

			foreach (LFTutorialRule.eTutorialChapter next in new[] { LFTutorialRule.eTutorialChapter.ATTACK, LFTutorialRule.eTutorialChapter.CHARGE, LFTutorialRule.eTutorialChapter.SKILL })
			{
				LFTrigger goal = manager.TriggerManager.GetTriggerListByType(MapTriggerType.GOAL)[0];
				Walk(pad, player, goal.transform.position);
				Enter(goal, player);
				Assert.Equal(next, rule.tutorialChapter);
				GameObject guide = next == LFTutorialRule.eTutorialChapter.ATTACK ? scene.guideAttack : next == LFTutorialRule.eTutorialChapter.CHARGE ? scene.guideCharge : scene.guideActiveSkill;
				Assert.True(EngineLoop.RunUntil(() => guide.activeSelf, 600));
				scene.OnWriteEffectEnd();
				Assert.True(EngineLoop.RunUntil(() => rule.IsGameStart, 60));
				// The chapter's move until the zombie is down, each one hurting it: the engine reports the shot (or the
				// skill's landing) touching the zombie, and the attack clip's events fire the weapon.
				LFNpc zombie = manager.ActorManager.GetNpcList().Single();
				LFPlayerAnimatorController clip = player.GetView<LFActor3DView>().animatorContoller;
				while (!zombie.statusEffectManager.CurrentDie())
				{
					int hp = zombie.Hp;
					if (next == LFTutorialRule.eTutorialChapter.SKILL)
					{
						Assert.True(EngineLoop.RunUntil(() => player.skill.RemainSkillTime <= 0f, 1800));
						input.skillBtn.GetComponent<UIButton>().OnClick();
						Assert.True(EngineLoop.RunUntil(() => UnityEngine.Object.FindObjectOfType<LFWideAttackZoneLIUSkill>() != null, 60));
						Touch<LFWideAttackZoneLIUSkill>(zombie);
						Assert.True(EngineLoop.RunUntil(() => player.statusEffectManager.AbleMove(), 60));
					}
					else
					{
						Assert.True(EngineLoop.RunUntil(() => player.statusEffectManager.AbleAttack(), 120));
						int combo = next == LFTutorialRule.eTutorialChapter.ATTACK ? 1 : 3;
						Attack(pad, combo == 1 ? 0f : 1.5f);
						Assert.Equal(combo == 3, player.statusEffectManager.IsChargeAttack());
						clip.AttackStart(combo);
						clip.OnFireWeapon(combo);
						Touch<LFBulletLIU>(zombie);
						Touch<LFBulletLIUChargeRay>(zombie);
						Touch<LFWideAttackZoneLIUChargeRay>(zombie);
						// The clip ends: the model's state machine goes back to idle.
						Animator animator = clip.GetComponent<Animator>();
						animator.Play("idle");
						clip.OnStateEnter(animator.GetCurrentAnimatorStateInfo(0));
					}
					Assert.True(zombie.Hp < hp);
				}
				Assert.True(EngineLoop.RunUntil(() => rule.curStep == LFTutorialRule.eTutorialStep.Complete, 120));
			}
			LFTrigger end = manager.TriggerManager.GetTriggerListByType(MapTriggerType.GOAL)[0];
			Walk(pad, player, end.transform.position);
			Enter(end, player);
			Assert.True(EngineLoop.RunUntil(() => home, 900));
			Assert.True(manager.tutorialCombatEnd);
		}

		[Fact]
		public void CaptureToolShowsTheCharacterAndRecordsItsFrames()
		{
			GameObject model = new GameObject("lu_origin");
			model.SetActive(false);
			model.AddComponent<Animator>();
			model.AddComponent<LFPlayerAnimatorController>();
			EngineLoop.RegisterResource("Capture/lu_origin", model);

			CaptureToolCharRoot root = null;
			CaptureToolCameraControl control = null;
			EngineLoop.RegisterScene("CharCaptureScene", () =>
			{
				MainCamera().gameObject.AddComponent<TransparentBackgroundScreenshotRecorder>();
				GameObject ui = new GameObject("UI Root");
				ui.AddComponent<UIRoot>();
				root = Add<CaptureToolCharRoot>(null, "CharRoot");
				root.charPrefab = Resources.Load<GameObject>("Capture/lu_origin");
				root.charNameLabel = Add<UILabel>(ui.transform, "label_char");
				root.animNameLable = Add<UILabel>(ui.transform, "label_anim");
				root.aninSpeedLabel = Add<UILabel>(ui.transform, "label_speed");
				control = Add<CaptureToolCameraControl>(ui.transform, "drag");
				control.targetTransform = root.transform;
			});
			SceneManager.LoadScene("CharCaptureScene");
			EngineLoop.RunFrame();
			EngineLoop.RunFrame();

			Assert.Equal("lu_origin", root.charNameLabel.text);
			Assert.Equal("X 1", root.aninSpeedLabel.text);
			Animator animator = root.GetComponentInChildren<Animator>();
			Assert.NotNull(animator);
			Assert.Equal(new Vector3(0f, -0.2f, 0f), animator.transform.localPosition);

			root.OnNextChangeAnimSpeed();
			Assert.Equal("X 1.5", root.aninSpeedLabel.text);
			Assert.Equal(1.5f, animator.speed);

			string folder = Path.Combine(Application.persistentDataPath, "Capture", "lu_origin");
			if (Directory.Exists(folder))
				Directory.Delete(folder, true);
			root.OnCapture();
			Assert.True(EngineLoop.RunUntil(() => Directory.Exists(folder) && Directory.GetFiles(folder).Length >= 24, 200));
			EngineLoop.RunFrame();
			Assert.Equal(24, Directory.GetFiles(folder).Length);
			Assert.Equal("IDLE", root.animNameLable.text);

			// PageDown held over two frames steps to the next animation once.
			Input.SetKey(KeyCode.PageDown, true);
			EngineLoop.RunFrame();
			EngineLoop.RunFrame();
			Input.SetKey(KeyCode.PageDown, false);
			Assert.Equal("MOVE", root.animNameLable.text);

			// A drag on the capture area with Control held moves the character along the mouse's main axis (as NGUI
			// sends the press and drag); the mouse wheel scales it, a step a frame.
			Vector3 start = root.transform.localPosition;
			control.SendMessage("OnPress", true);
			Input.SetKey(KeyCode.LeftControl, true);
			Input.SetAxis("Mouse X", 0.5f);
			Input.SetAxis("Mouse Y", 0.1f);
			control.SendMessage("OnDrag", new Vector2(12f, 2f));
			control.SendMessage("OnPress", false);
			Input.SetKey(KeyCode.LeftControl, false);
			Assert.Equal(start + new Vector3(0.5f, 0f, 0f), root.transform.localPosition);
			float scale = root.transform.localScale.x;
			Input.SetAxis("Mouse ScrollWheel", 0.1f);
			EngineLoop.RunFrame();
			EngineLoop.RunFrame();
			Input.SetAxis("Mouse ScrollWheel", 0f);
			Assert.Equal(scale + 0.2f, root.transform.localScale.x, 4);
			Console.WriteLine("Capture camera: position " + start + " -> " + root.transform.localPosition + ", scale " + scale + " -> " + root.transform.localScale.x);

			root.OnResetTransform();
			Assert.Equal(Vector3.one * 2f, root.transform.localScale);
			EngineLoop.RunFrame();
			Assert.Equal(Vector3.one * 2f, root.transform.localScale);
		}
	}
}
