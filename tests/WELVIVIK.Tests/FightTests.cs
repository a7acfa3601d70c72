using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using Cyletix.Pub.Native;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using Xunit;

namespace WELVIVIK.Tests
{
	/// <summary>Battle play (team battle flag, AI bots and NPCs, fighting): a battle scene opened directly, as
	/// the game's manager starts it offline (InitGameMode, PostInit), with the map markers, the player prefabs and the
	/// flag prefab a scene and its prefabs hold, built here (the engine stand-in does not load scene files); the bots
	/// and NPCs in a story episode matched from home, with the story scenes StoryTests builds.</summary>
	public class FightTests : IDisposable
	{
		const string TeamBattleScene = "TeamBattleScene01";

		public FightTests()
		{
			TestWorld.NewProcess();
			TestWorld.Patched();
			GameObject player = PlayerPrefab<LFPlayer>("Player_3d");
			// The player's ground marker, with the aim indicator of each charge attack it shows.
			LFPlayerShadowView shadow = Prefab<LFPlayerShadowView>("Shadow");
			shadow.transform.SetParent(player.transform, false);
			shadow.gameObject.SetActive(true);
			player.GetComponent<LFActor3DView>().shadowView = shadow;
			foreach (string indicator in new[] { "eft_ari_gi_phantommiss", "eft_ari_lu_chargeray" })
			{
				GameObject aim = new GameObject(indicator);
				Child<Transform>(aim.transform, "Range01");
				EngineLoop.RegisterResource("ChargeIndicator/" + indicator, aim);
			}
			EngineLoop.RegisterResource("AssetBundle/Character/Player_3d", player);
			EngineLoop.RegisterResource("AssetBundle/Character/Player_AI", PlayerPrefab<LFAIPlayer>("Player_AI"));
			foreach (string race in new[] { "lu", "gi", "kg", "pl", "pp", "my", "lk" })
				EngineLoop.RegisterResource("AssetBundle/Character/Pc/" + race + "_train", Model<LFPlayerAnimatorController>(race + "_train"));
			LFPlayerNameView name = Prefab<LFPlayerNameView>("PlayerName");
			name.hpSlider.foregroundWidget = Child<UISprite>(name.hpSlider.transform, "gauge");
			foreach (GameObject number in new[] { name.playerDamageObject, name.playerCriDamageObject, name.enemyDamageObject, name.enemyCriDamageObject })
				number.AddComponent<LFDamageComponent>().damageLabel = number.AddComponent<UILabel>();
			EngineLoop.RegisterResource("Prefabs/UI/PlayerName", name.gameObject);
			EngineLoop.RegisterResource("Prefabs/UI/Result/Result_bg_ani", Prefab<LFResultInGameFade>("Result_bg_ani").gameObject);
			EngineLoop.RegisterResource("Effects/Characters/ITEM/TeamBattleFlag", Effect<LFTeamBattleFlag>("TeamBattleFlag").gameObject);
			foreach (string effect in new[] { "GUY/eft_character_gi_attack_missile", "LIU/eft_character_lu_attack_fire", "LIU/eft_character_lu_attack_missile",
				"LIU/eft_character_lu_chargeray_fire", "LIU/eft_character_lu_chargeray_missile", "LIU/eft_character_lu_chargeray_behit",
				"LIU/eft_character_lu_active_focus", "LIU/eft_character_lu_active_behit" })
				EngineLoop.RegisterResource("Effects/Characters/" + effect, Effect<LFEffectResourceRoot>(effect.Substring(4)).gameObject);
			EngineLoop.RegisterScene(TeamBattleScene, BuildTeamBattleScene);
		}

		public void Dispose()
		{
			EngineLoop.Reset();
		}

