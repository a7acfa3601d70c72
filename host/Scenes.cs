// The example host's scenes: what Unity's scene files hold for the start road, built in code. Each builder makes the
// root objects and sets only the inspector fields the scenes' scripts read; art and sound are blank placeholders.
using UnityEngine;
using UnityEngine.Audio;

namespace WELVIVIK.Host
{
	/// <summary>
	/// Hands EngineLoop one builder per scene name, plus the prefabs and mixer the scene scripts
	/// load. Register must run before the first LoadScene, as Program's Main does.
	/// </summary>
	public static class Scenes
	{
		/// <summary>
		/// These are the scene names passed to RegisterScene and LoadScene. Program starts from
		/// Logo unless its first argument names another scene.
		/// </summary>
		public const string Logo = "LogoScene", Start = "StartScene", MainUI = "MainUIScene";

		public static void Register()
		{
			EngineLoop.RegisterScene(Logo, BuildLogoScene);
			EngineLoop.RegisterScene(Start, BuildStartScene);
			EngineLoop.RegisterScene(MainUI, BuildMainUIScene);
			// The assets the road's scripts load: the sound mixer, the input blocker, the toast that refuses a short
			// nickname, the OK popup that refuses a taken one, and the dialogue panel of the first tutorial step on the
			// home screen.
			EngineLoop.RegisterResource("RM_Sound_Mix", AudioMixer.Create("Master", "BGM", "BGM_Music", "SFXMaster"));
			// Each Prefab call builds an inactive root named after the last path segment, so this
			// one is an object called panel_block with a Sprite child.
			Prefab<LFPanelBlock>("Prefabs/UI/Popup/panel_block", block => Add<UISprite>(block.transform, "Sprite"));
			Prefab<LFSimpleToast>("Prefabs/UI/Popup/SimpleToast", toast => toast.label = Add<UILabel>(toast.transform, "label"));
			// The Animator sits on the popup's root; the OK button and its text label hang under a
			// frame child.
			Prefab<LFPopupOK>("Prefabs/UI/Popup/popup_ok", ok =>
			{
				ok.gameObject.AddComponent<Animator>();
				Transform frame = Add<Transform>(ok.transform, "frame");
				Add<UIButton>(frame, "btn_ok");
				Add<UILabel>(frame, "text");
			});
			// The typewriter effect goes on the description label's own object, and the sound
			// source on the panel root.
			Prefab<LFTutorialScriptPanel>("Prefabs/UI/Tutorial/TutoriaScriptlPanel", panel =>
			{
				panel.skipBtn = Add<UIButton>(panel.transform, "btn_skip");
				panel.nextBtn = Add<UIButton>(panel.transform, "btn_next");
				panel.tutorialDescription = Add<UILabel>(panel.transform, "label_description");
				panel.charName = Add<UILabel>(panel.transform, "label_name");
				panel.typewriterEffect = panel.tutorialDescription.gameObject.AddComponent<TypewriterEffect>();
				panel.nextSprite = Add<UISprite>(panel.transform, "sprite_next").gameObject;
				panel.writeEffectSound = panel.gameObject.AddComponent<AudioSource>();
			});
		}

		/// <summary>
		/// The object starts inactive with no parent, so build can fill its fields before it wakes.
		/// A path without a slash gives LastIndexOf -1, so the whole path becomes the name.
		/// </summary>
		static void Prefab<T>(string path, System.Action<T> build) where T : Component
		{
			T script = Inactive<T>(null, path.Substring(path.LastIndexOf('/') + 1));
			build(script);
			EngineLoop.RegisterResource(path, script.gameObject);
		}

		static void BuildLogoScene()
		{
			Transform root = UIRootWithCamera();
			LFLogoScene logo = Add<LFLogoScene>(root, "LogoScene");
			logo.cyletixLogo = Add<UITexture>(logo.transform, "cyletix_logo");
			logo.daltetecLogo = Add<UITexture>(logo.transform, "daltetec_logo");
			logo.during = 2f;
		}