		/// <summary>A character prefab: the actor with its view, hit box and agent; the view's model sits under "Order".</summary>
		static GameObject PlayerPrefab<T>(string name) where T : LFPlayer
		{
			GameObject go = new GameObject(name);
			go.SetActive(false);
			go.AddComponent<PhotonView>();
			go.AddComponent<LFActor3DView>();
			go.AddComponent<NavMeshAgent>();
			go.AddComponent<BoxCollider>();
			go.AddComponent<Rigidbody>();
			go.AddComponent<T>().playerStatusEffectData = new LFPlayerStatusEffectData();
			new GameObject("Order").transform.SetParent(go.transform, false);
			return go;
		}

		/// <summary>A prefab of one script with the objects, engine parts and widgets its inspector fields point at as children.</summary>
		static T Prefab<T>(string name) where T : Component
		{
			GameObject go = new GameObject(name);
			go.SetActive(false);
			T script = go.AddComponent<T>();
			foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			{
				if (!field.IsPublic && field.GetCustomAttribute<SerializeField>() == null || field.GetValue(script) as UnityEngine.Object)
					continue;
				Type type = field.FieldType;
				if (type == typeof(GameObject))
					field.SetValue(script, Child<Transform>(go.transform, field.Name).gameObject);
				else if (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && (type.Assembly == typeof(Component).Assembly || type.Name.StartsWith("UI")))
				{
					GameObject child = new GameObject(field.Name);
					child.transform.SetParent(go.transform, false);
					field.SetValue(script, child.GetComponent(type) ?? child.AddComponent(type));
				}
			}
			return script;
		}

		/// <summary>An effect prefab: its script and the layer roots every effect holds.</summary>
		static T Effect<T>(string name) where T : Component
		{
			T effect = Prefab<T>(name);
			foreach (string layer in new[] { "Top", "Mid", "Bottom" })
				Child<Transform>(effect.transform, layer);
			return effect;
		}

		/// <summary>A character model: what the view turns and animates.</summary>
		static GameObject Model<T>(string name) where T : Component
		{
			GameObject go = new GameObject(name);
			go.SetActive(false);
			go.AddComponent<Animator>();
			go.AddComponent<T>();
			return go;
		}

		static void BuildTeamBattleScene()
		{
			Transform triggers = BuildBattleScene();
			Marker(triggers, MapTriggerType.RANDOMSPAWN, new Vector3(-8, 0, -3), LFMapTrigger.TEAM.TEAM_A);
			Marker(triggers, MapTriggerType.RANDOMSPAWN, new Vector3(8, 0, -3), LFMapTrigger.TEAM.TEAM_B);
			Marker(triggers, MapTriggerType.TEAMBATTLEFLAGSPAWN, new Vector3(0, 1, 0), LFMapTrigger.TEAM.TEAM_NONE);
			Marker(triggers, MapTriggerType.TEAMBATTLEBASE, new Vector3(-10, 0, 0), LFMapTrigger.TEAM.TEAM_A);
			Marker(triggers, MapTriggerType.TEAMBATTLEBASE, new Vector3(10, 0, 0), LFMapTrigger.TEAM.TEAM_B);
		}

		/// <summary>The scene objects every battle holds: camera, UI root, the scene script and the map with its spawn points.</summary>
		static Transform BuildBattleScene()
		{
			GameObject camera = new GameObject("Main Camera");
			camera.tag = "MainCamera";
			camera.AddComponent<Camera>();
			camera.AddComponent<AudioListener>();
			camera.AddComponent<LFCameraFollow2D>();
			UIRoot ui = new GameObject("UI Root").AddComponent<UIRoot>();
			Child<UICamera>(ui.transform, "Camera").gameObject.AddComponent<Camera>();
			// The game manager comes before the scene's script, as it does from the lobby (opened alone, the scene's name picks the rule).
			Assert.NotNull(LFGameManager.Instance);
			GameScene(ui.transform);

			LFMapComponent map = new GameObject("Map").AddComponent<LFMapComponent>();
			Child<LFMapItemManager>(map.transform, "Items");
			Transform triggers = Child<LFMapTriggerRoot>(map.transform, "Triggers").transform;
			for (int slot = 0; slot < 6; slot++)
				Marker(triggers, MapTriggerType.PLAYERSPAWN, new Vector3(slot % 2 == 0 ? -8 : 8, 0, slot), LFMapTrigger.TEAM.TEAM_NONE, slot.ToString());
			return triggers;
		}

		/// <summary>The battle's UI script with what it drives: the input panel (touch pads and skill button), the start dim,
		/// and the start banner whose countdown starts the game.</summary>
		static void GameScene(Transform ui)
		{
			GameObject go = new GameObject("GameScene");
			go.SetActive(false);
			go.transform.SetParent(ui, false);
			LFGameScene scene = go.AddComponent<LFGameScene>();
			LFInputPanel input = Child<LFInputPanel>(go.transform, "input");
			scene.inputPanel = input.gameObject;
			scene.inputControlPanel = input.gameObject.AddComponent<LFChargeControlPanel>();
			input.moveController = Child<Transform>(input.transform, "move").gameObject;
			input.attackController = Child<Transform>(input.transform, "attack").gameObject;
			LFSkillControllUI skill = Prefab<LFSkillControllUI>("skill");
			skill.transform.SetParent(input.transform, false);
			skill.skillBtn.AddComponent<UIButton>();
			input.skillBtn = skill.skillBtn;
			skill.gameObject.SetActive(true);
			scene.startdim = Child<LFGameStartDim>(go.transform, "dim");
			LFGameStartPanel start = Prefab<LFGameStartPanel>("start_map_name");
			start.transform.SetParent(go.transform, false);
			start.effectGo.SetActive(false);
			start.effectGo.AddComponent<LFStartCountPanel>();
			scene.startMapNameObj = start.gameObject;
			scene.teamBattleNotifyPanel = Prefab<LFTeamBattleNotifyPanel>("team_notify");
			scene.teamBattleNotifyPanel.transform.SetParent(go.transform, false);
			scene.teamBattleNotifyPanel.gameObject.SetActive(true);
			go.SetActive(true);
		}

		static T Child<T>(Transform parent, string name) where T : Component
		{
			GameObject go = new GameObject(name);
			go.transform.SetParent(parent, false);
			return go.GetComponent<T>() ?? go.AddComponent<T>();
		}

		static void Marker(Transform root, MapTriggerType type, Vector3 pos, LFMapTrigger.TEAM team, string param = "0")
		{
			LFMapTrigger marker = Child<LFMapTrigger>(root, type.ToString());
			marker.transform.position = pos;
			marker.triggerType = type;
			marker.triggerTeam = team;
			marker.triggerParams = new[] { param, "0" };
		}

		/// <summary>Opens the battle scene directly: the manager picks the rule from its name and spawns the player.</summary>
		static LFPlayer OpenBattle(string scene)
		{
			SceneManager.LoadScene(scene);
			LFGameManager manager = LFGameManager.Instance;
			Assert.True(EngineLoop.RunUntil(() => manager.ActorManager.GetMyPlayer() != null, 300));
			EngineLoop.RunFrame();
			LFPlayer me = manager.ActorManager.GetMyPlayer();
			EnterState(me, "idle");
			return me;
		}

		/// <summary>The model's animator enters a state: what its state machine reports to the controller.</summary>
		static void EnterState(LFActor actor, string state)
		{
			LFPlayerAnimatorController controller = actor.GetView<LFActor3DView>().animatorContoller;
			Animator animator = controller.GetComponent<Animator>();
			animator.Play(state);
			controller.OnStateEnter(animator.GetCurrentAnimatorStateInfo(0));
		}

		/// <summary>Runs frames of the given length until done() or the limit.</summary>
		static bool RunSeconds(Func<bool> done, float frame, int maxFrames)
		{
			for (int i = 0; i < maxFrames && !done(); i++)
				EngineLoop.RunFrame(frame);
			return done();
		}