		static void BuildStartScene()
		{
			Transform root = UIRootWithCamera();
			// The popup manager is its own root object and gets the UI root through its field, not
			// through parenting.
			LFPopupManager popups = new GameObject("PopupManager").AddComponent<LFPopupManager>();
			popups.uiRoot = root.GetComponent<UIRoot>();

			// Left inactive here and only handed to the popup manager. Program's Run types into it
			// once okBtn's onClick list is no longer empty.
			LFNicknamePanel nickname = Inactive<LFNicknamePanel>(root, "popup_nickname");
			nickname.nicknameInput = Add<UIInput>(nickname.transform, "input_nickname");
			nickname.errorDescriptionLabel = Add<UILabel>(nickname.transform, "label_error");
			nickname.okBtn = Add<UIButton>(nickname.transform, "btn_ok");
			nickname.toggle = Add<UIToggle>(nickname.transform, "toggle_test");
			popups.PopupInputNickname = nickname.gameObject;

			LFStartScene start = Add<LFStartScene>(root, "StartScene");
			start.tapImg = Add<UISprite>(start.transform, "tap").gameObject;
			start.statusLabel = Add<UILabel>(start.transform, "label_status");
			start.versionLabel = Add<UILabel>(start.transform, "label_version");
			start.patchRoot = new GameObject("patch");
			start.patchRoot.transform.SetParent(start.transform, false);
			start.patchProgressBar = Add<UIProgressBar>(start.patchRoot.transform, "bar");
			start.patchProgressPercentLabel = Add<UILabel>(start.patchRoot.transform, "label_percent");
			start.patchProgressLabel = Add<UILabel>(start.patchRoot.transform, "label_progress");
			start.startBGM = start.gameObject.AddComponent<AudioSource>();
		}

		static void BuildMainUIScene()
		{
			Transform root = UIRootWithCamera();
			// This extra camera has no MainCamera tag, so Camera.main still returns the one
			// UIRootWithCamera tagged.
			new GameObject("BuildingFrontCamera").AddComponent<Camera>();
			// The world stays inactive until mainCamera is set, then wakes with it in place.
			LFMainWorld world = Inactive<LFMainWorld>(null, "World");
			world.mainCamera = Camera.main;
			world.gameObject.SetActive(true);

			// MainUI stays inactive through all the field setup below and is activated last, so it
			// wakes with every reference filled.
			LFMainUIScene main = Inactive<LFMainUIScene>(root, "MainUI");
			new GameObject("popup").transform.SetParent(main.transform, false);
			// Loads the mixer Register stored as RM_Sound_Mix and takes its first group matching
			// Master; an empty match would throw on index 0.
			main.audioMixerGroup = Resources.Load<AudioMixer>("RM_Sound_Mix").FindMatchingGroups("Master")[0];
			main.topLeftTween = Add<TweenPosition>(main.transform, "top_left");
			main.bottomRightTween = Add<TweenPosition>(main.transform, "bottom_right");

			main.userProfile = Add<LFMainUIUserProfile>(main.transform, "user_profile");
			// Not stored in a field: Program finds this label by the name user_name, so renaming
			// it breaks the home-screen log.
			Add<UILabel>(main.userProfile.transform, "user_name");
			Add<UISprite>(Add<Transform>(main.userProfile.transform, "my_profile"), "img_char");
			main.userProfile.labelPoint = Add<UILabel>(main.userProfile.transform, "label_point");
			main.userProfile.sprTier = Add<UISprite>(main.userProfile.transform, "img_tier");

			LFMainUIWallet wallet = main.panelWallet = Add<LFMainUIWallet>(main.transform, "wallet");
			wallet.labelCountMaterion = Add<UILabel>(wallet.transform, "label_materion");
			wallet.labelCountBadge = Add<UILabel>(wallet.transform, "label_badge");
			wallet.btnAddMaterion = Add<UIButton>(wallet.transform, "btn_materion");
			wallet.btnAddBadge = Add<UIButton>(wallet.transform, "btn_badge");
			wallet.btnAddTicket = Add<UIButton>(wallet.transform, "btn_ticket");
			main.gameObject.SetActive(true);
		}

		/// <summary>Camera.main and the NGUI root every scene has.</summary>
		static Transform UIRootWithCamera()
		{
			GameObject camera = new GameObject("Main Camera");
			// The MainCamera tag is what lets Camera.main find this camera.
			camera.tag = "MainCamera";
			camera.AddComponent<Camera>();
			return new GameObject("UI Root").AddComponent<UIRoot>().transform;
		}

		static T Add<T>(Transform parent, string name) where T : Component
		{
			GameObject go = new GameObject(name);
			go.transform.SetParent(parent, false);
			// GetComponent first returns a component the object already has, such as its
			// Transform, so Add<Transform> just names and parents a plain child.
			return go.GetComponent<T>() ?? go.AddComponent<T>();
		}

		/// <summary>A script on an inactive object: it wakes when activated, after its fields are set.</summary>
		static T Inactive<T>(Transform parent, string name) where T : Component
		{
			GameObject go = new GameObject(name);
			// Deactivating before adding the component keeps it from waking; a null parent leaves
			// the object at the scene root.
			go.SetActive(false);
			go.transform.SetParent(parent, false);
			return go.AddComponent<T>();
		}
	}
}