		/// <summary>The start countdown (LFStartCountPanel) runs out.</summary>
		static void WaitForStart()
		{
			Assert.True(EngineLoop.RunUntil(() => LFGameManager.Instance.isGameStart, 200));
		}

		/// <summary>The countdown ends, the flag spawns, and the player stands by it until it is his.</summary>
		static LFTeamBattleRule StartAndTakeFlag(LFPlayer me)
		{
			LFTeamBattleRule rule = (LFTeamBattleRule)LFGameManager.Instance.Rule;
			WaitForStart();
			Assert.True(EngineLoop.RunUntil(() => rule.curFlag != null, 200));
			me.SetPos(rule.curFlag.transform.position + Vector3.right);
			Assert.True(EngineLoop.RunUntil(() => rule.HasFlagPlayer(me), 100));
			return rule;
		}

		[Fact]
		public void CarryingTheFlagIntoTheOwnBaseScoresUntilTheTeamWins()
		{
			LFPlayer me = OpenBattle(TeamBattleScene);
			Assert.Equal(PunTeams.Team.A, me.team);
			LFTeamBattleRule rule = StartAndTakeFlag(me);
			Assert.False(rule.curFlag.gameObject.activeSelf);
			Assert.True(rule.HasFlagFromTeam(PunTeams.Team.A));

			LFTeamBattleBaseTrigger home = rule.GetBase(PunTeams.Team.A);
			me.SetPos(home.transform.position);
			home.SendMessage("OnTriggerEnter", me.hitCollider);
			Assert.True(RunSeconds(() => rule.IsGameFinish, 1f, 150));

			Assert.Equal(PunTeams.Team.A, rule.WinTeam);
			Assert.Equal(LFTeamBattleRule.MAXGAINPOINT, rule.GetTeamPoint(PunTeams.Team.A));
			Assert.Equal(0, rule.GetTeamPoint(PunTeams.Team.B));
			Assert.True(LFGameManager.Instance.isGameEnd);
		}
	
		/// <summary>A finger on a pad, as NGUI sends it: the touch on the device with its id current, then the press or release.</summary>
		static void Press(LFInputControlPanel pads, Vector2 at, bool down)
		{
			UICamera.currentTouchID = 0;
			Input.SetTouches(new Touch { fingerId = 0, position = at });
			pads.SendMessage("OnPress", down);
			if (!down)
				Input.SetTouches();
		}

		/// <summary>What a hit of the attacker's damage times a master data ratio takes off the enemy: less its defense rate,
		/// a critical hit first raised by the critical damage.</summary>
		static int Loss(LFPlayer me, LFPlayer enemy, string ratio, bool critical)
		{
			LFMasterData data = LFMasterData.Instance;
			int damage = Mathf.RoundToInt(me.GetDamage() * data.GetConfigDataToFloat(ratio) * 0.01f);
			if (critical)
				damage = Mathf.RoundToInt(damage * data.GetCriDamage(enemy.raceData.racecode, enemy.actorCostumeCode, enemy.mGrade, enemy.mCostumeLevel) * 0.001f * 0.01f);
			return damage - Mathf.RoundToInt(damage * data.GetDefRate(enemy.raceData.racecode, enemy.actorCostumeCode, enemy.mGrade) * 0.001f);
		}

		[Fact]
		public void ThePadsMoveAndFireAndAFullChargeAndTheSkillHurtByTheMasterDataRatios()
		{
			// The offline test character (the costume a battle opened directly spawns): LIU, whose charge attack is the ray.
			LFGameManager.testCharName = "lu_train";
			// Offline, Left Shift held as the battle opens fills the other slots with bots.
			Input.SetKey(KeyCode.LeftShift, true);
			LFPlayer me = OpenBattle(TeamBattleScene);
			Input.SetKey(KeyCode.LeftShift, false);
			LFPlayer enemy = LFGameManager.Instance.ActorManager.GetPlayerList().Single(p => p.isAI && p.SlotIndex == 1);
			Assert.Equal(PunTeams.Team.B, enemy.team);
			WaitForStart();
			LFInputControlPanel pads = LFGameManager.Instance.uiScene.inputControlPanel;
			Input.touchSupported = true;

			// The move pad (left half): a finger put down and dragged up the screen walks the player up (+z).
			Vector3 from = me.transform.position;
			Press(pads, new Vector2(300, 200), true);
			Input.SetTouches(new Touch { fingerId = 0, position = new Vector2(300, 320) });
			pads.SendMessage("OnDrag", new Vector2(0, 120));
			RunSeconds(() => false, 0.1f, 10);
			Press(pads, new Vector2(300, 320), false);
			Assert.True(me.transform.position.z > from.z + 1f);
			Console.WriteLine("Moved: " + from + " -> " + me.transform.position);

			// Two thumbs: the attack finger goes down first and lifts while the move finger drags up; the walk keeps
			// following the move finger, now the device's first touch.
			Touch attackFinger = new Touch { fingerId = 0, position = new Vector2(900, 360) };
			Touch moveFinger = new Touch { fingerId = 1, position = new Vector2(300, 200) };
			UICamera.currentTouchID = 0;
			Input.SetTouches(attackFinger);
			pads.SendMessage("OnPress", true);
			UICamera.currentTouchID = 1;
			Input.SetTouches(attackFinger, moveFinger);
			pads.SendMessage("OnPress", true);
			moveFinger.position = new Vector2(300, 320);
			Input.SetTouches(attackFinger, moveFinger);
			pads.SendMessage("OnDrag", new Vector2(0, 120));
			UICamera.currentTouchID = 0;
			Input.SetTouches(moveFinger);
			pads.SendMessage("OnPress", false);
			EnterState(me, "idle");
			from = me.transform.position;
			RunSeconds(() => false, 0.1f, 10);
			Console.WriteLine("Walked after the attack finger lifted: " + from + " -> " + me.transform.position);
			Assert.True(me.transform.position.z > from.z + 1f && Mathf.Abs(me.transform.position.x - from.x) < 0.1f);
			UICamera.currentTouchID = 1;
			pads.SendMessage("OnPress", false);
			Input.SetTouches();

			// A tap on the attack pad (right half): the attack clip's events fire a bullet; the engine reports it touching the enemy.
			enemy.SetPos(me.transform.position + Vector3.forward * 2f);
			int hp = enemy.Hp;
			Press(pads, new Vector2(900, 360), true);
			Press(pads, new Vector2(900, 360), false);
			Assert.True(me.statusEffectManager.IsAttacking());
			LFPlayerAnimatorController clip = me.GetView<LFActor3DView>().animatorContoller;
			clip.AttackStart(1);
			clip.OnFireWeapon(1);
			UnityEngine.Object.FindObjectOfType<LFBulletLIU>().SendMessage("OnTriggerEnter", enemy.hitCollider);
			Assert.True(enemy.Hp < hp);
			Console.WriteLine("Tap: enemy HP " + hp + " -> " + enemy.Hp);
			EnterState(me, "idle");

			// A tap with the enemy due east, level with the player: the shot is aimed at it (90 degrees).
			Vector3 north = enemy.transform.position;
			Assert.True(RunSeconds(() => me.statusEffectManager.AbleAttack(), 0.1f, 30));
			enemy.SetPos(me.transform.position + Vector3.right * 2f);
			Press(pads, new Vector2(900, 360), true);
			Press(pads, new Vector2(900, 360), false);
			Console.WriteLine("Tap at an enemy due east: facing " + me.CurrentRotation);
			Assert.Equal(90f, me.CurrentRotation, 1);
			EnterState(me, "idle");
			enemy.SetPos(north);

			// Held past the charge time, the release fires the charge ray; where it ends its blast takes off the ratio's damage.
			Press(pads, new Vector2(900, 360), true);
			RunSeconds(() => false, 0.25f, (int)(me.chargeTime / 0.25f) + 2);
			Press(pads, new Vector2(900, 360), false);
			Assert.True(me.statusEffectManager.IsChargeAttack());
			clip.OnFireWeapon(3);
			hp = enemy.Hp;
			UnityEngine.Object.FindObjectOfType<LFBulletLIUChargeRay>().SendMessage("OnTriggerEnter", enemy.hitCollider);
			UnityEngine.Object.FindObjectOfType<LFWideAttackZoneLIUChargeRay>().SendMessage("OnTriggerEnter", enemy.hitCollider);
			Console.WriteLine("Charge ray: damage " + me.GetDamage() + ", enemy HP " + hp + " -> " + enemy.Hp);
			Assert.True(enemy.Hp < hp);
			Assert.Contains(hp - enemy.Hp, new[] { Loss(me, enemy, "CHARGE_CHARGERAY_ATKRATIO_DMG", false), Loss(me, enemy, "CHARGE_CHARGERAY_ATKRATIO_DMG", true) });
			EnterState(me, "idle");

			// The skill button, once the skill has charged: LIU leaps onto the enemy and its landing takes off the skill's ratio.
			LFSkillControllUI skill = UnityEngine.Object.FindObjectOfType<LFSkillControllUI>();
			Assert.True(RunSeconds(() => skill.activeBtnSprite.gameObject.activeSelf, 1f, 60));
			skill.skillBtn.GetComponent<UIButton>().OnClick();
			LFWideAttackZoneLIUSkill landing = null;
			Assert.True(RunSeconds(() => (landing = UnityEngine.Object.FindObjectOfType<LFWideAttackZoneLIUSkill>()) != null, 0.1f, 30));
			hp = enemy.Hp;
			landing.SendMessage("OnTriggerEnter", enemy.hitCollider);
			Console.WriteLine("LIU skill: enemy HP " + hp + " -> " + enemy.Hp);
			Assert.True(enemy.Hp < hp);
			Assert.Contains(hp - enemy.Hp, new[] { Loss(me, enemy, "ACTIVE_LU_ATKRATIO_DMG", false), Loss(me, enemy, "ACTIVE_LU_ATKRATIO_DMG", true) });
			// Then LIU steps back, away from the enemy's spot.
			RunSeconds(() => false, 0.1f, 15);
			Console.WriteLine("LIU after the skill: " + me.transform.position + ", enemy at " + enemy.transform.position);
			Assert.True(me.transform.position.z > enemy.transform.position.z + 2.5f);
		}

		[Fact]
		public void BotsFillTheMatchedStoryAndTheEpisodesNpcsGoForThePlayers()
		{
			GameServer server = TestWorld.StartServer();
			try
			{
				TestWorld.NewDevice();
				Assert.True(TestWorld.ReachHome("Botmate"));
				StoryTests.BattlePrefabs();
				foreach (string model in LFMasterData.Instance.costumeData.Values.Select(c => c.resource).Append("my_origin"))
					EngineLoop.RegisterResource("AssetBundle/Character/Pc/" + model, Model<LFPlayerAnimatorController>(model));
				EngineLoop.RegisterResource("AssetBundle/Character/Npc/ab_medium_guard", Model<LFPlayerAnimatorController>("ab_medium_guard"));
				foreach (string effect in new[] { "NPC/eft_character_ab_medium_attack_bullet", "BOSS/BlackHand/eft_boss_bh_idle" })
					EngineLoop.RegisterResource("Effects/Characters/" + effect, Effect<LFEffectResourceRoot>(effect).gameObject);
				EngineLoop.RegisterScene("LoadingScene", BattleModeTests.BuildLoadingScene);
				// The story scene, with the skill gauge the player watches.
				LFSkillControllUI skill = null;
				EngineLoop.RegisterScene("StoryScene01", () =>
				{
					LFStoryGameScene scene = StoryTests.StoryScene();
					skill = Prefab<LFSkillControllUI>("skill");
					skill.skillBtn.AddComponent<UIButton>();
					skill.transform.SetParent(scene.transform, false);
					skill.gameObject.SetActive(true);
					scene.gameObject.SetActive(true);
				});
				// The episode's first chapter: a spawner of a guard 8 from where the opening leaves the players, in its sight.
				StoryTests.MapScene("ep1_ch1", () => StoryTests.Trigger(MapTriggerType.MONSTERSPAWN, new Vector3(1, 0, -4)).gameObject.AddComponent<LFMonsterSpawnTrigger>().enemyCode = "ab_medium_guard");

				// Matched alone into the story: the game fills the two empty slots with bots once the episode is loaded.
				BattleModeTests.EnterMatchedGame(LFGameManager.GameMode.Story);
				LFGameManager manager = LFGameManager.Instance;
				Assert.True(EngineLoop.RunUntil(() => manager.Rule is LFStoryRule && manager.ActorManager.GetNpcList().Count == 1, 900));
				Assert.True(PhotonNetwork.inRoom);
				// The player skips the episode's opening movie; the chapter starts.
				((LFStoryGameScene)manager.uiScene).OnClickMovieSkip();
				Assert.True(EngineLoop.RunUntil(() => manager.Rule.IsGameStart, 900));
				LFPlayer me = manager.ActorManager.GetMyPlayer();
				List<LFPlayer> bots = manager.ActorManager.GetPlayerList().Where(p => p.isAI).ToList();
				Assert.Equal(new[] { 1, 2 }, bots.Select(b => b.SlotIndex).OrderBy(s => s));
				LFNpc npc = manager.ActorManager.GetNpcList().Single();
				foreach (LFActor actor in manager.ActorManager.GetPlayerList().Append<LFActor>(npc))
					EnterState(actor, "idle");
				LFNpcAIController fsm = (LFNpcAIController)npc.Controller;

				// The NPC sees a player, chases him into its range and attacks; a bot's think chain takes the NPC for its target and attacks it.
				Assert.True(EngineLoop.RunUntil(() => fsm.fsmSystem.CurrentStateID == (int)LFNpc.ENPCFSMSTATE.ATTACK && npc.statusEffectManager.IsAttacking(), 600));
				Assert.Same(me, npc.currentFireTarget);
				Assert.True(Vector3.Distance(npc.transform.position, me.transform.position) < npc.GetAttackDistance());
				Assert.True(EngineLoop.RunUntil(() => bots.Any(b => ((LFAIController)b.Controller).aiData.targetPlayer == npc && b.statusEffectManager.IsAttacking()), 300));

				// The guard's blow (its clip fires the weapon) reaches the player it faces, and pushes him a step along its facing;
				// the skill gauge gains by the damage taken.
				npc.GetView<LFActor3DView>().animatorContoller.OnFireWeapon(1);
				Vector3 before = me.transform.position;
				int gauge = int.Parse(skill.skillRemainLabel.text.TrimEnd('%'));
				UnityEngine.Object.FindObjectOfType<LFWideAttackZoneALM>().SendMessage("OnTriggerEnter", me.hitCollider);
				Assert.True(me.Hp < me.MaxHp);
				EngineLoop.RunFrame();
				Console.WriteLine("Skill gauge on a blow of " + (me.MaxHp - me.Hp) + ": " + gauge + "% -> " + skill.skillRemainLabel.text);
				Assert.True(int.Parse(skill.skillRemainLabel.text.TrimEnd('%')) >= gauge + 10);
				Vector2 facing = Util.DegreeToVector2(npc.CurrentRotation);
				Assert.True(Vector3.Distance(before + new Vector3(facing.y, 0f, facing.x), me.transform.position) < 0.01f);
				Console.WriteLine("Pushed: " + before + " -> " + me.transform.position);
			}
			finally
			{
				server.Stop();
			}
		}
	}
}
