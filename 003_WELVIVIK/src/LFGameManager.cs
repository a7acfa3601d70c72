/*
 * Runs one persistent game controller that is created on first access to Instance, kept across
 * scene loads, and builds each scene's rule, map, players, AI and NPCs. Scene startup runs Init,
 * then InitGameMode (which picks the rule and mode from the scene name), then an optional additive
 * map load, then PostInit. PostInit spawns the local player and then either reports readiness to
 * the server plugin or calls GameReadyGo directly. GameStart gives the rule a finish callback that
 * fits the mode, and while isGameStart is set and the game is not paused, Update ticks actors and
 * triggers. Photon room state decides throughout whether objects are created over the network or
 * locally, and which client acts as master.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using UnityStandardAssets.ImageEffects;
using System;
using UnityEngine.SceneManagement;
using LFExtensionMethods;
using System.Data;
using TapjoyUnity;

public class LFGameManager : MonoBehaviour {
	/// <summary>
	/// Scene category that InitGameMode derives from the active scene name. PostInit and
	/// cSpawnPlayer branch on it; for example, only Lobby reads the Photon nickname, and only
	/// Survival registers the game-over delegate.
	/// </summary>
	public enum CurrentScene
	{
		Start,
		MainUI,
		Lobby,
		Survival,
		TeamBattle,
		Story,
		Tutorial,
		Soccer,
		Occupation,
		Testbed,
		Squad
	}
	/// <summary>
	/// Mode that GameStart uses to pick the rule's finish callback. Lobby scenes copy it from the
	/// matchmaking manager, so it can differ from currentScene, which is Lobby there.
	/// </summary>
	public enum GameMode
	{
		None,
		Survival,
		TeamBattle,
		Story,
		Tutorial,
		Soccer,
		Occupation,
		Testbed,
		Squad
	}

	/// <summary>
	/// Within this class only GameStart changes gameProcess, moving it from Ready to Ing.
	/// </summary>
	public enum GameProcess
	{
		Ready,
		Ing,
		Finish
	}

	/// <summary>
	/// Used only by FinishGame, where BlueWin counts as a win for team B and RedWin as a win for
	/// team A.
	/// </summary>
	public enum GameResult
	{
		BlueWin,
		RedWin,
		Draw
	}

    public static LFResultData resultData;

	/// <summary>
	/// Invoked by GameStart after the start flags are set and before the scene's own GameStart; a
	/// null value means no listener.
	/// </summary>
	public OnGameStart onGameStart;
	public delegate void OnGameStart();

	/// <summary>
	/// Invoked last in GameReadyGo, after the rule and the UI scene have been told.
	/// </summary>
	public OnGameReady onGameReady;
	public delegate void OnGameReady();

	private static string[] names = new string[] { "user01", "user02", "user03", "user04", "user05", "user06", "user07", "user08", "user09", "user10", "user11", "user12", "user13", "user14" };
	/// <summary>
	/// One-based selection set by the number keys in TestInput; 0 means nothing is selected, and
	/// GetCurTestPlayer subtracts one before the lookup.
	/// </summary>
	public static int testPlayerIndex = 0;
	/// <summary>
	/// Costume code for a local player spawned offline outside the tutorial; when it is empty,
	/// cSpawnPlayer falls back to gi_train.
	/// </summary>
	public static string testCharName = string.Empty;

	public bool isInverseView = false;                //반전 체크

    /// <summary>
    /// Static reference assigned in Awake to a component on this manager's object; Init starts its
    /// SetServer coroutine.
    /// </summary>
    public static LFServerManager ServerManager;

	/// <summary>
	/// The actor and trigger managers are plain objects created with the field initializers, unlike
	/// the component managers that Awake adds to this transform.
	/// </summary>
	LFActorManager actorManager = new LFActorManager();
	public LFToyManager toyManager;
	public CurrentScene currentScene = CurrentScene.Start;
    public LFScene uiScene = null;
	public UIRoot uiRoot;
	LFEffectPrefabManager effectPrefabs = null;
	LFLoadingManager loadingManager = null;
	LFResourceManager resourceManager = null;
	LFTriggerManager triggerManager = new LFTriggerManager();
	LFTutorialManager tutorialManager = null;

	/// <summary>
	/// Goes through Instance, so reading this property can create the singleton.
	/// </summary>
	public static LFEffectPrefabManager EffectPrefabs { get { return Instance.effectPrefabs; } }
	public LFActorManager ActorManager{ get { return actorManager; } }
	public LFTriggerManager TriggerManager { get { return triggerManager; } }
	public LFLoadingManager LoadingManager { get { return loadingManager; } }
	/// <summary>
	/// Reads the backing field instead of Instance, so it never creates the singleton and works
	/// only once it exists.
	/// </summary>
	public static LFResourceManager Resource { get { return instance.resourceManager; } }

	public LFTutorialManager TutorialManager { get { return tutorialManager; } }
	public bool pauseGame = false;
	public bool isGameStart = false;
	public bool isGameEnd = false;
	public GameProcess gameProcess = GameProcess.Ready;

	UnityStandardAssets.ImageEffects.Grayscale grayScale;

	// 게임모드
	public GameMode gameMode = GameMode.None;

	/// <summary>
	/// Component on this same object, chosen by InitGameMode. GameStart, spawning, collision checks
	/// and network events all call into it.
	/// </summary>
	LFGameRule rule = null;
	public LFGameRule Rule { get{ return rule; } set{ rule = value; } }
	// 현재 맵
	public LFMapComponent curMap;

	// 대전모드에서 4손가락 입력시 디버그창 
	bool debugTouchStart = false;
	/// <summary>
	/// Time.time at which the current four-finger touch began; it is meaningful only while
	/// debugTouchStart is true.
	/// </summary>
	float startTime;
	/// <summary>
	/// Awake sets this to DebugAction; processDebugAction invokes it after a four-finger hold of
	/// four seconds.
	/// </summary>
	public Action onDebugAction;

	/// 튜토리얼 전투종료 flag
	public bool tutorialCombatEnd = false;
	public bool isLogout = false;
	public bool needToShowMissionPopup = false;
    public const int PortaraitCameraSize = 10;
    public const int LandscapeCameraSize = 6;
    public int CameraSize
    {
        // Reads the orientation through Instance. For example, after one ToggleOrientation from
        // the Portrait default, it returns 6.
        get { return Instance.currentOrientation == Orientation.Portrait ? PortaraitCameraSize : LandscapeCameraSize; }
    }

    /// <summary>
    /// Set in OnEnterBackground and cleared one second after a return to the foreground;
    /// IsSleepModeActive reports it only inside a room.
    /// </summary>
    protected bool sleepModeFlag = false;

    public string welvivik = "welvivik_default";

    /// <summary>
    /// When true, IsCreateObjectWithSync returns false even inside a room, so cSpawnPlayer builds
    /// the player locally.
    /// </summary>
    public static bool isSingleModeInLobby = false;

    /// <summary>
    /// Offline play counts as master, so master-only logic also runs in local games; inside a room
    /// only the Photon master client gets true.
    /// </summary>
    public static bool IsMasterClient()
    {
        if (!PhotonNetwork.inRoom || PhotonNetwork.isMasterClient)
            return true;

        return false;
    }

    /// <summary>
    /// True only inside a Photon room with the single-mode lobby off. In that case cSpawnPlayer
    /// uses PhotonNetwork.Instantiate instead of creating the player locally.
    /// </summary>
    public static bool IsCreateObjectWithSync()
    {
        if (isSingleModeInLobby)
            return false;

        if (PhotonNetwork.inRoom)
            return true;

        return false;
    }

    static LFGameManager instance = null;
	/// <summary>
	/// Static flag set by OnDestroy. Once it is set, Instance returns null for the rest of the
	/// process instead of building a new manager.
	/// </summary>
	static bool destroy = false;
	/// <summary>
	/// Lazily creates a named GameObject and adds this component. AddComponent runs Awake at once,
	/// so the component managers exist before Init runs. The instance field is assigned before
	/// Init, so the Instance calls inside Init reuse it rather than creating another object.
	/// </summary>
	public static LFGameManager Instance
	{
		get
		{
			if (destroy)
				return null;

			if (instance == null)
			{
				GameObject obj = new GameObject();
				obj.name = "(Singleton) LFGameManager";
				instance = obj.AddComponent<LFGameManager>();
				Init();
			}
			return instance;
		}
		// Replaces the reference without running Init and without touching the destroy flag.
		set
		{
			instance = value;
		}
	}

	/// <summary>
	/// Filled from the Photon nickname in PostInit, and only when the current scene is Lobby.
	/// </summary>
	public static string myNickName;                // 내 닉네임

    /// <summary>
    /// Adds the sub-managers as components of this object; DontDestroyOnLoad keeps them across
    /// scenes. Grayscale is looked up on the main camera only here, so SetCameraGray does nothing
    /// if that camera had none.
    /// </summary>
    void Awake()
    {
        Application.logMessageReceived += Application_logMessageReceived;
        DontDestroyOnLoad(this);
        effectPrefabs = new LFEffectPrefabManager();
        loadingManager = Util.GetOrAddComponent<LFLoadingManager>(transform);
        resourceManager = Util.GetOrAddComponent<LFResourceManager>(transform);
        tutorialManager = Util.GetOrAddComponent<LFTutorialManager>(transform);

        ServerManager = Util.GetOrAddComponent<LFServerManager>(transform);

		grayScale = Camera.main.GetComponent<Grayscale>();
		toyManager = Util.GetOrAddComponent<LFToyManager>(transform);
		Util.GetOrAddComponent<GameFrameViewer>(transform);

		int langIndex = LFDataManager.systemInfo.GetLanguage();

		// A negative stored language index keeps the current typeLanguage; any non-negative value
		// is cast straight to the enum.
		if (langIndex > -1)
		{
			LFSystemInfo.TypeLanguage tmpTypeLanguage = (LFSystemInfo.TypeLanguage)langIndex;
			LFDataManager.systemInfo.typeLanguage = tmpTypeLanguage;
		}

        // The resolution is changed only when the manager starts outside a Photon room.
        if (!PhotonNetwork.inRoom)
        {
            InitResolution();
        }

        sleepModeFlag = false;
        onDebugAction = DebugAction;
    }

    /// <summary>
    /// Scales the screen down by a height band ratio. Example: 2560x1440 with ratio 0.5 gives width
    /// 1280 and height 720. The render is 720 tall only when the height is exactly 1440 or 1080.
    /// </summary>
    public void InitResolution(){
        float heightRatio = 1.0f;

        if (Screen.height >= 1440)
            heightRatio = 0.5f;
        else if (Screen.height >= 1080)
            heightRatio = 0.6666667f;

        int width = Mathf.RoundToInt((float)Screen.width * heightRatio);
        int height = Mathf.RoundToInt((float)Screen.height * heightRatio);

        // The third argument requests fullscreen. Below 1080 lines the ratio stays 1.0, so this
        // call reapplies the current size.
        Screen.SetResolution(width, height, true);
        Debug.LogFormat("Width = {0}, Height = {1}", width, height);                        
			// The lowest quality level and the 60 fps target apply in every height band.
			QualitySettings.SetQualityLevel(0);

		Application.targetFrameRate = 60;
    }

	/// <summary>
	/// Runs only from the Instance getter when the singleton is created lazily, and does nothing
	/// inside a Photon room. For example, SurvivalScene02 sets the server, loads master data, runs
	/// InitGameMode (giving a survival rule) and starts PostInit, while MainUIScene only sets the
	/// server and loads data.
	/// </summary>
	static void Init()
	{
		Instance.resourceManager.Init();

        if (!PhotonNetwork.inRoom)
        {
            string sceneName = SceneManager.GetActiveScene().name;

            // Server setup and data loading are skipped for any scene whose name contains
            // StartScene or ResultScene.
            if (SceneManager.GetActiveScene().name.Contains("StartScene") == false && SceneManager.GetActiveScene().name.Contains("ResultScene") == false)
            {
				Instance.StartCoroutine(ServerManager.SetServer());
                Instance.LoadMasterData();
            }

            // 로비관련처리
            if (sceneName.Contains("MainUIScene") || sceneName.Contains("StartScene") || sceneName == "ResultScene")
            {
            }
            else
            {
                // Only game scenes reach this point; the empty branch above leaves main UI, start
                // and exact ResultScene scenes without a rule.
                instance.InitGameMode(sceneName);

				// Story and tutorial scenes first load their map additively and then run PostInit;
				// every other game scene goes straight to PostInit.
				if (sceneName == "StoryScene01") {
					Instance.StartCoroutine(Instance.LoadStoryModeLocal());
				}
				else if (sceneName == "TutorialScene") {
					Instance.StartCoroutine(Instance.LoadTutoralLocal());
				}
				else
				{
					Instance.StartCoroutine(Instance.PostInit());
				}
            }
        }
	}

	/// <summary>
	/// Unsubscribes the log handler and sets the static destroy flag, which stops Instance from
	/// building a replacement.
	/// </summary>
	void OnDestroy()
	{
		Application.logMessageReceived -= Application_logMessageReceived;
		destroy = true;
	}

	/// <summary>
	/// Waits for master data and the episode table, then requires the scene's LFScene to be an
	/// LFStoryGameScene; if it is not, the coroutine ends and PostInit never runs. The episode's
	/// map_name is split on ';' and only the first entry is loaded, so "a;b" loads scene "a"
	/// additively.
	/// </summary>
	IEnumerator LoadStoryModeLocal()
	{
		while (!LFMasterData.Instance.isLoaded) yield return null;
		while (LFMasterData.Instance.episodeData == null) yield return null;

		uiScene = FindObjectOfType<LFScene>();
		LFStoryGameScene storyGameScene = uiScene as LFStoryGameScene;
		if(storyGameScene == null)
			yield break;

		Singleton<LFMatchMakingManager>.Instance.episodeCode = storyGameScene.testEpisodeCode;
		LFDBepisode episodeData = LFMasterData.Instance.episodeData[storyGameScene.testEpisodeCode];
		string[] chapterCodeArray = episodeData.map_name.Split(';');

		AsyncOperation mapSync = SceneManager.LoadSceneAsync(chapterCodeArray[0], LoadSceneMode.Additive);

		// Yielding the AsyncOperation resumes the coroutine when the load finishes; the isDone
		// check repeats the wait until it is really done.
		while (mapSync.isDone == false)
			yield return mapSync;

		StartCoroutine(PostInit());
	}

	/// <summary>
	/// Destroy takes effect at the end of the frame, so the field is nulled at once to stop calls
	/// through Rule to a component that is being removed.
	/// </summary>
	public void ClearRule()
	{
		if (rule != null)
		{
			Destroy(rule);
			rule = null;
		}
	}
	/// <summary>
	/// Loads the fixed tutorial map additively so the current scene stays loaded, then runs
	/// PostInit.
	/// </summary>
	IEnumerator LoadTutoralLocal()
	{
		AsyncOperation mapSync = SceneManager.LoadSceneAsync("tutorial_combat_chap1", LoadSceneMode.Additive);

		while (mapSync.isDone == false)
			yield return mapSync;

		StartCoroutine(Instance.PostInit());
	}

    /// <summary>
    /// Load 이후의 Npc Player 생성과 Rule 적용
    /// </summary>
    /// <returns></returns>
    public IEnumerator PostInit()
    {
		 while(!LFMasterData.Instance.isLoaded) yield return null;

		if (LFGameManager.Instance.effectPrefabs != null)
			LFGameManager.Instance.effectPrefabs.Init();

		// The trigger manager outlives scene loads, so triggers from the previous scene are
		// cleared before this scene's are initialized.
		LFGameManager.Instance.TriggerManager.ClearTrigger();
        LFGameManager.Instance.triggerManager.Init();

        // The scene and map are looked up again on every run because this manager persists across
        // scenes. A scene without an LFMapComponent leaves curMap null and skips InitMap.
        LFGameManager.Instance.uiScene = FindObjectOfType<LFScene>();

		LFGameManager.Instance.curMap = FindObjectOfType<LFMapComponent>();
		if (LFGameManager.Instance.curMap != null)
			LFGameManager.Instance.curMap.InitMap();
        
        // Watch mode is reset for each game; with the index at 0, the first ActiveWatchMode(true)
        // moves to index 1.
        isWatchMode = false;
        watchModePlayerIndex = 0;

        // 반전 기능 보기위한 코드
        LFDataManager.systemInfo.enableInverse = false;

        switch (LFGameManager.Instance.currentScene)
		{
		case CurrentScene.Lobby:
			myNickName = PhotonNetwork.player.NickName;
			break;
		case CurrentScene.Survival:
			// Survival needs Rule to be set here, because the game-over delegate is registered on
			// it.
			LFGameManager.Instance.Rule.RegistPlayerGameOverDelegate(LFGameManager.Instance.OnSurvivalRulePlayerGameOver);
			break;
		}

		// 포톤방의 플레이어는 포톤방에서 스폰
		// 로컬방의 플레이어는 여기서 생성
        if (LFGameManager.Instance.currentScene != CurrentScene.Lobby)
        {
            Singleton<LFNetworkManager>.Instance.OnLeaveLobby();
            Singleton<LFNetworkManager>.Instance.OnEnterGame(null);
        }

		// 룰초기화
		if (LFGameManager.Instance.Rule != null)
			LFGameManager.Instance.Rule.RegistTimeEventDelegate(OnRuleTimeEvent);

        yield return null;
		// 로딩 후처리
        LFUIOrientation orientation = FindObjectOfType<LFUIOrientation>();
		// When an orientation component exists, both the portrait and the landscape layouts get
		// OnLoadMap, not only the one in use; otherwise NGUI broadcasts the message.
		if (orientation) {
			orientation.portrait.OnLoadMap();
			orientation.landscape.OnLoadMap();
		} else {
			NGUITools.Broadcast("OnLoadMap");
		}
		

		// Waits on the nested spawn coroutine, so pauseGame is cleared and readiness is reported
		// only after the local player, and any AI, have been created.
		yield return LFGameManager.Instance.cSpawnPlayer(0);

        LFGameManager.Instance.pauseGame = false;

		// In a room, except during the tutorial, readiness goes to the server plugin and
		// GameReadyGo is not called here. Offline play and the tutorial enter the ready phase at
		// once.
		if (PhotonNetwork.inRoom && LFGameManager.Instance.currentScene != CurrentScene.Tutorial)
        {
            Singleton<LFNetworkManager>.Instance.SendServerPluginGameReady();
        }
        else
        {
            GameReadyGo();
        }
    }

    /// <summary>
    /// 클라이언트가 모두 로딩되었을 때 호출된다. 로딩화면이 없어지고, 게임 대기화면으로 진입한다.
    /// </summary>
    public void GameReadyGo()
    {
        if (rule != null)
            rule.GameReadyGo();

        if (uiScene != null)
            uiScene.GameReadyGo();

        if (onGameReady != null)
            onGameReady();
    }

    /// <summary>
    /// 게임 시작. Mine에서만 호출된다.
    /// </summary>
    public void GameStart()
    {
        if (gameMode == GameMode.Survival)//서바이벌모드
        {
            Rule.GameStart(GameFinishEventSurvival);
        }
        else if (gameMode == GameMode.TeamBattle)//팀전
        {
            Rule.GameStart(GameFinishEventTeamBattle);
        }
        else if (gameMode == GameMode.Story)
        {
            Rule.GameStart(GameFinishEventStory);
        }
        else if(gameMode == GameMode.Squad)
        {
            Rule.GameStart(GameFinishEventSquad);
        }
        else
        {
            Rule.GameStart(null);
        }
        
        isGameStart = true;
        isGameEnd = false;
        gameProcess = GameProcess.Ing;

        if (onGameStart != null)
            onGameStart();        

        uiScene.GameStart();

		// Only the room's master client writes itself to the in-game GUI log.
		if (PhotonNetwork.inRoom && PhotonNetwork.isMasterClient)
		{
			Debug.LogWarning("Master Client is Mine");
			if(ActorManager.GetMyPlayer())
				instance.AddTestLog("Master Client is " + ActorManager.GetMyPlayer().userName);
		}
    }

    /// <summary>
    /// 기본 option을 셋팅하고 게임모드를 셋팅한다.
    /// </summary>
    public void InitGameMode(string sceneName)
    {
        
        Debug.Log("LFGameManager::InitGameMode: " + sceneName);
		LFGameRule ruleComponent = transform.GetComponent<LFGameRule>();
        if (ruleComponent != null) {
			DestroyImmediate(ruleComponent);
        }

        switch (sceneName)
        {
		case "LobbyScene_Story":
			currentScene = CurrentScene.Lobby;
			// Lobby scenes copy the matchmaking mode when it is TeamBattle, Survival, Story or
			// Squad, and keep the previous gameMode for any other value. Each lobby uses
			// LFLobbyRule and requests its own toy placement.
			switch (Singleton<LFMatchMakingManager>.Instance.curGameMode) {
			case LFGameManager.GameMode.TeamBattle:
				gameMode = LFGameManager.GameMode.TeamBattle;
				break;
			case LFGameManager.GameMode.Survival:
				gameMode = LFGameManager.GameMode.Survival;
				break;
			case LFGameManager.GameMode.Story:
				gameMode = LFGameManager.GameMode.Story;
				break;
			case LFGameManager.GameMode.Squad:
				gameMode = LFGameManager.GameMode.Squad;
				break;
			}
            rule = Util.GetOrAddComponent<LFLobbyRule>(transform);
            RequestPlacement("EnterStorymode");
			break;
		case "LobbyScene_Survival":
			currentScene = CurrentScene.Lobby;
			switch (Singleton<LFMatchMakingManager>.Instance.curGameMode) {
			case LFGameManager.GameMode.TeamBattle:
				gameMode = LFGameManager.GameMode.TeamBattle;
				break;
			case LFGameManager.GameMode.Survival:
				gameMode = LFGameManager.GameMode.Survival;
				break;
			case LFGameManager.GameMode.Story:
				gameMode = LFGameManager.GameMode.Story;
				break;
			case LFGameManager.GameMode.Squad:
				gameMode = LFGameManager.GameMode.Squad;
				break;
			}
			rule = Util.GetOrAddComponent<LFLobbyRule>(transform);
            RequestPlacement("EnterSurvival");
			break;
		case "LobbyScene_TeamBattle":
		// The TeamBattle and Squad lobbies share one case, including the EnterTeambattle
		// placement.
		case "LobbyScene_Squad":
            currentScene = CurrentScene.Lobby;
			switch (Singleton<LFMatchMakingManager>.Instance.curGameMode) {
			case LFGameManager.GameMode.TeamBattle:
				gameMode = LFGameManager.GameMode.TeamBattle;
				break;
			case LFGameManager.GameMode.Survival:
				gameMode = LFGameManager.GameMode.Survival;
				break;
			case LFGameManager.GameMode.Story:
				gameMode = LFGameManager.GameMode.Story;
				break;
			case LFGameManager.GameMode.Squad:
				gameMode = LFGameManager.GameMode.Squad;
				break;
			}
			rule = Util.GetOrAddComponent<LFLobbyRule>(transform);
            RequestPlacement("EnterTeambattle");			
			break;
		case "StoryScene01":
			currentScene = CurrentScene.Story;
            gameMode = GameMode.Story;
			rule = Util.GetOrAddComponent<LFStoryRule>(transform);
			break;
		case "SurvivalScene01":
		case "SurvivalScene02":
		case "SurvivalScene03":
		case "SurvivalScene04":
            currentScene = CurrentScene.Survival;
            gameMode = GameMode.Survival;
			rule = Util.GetOrAddComponent<LFSurvivalRule>(transform);
			break;
		case "TeamBattleScene01":
		case "TeamBattleScene02":
		case "TeamBattleScene03":
		case "TeamBattleScene04":
			currentScene = CurrentScene.TeamBattle;
			gameMode = GameMode.TeamBattle;
			rule = Util.GetOrAddComponent<LFTeamBattleRule>(transform);
			break;
		case "SquadScene01":
			currentScene = CurrentScene.Squad;
			gameMode = GameMode.Squad;
			rule = Util.GetOrAddComponent<LFSquadRule>(transform);
			break;
		case "SoccerScene01":
			currentScene = CurrentScene.Soccer;
			gameMode = GameMode.Soccer;
			rule = Util.GetOrAddComponent<LFSoccerRule>(transform);
			break;
		case "OccupationScene":
			currentScene = CurrentScene.Occupation;
			gameMode = GameMode.Occupation;
			rule = Util.GetOrAddComponent<LFOccupationRule>(transform);
			break;
		// Testbed has its own scene and mode values but uses the survival rule.
		case "Testbed":
			currentScene = CurrentScene.Testbed;
			gameMode = GameMode.Testbed;
			rule = Util.GetOrAddComponent<LFSurvivalRule>(transform);
			break;
		case "TutorialScene":
			currentScene = CurrentScene.Tutorial;
			gameMode = GameMode.Tutorial;
			rule = Util.GetOrAddComponent<LFTutorialRule>(transform);
			break;
        }
    }

    public enum Orientation { Portrait, Landscape };
    public Orientation currentOrientation = Orientation.Portrait;

    public void ToggleOrientation()
    {
        // Flips between the two orientations; CameraSize follows the new value at once.
        currentOrientation = currentOrientation == Orientation.Portrait ? Orientation.Landscape : Orientation.Portrait;
        ApplyOrientation();
	}

	/// <summary>
	/// Does nothing when the scene has no LFUIOrientation, but currentOrientation has already
	/// changed by then.
	/// </summary>
	public void ApplyOrientation(){
		// 현재씬의 오리엔테이션을 변경
		LFUIOrientation orientation = FindObjectOfType<LFUIOrientation>();

		if(orientation){
            orientation.Set(currentOrientation);
		}
	}

	public int failStoryContinuesCount = 0;
	public int failSquadContinuesCount = 0;
	public int failBattleRoyalContinuesCount = 0;

	static void Application_logMessageReceived(string condition, string stackTrace, LogType type)
	{
	}

	/// <summary>
	/// Rule callback for the end of a survival game; param must be a PunTeams.Team for the cast.
	/// The local player gets Winning only if not game over and not dead; an existing local player
	/// in any other state gets Idle. endType is forwarded to the server plugin.
	/// </summary>
	void GameFinishEventSurvival(int endType, object param)
	{
		PunTeams.Team winTeam = (PunTeams.Team)param;

		isGameEnd = true;
		isGameStart = false;

        actorManager.OnGameFinish();
        LFPlayer myPlayer = ActorManager.GetMyPlayer();
        if (myPlayer != null && myPlayer.isGameOver == false && !myPlayer.statusEffectManager.CurrentDie())
        {
            myPlayer.statusEffectManager.ApplyStatus(PlayerStatus.Winning);
        }
        else if (myPlayer != null)
        {
            myPlayer.statusEffectManager.ApplyStatus(PlayerStatus.Idle);   
        }
        Singleton<LFNetworkManager>.Instance.SendServerPluginSurvivalGameEnd(endType);
	}

    /// <summary>
    /// Living winners get Winning, a winner who is dead or game over keeps the current status, and
    /// a player on any team other than winTeam gets Idle. The server plugin is told only when
    /// gameMode is TeamBattle.
    /// </summary>
    void GameFinishEventTeamBattle(int endType, object param)
    {
        PunTeams.Team winTeam = (PunTeams.Team)param;
        isGameEnd = true;
        isGameStart = false;

        actorManager.OnGameFinish();
        uiScene.FinishGame(winTeam);
        LFPlayer myPlayer = ActorManager.GetMyPlayer();
        if (myPlayer != null)
        {
            if (myPlayer.team == winTeam)
            {
                if (myPlayer.isGameOver == false && !myPlayer.statusEffectManager.CurrentDie())
                {
                    myPlayer.statusEffectManager.ApplyStatus(PlayerStatus.Winning);
                }
            }
            else
            {
                myPlayer.statusEffectManager.ApplyStatus(PlayerStatus.Idle);              
            }
        }
		if(gameMode == GameMode.TeamBattle)
        	Singleton<LFNetworkManager>.Instance.SendServerPluginTeamBattleEnd(winTeam);
    }

	/// <summary>
	/// Uses the same status rules as the team battle handler; only in Squad mode does the server
	/// plugin get both the winning team and endType.
	/// </summary>
	void GameFinishEventSquad(int endType, object param)
	{
        Debug.Log("GameFinishEventSquad : " + param);
		PunTeams.Team winTeam = (PunTeams.Team)param;
		isGameEnd = true;
		isGameStart = false;

		actorManager.OnGameFinish();
		uiScene.FinishGame(winTeam);
		LFPlayer myPlayer = ActorManager.GetMyPlayer();
		if (myPlayer != null)
		{
			if (myPlayer.team == winTeam)
			{
				if (myPlayer.isGameOver == false && !myPlayer.statusEffectManager.CurrentDie())
				{
					myPlayer.statusEffectManager.ApplyStatus(PlayerStatus.Winning);
				}
			}
			else
			{
				myPlayer.statusEffectManager.ApplyStatus(PlayerStatus.Idle);
			}
		}
		if (gameMode == GameMode.Squad)
			Singleton<LFNetworkManager>.Instance.SendServerPluginSquadEnd(winTeam, endType);
	}

    /// <summary>
    /// param must be an LFGameRule.RESULT. The story scene, when present, is given the result
    /// before the server plugin is told. Only isGameEnd changes here.
    /// </summary>
    public void GameFinishEventStory(int endType, object param)
    {
        LFGameRule.RESULT result = (LFGameRule.RESULT)param;
        bool isWin = result == LFGameRule.RESULT.WIN ? true : false;

        var storyGameScene = this.uiScene as LFStoryGameScene;
        if (storyGameScene != null)
            storyGameScene.StoryModeFinish(result);

        Singleton<LFNetworkManager>.Instance.SendServerPluginStoryGameEnd(result);

        isGameEnd = true;
    }

    private void GameFinishEvent(PunTeams.Team winTeam)
    {
        Debug.Log("Not Use Function");
    }

	public void LoadMasterData(System.Action del = null)
    {
        Debug.Log(del);
        StartCoroutine(DBLoad(del));
    }

	/// <summary>
	/// Loads the tables only once. It reads the SQLite source, yields one frame, fills LFMasterData
	/// from it and releases the source, then records the funnel event and initializes user data.
	/// PostInit, cSpawnPlayer and LoadStoryModeLocal all wait on LFMasterData.isLoaded.
	/// </summary>
	IEnumerator DBLoad(System.Action del = null){
		if(!LFMasterData.Instance.isLoaded){
			LFMasterData.Instance.ReadSqlitePUB();
			yield return null;
			LFMasterData.Instance.loadDataFromSqlite(LFMasterData.Instance.dic_Sqlite);
			LFMasterData.Instance.DestroySqlite();

			SendFunnel("Early_04_TableLoadingEnd");
			Singleton<LFUserData>.Instance.Init();
		}
    }

	/// <summary>
	/// Sends each funnel event at most once per device: the PlayerPrefs key "TJ_" plus the name is
	/// set to 1 after the first send. For example, Early_04_TableLoadingEnd is tracked by the first
	/// table load and skipped by every later one.
	/// </summary>
	public void SendFunnel(string funnelName)
	{
		if (PlayerPrefs.GetInt("TJ_" + funnelName, 0) == 0) 
		{
			// Make the TapjoyUnity plugin send an event measure.
			Tapjoy.TrackEvent("Funnel", funnelName, 0);

			// Save that we already sent and event measure
			PlayerPrefs.SetInt("TJ_" + funnelName, 1);
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// An existing login skips straight to OnReceiveLogin; otherwise this method only starts the
	/// toy connection.
	/// </summary>
	public void ProcessCyletixLogin()
	{
		if (Singleton<LFUserData>.Instance.DidLogin)
		{
			OnReceiveLogin();

			return;
		}

		string tempNpsn = LFDataManager.systemInfo.npsn;

		toyManager.ConnectToy();
	}

	/// <summary>
	/// Starts a strictly ordered chain in which each completion callback issues the next request:
	/// user list, user info, main scene data, costumes, wallet, inventory, gift box and mission
	/// list. The last callback calls OnReceiveLogin. A request that never completes stops the chain
	/// at that point.
	/// </summary>
	public void CyletixLogin(string npsn, string npToken)
    {
		Singleton<LFUserData>.Instance.CyletixLoginV2(npsn, npToken, OnCompleteCyletixLogin);
    }
    void OnCompleteCyletixLogin()
    {
    	Debug.Log("OnCompleteCyletixLogin");
		Singleton<LFUserData>.Instance.GetMyUserListV2(OnCompleteGetMyUserList);
    }
    void OnCompleteGetMyUserList()
    {
    	Debug.Log("OnCompleteGetMyUserList");
		Singleton<LFUserData>.Instance.GetMyUserInfoV2(OnCompleteGetMyInfo);
    }

    public void OnCompleteGetMyInfo()
    {
		Debug.Log("OnCompleteGetMyInfo");
        Singleton<LFUserData>.Instance.GetMainSceneData(OnCompleteMainSceneData);
    }

    void OnCompleteMainSceneData()
    {
 		Singleton<LFUserData>.Instance.GetCostumes(OnCompleteGetCostumes);
		Debug.Log("OnComplete GetMainSceneData");
    }

    void OnCompleteGetCostumes()
    {
        Singleton<LFUserData>.Instance.GetWallet(OnCompleteGetWallet);
		// GetTimes is not part of the chain; it runs alongside the wallet request, and nothing
		// here waits for it.
		Singleton<LFUserData>.Instance.GetTimes();

		Debug.Log("OnCompleteCostumes");
    }

    void OnCompleteGetWallet()
    {
		
        Singleton<LFUserData>.Instance.GetInventory(OnCompleteGetInventory);
		Debug.Log("OnCompleteGetWallet");
    }

    void OnCompleteGetInventory()
    {
		Singleton<LFUserData>.Instance.GetGiftBox(OnCompleteGetGiftBox);
		Debug.Log("OnCompleteGetInventory");
    }

	void OnCompleteGetGiftBox()
    {
        Singleton<LFUserData>.Instance.GetMissionList(OnCompleteGetMissionList);
		Debug.Log("OnCompleteGetGiftBox");
    }

	void OnCompleteGetMissionList()
    {
        OnReceiveLogin();
		Debug.Log("OnCompleteGetMissionList");
    }

    public void ShowNicknamePopup()
    {
        SingletonMonoBehaviour<LFPopupManager>.Instance.Popup(Popup.Type_Popup.Typed_Input_Nickname, null);
    }

    void Quit(object[] args)
    {
    }

    /// <summary>
    /// 회원정보가 없을 시 닉네임 입력 팝업
    /// </summary>
    public void CheckToken(System.Action del = null)
    {
        string uuid = Singleton<LFUserData>.Instance.GetUuid();
        Debug.Log("LFStartScene - CheckToken - uuid: " + uuid);

        if (string.IsNullOrEmpty(uuid))
        {
            SingletonMonoBehaviour<LFPopupManager>.Instance.Popup(Popup.Type_Popup.Typed_Input_Nickname, null);
        }

        if(del != null)
        {
            del();
            Debug.Log("excute");
        }
    }

    /// <summary>
    /// Acts only when an LFStartScene exists; in any other scene, the end of login triggers nothing
    /// here.
    /// </summary>
    void OnReceiveLogin()
    {
    	Debug.Log("OnReceiveLogin - LFStartScene");
        LFStartScene start = FindObjectOfType<LFStartScene>();
        if (start)
        {
            StartCoroutine(start.DoneLogin());
        }
    }

	/// <summary>
	/// The null check matters because InitGameMode can call this method; toyManager is set in
	/// Awake.
	/// </summary>
	public void RequestPlacement(string placementName){
		if(toyManager != null){
			toyManager.RequestPlacement(placementName);
		} 
	}

	/// <summary>
	/// Runs cSpawnPlayer as a separate coroutine, whereas PostInit waits for it to finish.
	/// </summary>
	public void SpawnPlayer(int slot = 0)
    {
        StartCoroutine(cSpawnPlayer(slot));
    }
    /// <summary>
    /// Waits for master data, creates the local player, and then decides whether AI players are
    /// needed.
    /// </summary>
    IEnumerator cSpawnPlayer(int slot)
    {
		while(LFMasterData.Instance.isLoaded == false){
			yield return null;
		}
		{
			GameObject playerObj;
			// The networked spawn passes false as its instantiation data and does no costume or
			// rule setup here. The local branch builds, initializes and registers the player
			// itself.
			if(IsCreateObjectWithSync())
			{			
				object[] instantiateData = new object[1]{false};
				playerObj = PhotonNetwork.Instantiate("AssetBundle/Character/Player_3d", Vector3.zero, Quaternion.identity, 0, instantiateData);
			}
			else
			{
				//이렇게 객체생성을 할 경우 유니티 팀 Level 데이터가 날라간다. 따라서 로컬객체에 추가해줘야함
				if (LFDataManager.systemInfo.useAssetBundles)
				{
					string targetName = "Player_3d";
					// The bundle name and the asset name are both the lowercased prefab name.
					playerObj = Resource.GetAssetPreLoad<GameObject>(targetName.ToLower(), targetName.ToLower()); 
				}
				else
				{
					playerObj = Instantiate(Resources.Load("AssetBundle/Character/Player_3d")) as GameObject;
				}
				LFPlayer newPlayer = playerObj.GetComponent<LFPlayer>();

				
				// Picks the costume in this order. In a room (reached only with single-mode lobby
				// on), use selectCostumeCode unless the player has a costumecode property.
				// Offline, use lu_train in the tutorial; otherwise use testCharName, or gi_train
				// when it is empty. For example, offline Survival with an empty testCharName
				// spawns gi_train.
				string costumeCode = testCharName;
				if(PhotonNetwork.inRoom)
                {
					costumeCode = selectCostumeCode;
					if( PhotonNetwork.player.HasProperty("costumecode") )
					{
						costumeCode = PhotonNetwork.player.GetProperty<string>("costumecode");
					}
				}
				else
				{
					if(gameMode == GameMode.Tutorial){
						costumeCode = "lu_train";
					}
					else if(costumeCode.Length <= 0)
					{
						costumeCode = "gi_train";
					}
				}


				// Locally spawned players start at costume level 1 and character level 1, take
				// their grade from master data, and are then registered with the current rule.
				newPlayer.mCostumeLevel = 1;
				newPlayer.mCharLevel = 1;
				newPlayer.mGrade = LFMasterData.Instance.GetCostumeGrade(costumeCode);
				newPlayer.Init(costumeCode);
				Instance.Rule.RegistPlayer(newPlayer, costumeCode);
			}
			// Both branches notify the UI with the spawned object.
			NGUITools.Broadcast("OnSpawnMyPlayer", playerObj);
			yield return null;
		}

        // In a room, only the master creates AI, and only for TeamBattle, Survival, Story and
        // Squad scenes.
        if (PhotonNetwork.inRoom && PhotonNetwork.isMasterClient)
        {
            // 서바이벌 & 팀전
			if (currentScene == CurrentScene.TeamBattle || currentScene == CurrentScene.Survival || currentScene == CurrentScene.Story || currentScene == CurrentScene.Squad)
            {
                // 포톤방이고 Mine 이면 AI
                GenerateAIPlayer();
			}
        }
        else
        {
            // 에디터로 실행할 경우 shift 키를 누르면 AI 생성
            if (Input.GetKey(KeyCode.LeftShift))
            {
                // Offline, AI is added only if LeftShift is held at the moment spawning reaches
                // this check.
                GenerateAIPlayer();
            }
        }
    }

    /// <summary>
    /// With asset bundles, the race code names the bundle, the resource names the asset, and the
    /// position and rotation are applied as local values. Without bundles, the prefab is loaded
    /// from the Pc resource path with world placement.
    /// </summary>
    public GameObject CreateRenderTexturePlayer(LFDBcostume costume, Vector3 pos, Quaternion rot)
    {
        GameObject currentPlayerObj = null;
        string path = "AssetBundle/Character/Pc/" + costume.resource;
        if (LFDataManager.systemInfo.useAssetBundles)
        {
            currentPlayerObj = Resource.GetAssetPreLoad<GameObject>(costume.racecode.ToLower(), costume.resource.ToLower()); 
            currentPlayerObj.transform.localPosition = pos;
			currentPlayerObj.transform.localRotation = rot;
        }
        else
        {
            currentPlayerObj = Instantiate(Resources.Load(path), pos, rot) as GameObject;
        }
        return currentPlayerObj;
    }

	public void GenerateAIPlayer()
	{
        int playerCount = 1;
        // Story fills 3 slots and every other mode fills 6.
        int maxslot = gameMode == GameMode.Story ? 3 : 6;

        List<int> slotarray = new List<int>();

        if (PhotonNetwork.inRoom && PhotonNetwork.isMasterClient)
        {
            // Without a playercount room property, no AI is created and the room stays open.
            if(PhotonNetwork.room.HasProperty("playercount") == false)
            {
                return;
            }
            // The room is closed before the slots are filled, so no new player can join for a slot
            // that is about to get an AI.
            PhotonNetwork.room.IsOpen = false;
            playerCount = PhotonNetwork.room.GetProperty<int>("playercount");
			for (int i = 0; i < maxslot; i++)
				slotarray.Add(i);

            // The free slots are all slots minus each human's slotindex. For example, maxslot 6
            // with humans at 0 and 3 leaves 1, 2, 4 and 5 for AI.
            for (int i = 0; i < PhotonNetwork.playerList.Length; i++)
            {
				int slot = (PhotonNetwork.playerList[i].GetProperty<int>("slotindex"));
				slotarray.Remove(slot);
            }

            if (instance.gameMode == GameMode.Squad)
            {
                for (int i = 0; i < PhotonNetwork.playerList.Length; i++)
                {
                    int iSlotIndex = PhotonNetwork.playerList[i].GetProperty<int>("slotindex");
                    // A Squad human whose slotindex is out of range takes the first free slot with
                    // the same parity. For example, with free slots 1, 2, 4, 5 and a human at 7,
                    // slot 1 is removed, leaving 2, 4 and 5.
                    if (iSlotIndex >= maxslot)
                    {
                        Debug.LogWarning("Slot Index Error" + PhotonNetwork.playerList[i].NickName + ":" + iSlotIndex);
                        bool bFind = false;
                        for (int k = 0; k < slotarray.Count; k++)
                        {
                            if (slotarray[k] % 2 == iSlotIndex % 2)
                            {
                                bFind = true;
                                slotarray.Remove(slotarray[k]);
                                break;
                            }
                        }

                        if (!bFind)
                        {
                            Debug.LogWarning("Not Find Slot Index Error" + PhotonNetwork.playerList[i].NickName + ":" + iSlotIndex);
                        }
                    }
                }
            }
            else
            {
                // Other modes drop free slots from the front until humans plus AI fit. For
                // example, humans at 0 and 9 leave slots 1 to 5 free; 2 + 5 = 7 > 6, so slot 1 is
                // dropped and AI fill slots 2 to 5.
                if (PhotonNetwork.playerList.Length + slotarray.Count > maxslot)
                {
                    int tmpCnt = PhotonNetwork.playerList.Length + slotarray.Count - maxslot;

                    for (int i = 0; i < tmpCnt; i++)
                    {
                        if (slotarray.Count > 0)
                            slotarray.Remove(slotarray[0]);
                    }
                }
            }
        }
        else
        {
            // Offline, slot 0 is kept for the local player and AI fill slots 1 to maxslot - 1.
            for (int i = 1; i < maxslot; i++)
                slotarray.Add(i);
        }

        for (int i = 0; i < slotarray.Count; i++)
        {
            CreateAIPlayer(slotarray[i]);
        }
    }

    /// <summary>
    /// Picks a random training costume. In a room the AI is a scene object that carries true, the
    /// slot and the costume as instantiation data; offline it is initialized and registered with
    /// the rule directly.
    /// </summary>
    public void CreateAIPlayer(int slotindex)
    {
        string inKeyCode = "gi_train";

		string[] traincode = new string[]{"lu_train", "gi_train", "kg_train", "pl_train", "pp_train", "my_train", "lk_train"};
		// Random.Range with int bounds excludes the upper bound, so every code can be picked.
		int idx = UnityEngine.Random.Range(0, traincode.Length);
		inKeyCode = traincode[idx];

        GameObject playerObj;
        if (PhotonNetwork.inRoom)
        {
            object[] instantiateData = new object[3] { true, slotindex, inKeyCode };
            playerObj = PhotonNetwork.InstantiateSceneObject("AssetBundle/Character/Player_AI", Vector3.zero, Quaternion.identity, 0, instantiateData);
        }
        else
        {
            playerObj = Instantiate(Resources.Load("AssetBundle/Character/Player_AI")) as GameObject;

            LFAIPlayer newAIPlayer = playerObj.GetComponent<LFAIPlayer>();
            newAIPlayer.InitAI(inKeyCode, slotindex);
            Rule.RegistPlayer(newAIPlayer, inKeyCode);
        }
    }

    /// <summary>
    /// In a room the boss is a scene object with true, bossCode and pos as data. Offline it gets
    /// only its code and position through InitBoss.
    /// </summary>
    public void CreateBossPlayer(string bossCode, Vector3 pos)
    {
        GameObject playerObj;
        if (PhotonNetwork.inRoom)
        {
            object[] instantiateData = new object[3] { true, bossCode, pos };
            playerObj = PhotonNetwork.InstantiateSceneObject("AssetBundle/Character/Player_Boss", pos, Quaternion.identity, 0, instantiateData);
        }
        else
        {
            playerObj = Instantiate(Resources.Load("AssetBundle/Character/Player_Boss")) as GameObject;

            LFBossPlayer bossPlayer = playerObj.GetComponent<LFBossPlayer>();
            bossPlayer.InitBoss(bossCode, pos);

			int[] grade = new int[3]{1,1,1};
			int[] level = new int[3]{1,1,1};
			int[] charlevel = new int[3]{1,1,1};
        }
    }

    /// <summary>
    /// Replaces a player who left with a networked AI whose data is true, -1, the ID, the slot
    /// index and the uuid; -1 sits where CreateAIPlayer puts the slot. Outside a room it does
    /// nothing.
    /// </summary>
    public void CreateAIPlayerFromPlayer(PhotonPlayer owner, LFPlayer orgplayer)
    {
        if (PhotonNetwork.inRoom)
        {
            GameObject obj;
            object[] instantiateData = new object[5] { true, -1,orgplayer.ID, orgplayer.SlotIndex, orgplayer.uuid};
            obj = PhotonNetwork.InstantiateSceneObject("AssetBundle/Character/Player_AI", Vector3.zero, Quaternion.identity, 0, instantiateData);
        }
    }

    /// <summary>
    /// The spawn point is the trigger's position. In a room only the master instantiates, passing
    /// the current NPC id, the trigger id and the enemy code, and other clients do nothing here.
    /// Offline the NPC is built locally and initialized from the trigger.
    /// </summary>
    public void CreateNpc(LFMonsterSpawnTrigger monsterSpawnTrigger)
    {
		Vector3 pos = monsterSpawnTrigger.transform.position;

        GameObject playerObj;
        if (PhotonNetwork.inRoom)
        {
            if (PhotonNetwork.isMasterClient)
            {
                object[] instantiateData = new object[3] { LFTriggerManager.curNpcUniqueID, monsterSpawnTrigger.uniqueID, monsterSpawnTrigger.enemyCode };
                playerObj = PhotonNetwork.InstantiateSceneObject("AssetBundle/Character/Player_Npc", pos, Quaternion.identity, 0, instantiateData);
            }
        }
        else
        {
            if (LFDataManager.systemInfo.useAssetBundles)
            {
                string targetName = "Player_Npc";
                playerObj = Resource.GetAssetPreLoad<GameObject>(targetName.ToLower(), targetName.ToLower()); 
            }
            else
            {
                playerObj = Instantiate(Resources.Load("AssetBundle/Character/Player_Npc")) as GameObject;
            }

            LFNpc newNpc = playerObj.GetComponent<LFNpc>();
            newNpc.InitNpc(monsterSpawnTrigger);
        }
    }

	// Update is called once per frame
	void Update()
	{
        if (gameObject.activeSelf == false)
		{
			return;
		}

        // smoothDeltaTime damps single-frame spikes in the step passed to actors and triggers.
        float time = Time.smoothDeltaTime;

        // Actors, triggers and the number-key test input run only between GameStart and a pause;
        // the debug gesture is checked even before the game starts.
        if (pauseGame == false && isGameStart)
        {
            ActorManager.UpdateAllActor(time);
            TriggerManager.UpdateAllTrigger(time);

             
            TestInput();
        }

        processDebugAction();
        
	}

	/// <summary>
	/// Fires after four touches are held for four seconds, then restarts the timer. For example,
	/// touches from t=10 fire at t=14 and, if still held, again at about t=18. Any other touch
	/// count resets the timer.
	/// </summary>
	void processDebugAction()
	{
		if (UnityEngine.Input.touchCount == 4)
		{
			if(debugTouchStart == false)
			{
				debugTouchStart = true;
				startTime = Time.time;
			}
			
			float span = Time.time - startTime;
			if (span >= 4f)
			{
				debugTouchStart = false;
				if (onDebugAction != null)
					onDebugAction();
			}
		}
		else
		{
			debugTouchStart = false;
		}
	}

	/// <summary>
	/// Always spawns a networked scene object with the type as its only data, and returns that
	/// object's LFActor component.
	/// </summary>
	public LFActor MonsterSpawn(string type, Vector3 pos)
	{
		GameObject targetObj = PhotonNetwork.InstantiateSceneObject("AssetBundle/Character/Monster", pos, Quaternion.identity, 0, new object[1] { type });
		return targetObj.GetComponent<LFActor>();
	}

	/// <summary>
	/// rampOffset is reset to 0 whenever the effect is switched on or off.
	/// </summary>
	public void SetCameraGray(bool tf)
	{
        if (null == grayScale)
            return;

		grayScale.enabled = tf;
		grayScale.rampOffset = 0;
	}

	/// <summary>
	/// Alpha0 and Alpha1 both select 1; if several of these keys go down in the same frame, the
	/// lowest one wins.
	/// </summary>
	void TestInput()
	{
		if (UnityEngine.Input.GetKeyDown(KeyCode.Alpha0) || UnityEngine.Input.GetKeyDown(KeyCode.Alpha1))
		{
			testPlayerIndex = 1;
		}
		else if (UnityEngine.Input.GetKeyDown(KeyCode.Alpha2))
		{
			testPlayerIndex = 2;
		}
		else if (UnityEngine.Input.GetKeyDown(KeyCode.Alpha3))
		{
			testPlayerIndex = 3;
		}
		else if (UnityEngine.Input.GetKeyDown(KeyCode.Alpha4))
		{
			testPlayerIndex = 4;
		}
		else if (UnityEngine.Input.GetKeyDown(KeyCode.Alpha5))
		{
			testPlayerIndex = 5;
		}
		else if (UnityEngine.Input.GetKeyDown(KeyCode.Alpha6))
		{
			testPlayerIndex = 6;
		}
	}

	/// <summary>
	/// Converts the one-based test index to a player index, so key 3 selects index 2. When the
	/// lookup yields null, the local player is returned instead.
	/// </summary>
	public static LFPlayer GetCurTestPlayer()
	{
		LFPlayer targetPlayer = Instance.ActorManager.GetPlayerFromIndex(testPlayerIndex - 1);
		if (targetPlayer == null)
			return Instance.ActorManager.GetMyPlayer();

		return targetPlayer;
	}

	public void MyPlayerAimOn()
	{
		ActorManager.GetMyPlayer().SetAimActive(true);
	}

    // 게임참가자
    public static LFLobbyToGameData lobbyToGameData = new LFLobbyToGameData();
    /// <summary>
    /// Costume used in a room when the player has no costumecode property; see cSpawnPlayer.
    /// </summary>
    public static string selectCostumeCode = "lu_train";

    /// <summary>
    /// Handles one received protocol message; protocolraw is a serialized string that each case
    /// deserializes into its own payload type. Block cases look up the block by id on the map and
    /// ignore unknown ids, and player cases look up the actor by id and skip missing players.
    /// </summary>
    public void OnGameNetworkEvent(LFGAMEPROTOCOLID protocol, string protocolraw, int senderid)
    {
        switch (protocol)
        {
            // Clients that are not master apply rule time events here; the master has already
            // applied them in OnRuleTimeEvent.
            case LFGAMEPROTOCOLID.RULE_GAMETIMEEVENT:
                LFGame_Rule_GameTimeEvent gameTimeEvent = Util.DeserializeFromStr<LFGame_Rule_GameTimeEvent>(protocolraw);
                if (gameTimeEvent != null)
                {
                    OnProcessRuleTimeEvent((LFGameTimeEvent)gameTimeEvent.timeevent);
                }
                break;
            case LFGAMEPROTOCOLID.CHANGE_BLOCK_HP:
                LFGame_ChangeBlockHP gameChangeHP = Util.DeserializeFromStr<LFGame_ChangeBlockHP>(protocolraw);

                LFTileSet targetHPBlock = LFMapComponent.instance.GetBlock(gameChangeHP.blockid);

                if (targetHPBlock != null)
                {
					targetHPBlock.OnChangeBlockHP(gameChangeHP.hp);
                }
                break;
            case LFGAMEPROTOCOLID.REVIVE_BLOCK:
                LFGame_ReviveBlock gameReviveBlock = Util.DeserializeFromStr<LFGame_ReviveBlock>(protocolraw);

				LFTileSet targetReviveBlock = LFMapComponent.instance.GetBlock(gameReviveBlock.blockid);
                if (targetReviveBlock != null)
                {
					targetReviveBlock.OnRevive();
                }
                break;
            case LFGAMEPROTOCOLID.DISABLE_BLOCK:
                LFGame_DisableBlock gameDisableBlock = Util.DeserializeFromStr<LFGame_DisableBlock>(protocolraw);

				LFTileSet targetDisableBlock = LFMapComponent.instance.GetBlock(gameDisableBlock.blockid);
                if (targetDisableBlock != null)
                {
					targetDisableBlock.OnDisableBlock();					
                }
                break;
            case LFGAMEPROTOCOLID.GAME_FINISH:
                // The sender ignores its own finish message.
                if (senderid == PhotonNetwork.player.ID)
                {
                    return;
                }
                LFGame_Finish gameFinish = Util.DeserializeFromStr<LFGame_Finish>(protocolraw);

                GameFinishEvent((PunTeams.Team)((byte)gameFinish.winTeam));
                break;
			// isGain true means the player started taking the flag; false means the attempt was
			// cancelled.
			case LFGAMEPROTOCOLID.RULE_TEAMBATTLE_GAINFLAGPLAYER:
				LFGame_TeamBattleGainFlagPlayer gainFlagPlayerinformation = Util.DeserializeFromStr<LFGame_TeamBattleGainFlagPlayer>(protocolraw.ToString());
				LFPlayer gatherFlagPlayer = ActorManager.GetPlayer(gainFlagPlayerinformation.GainPlayerID);
				if (gatherFlagPlayer)
				{
					// 깃발획득중인지 유무 flag 세팅
					if (gainFlagPlayerinformation.isGain)
					{
						Rule.OnGainTeamBattleFlag(gatherFlagPlayer);
					}
					// 깃발획득취소
					else
					{
						Rule.OnCancelGainTeamBattleFlag(gatherFlagPlayer);
					}
				}
				break;
			case LFGAMEPROTOCOLID.RULE_TEAMBATTLE_GETFLAG:
				LFGame_TeamBattleGetFlag getFlagPlayerinformation = Util.DeserializeFromStr<LFGame_TeamBattleGetFlag>(protocolraw.ToString());
				LFPlayer gettingFlagPlayer = ActorManager.GetPlayer(getFlagPlayerinformation.GetPlayerID);
				if (gettingFlagPlayer)
				{
					Rule.OnGetTeamBattleFlag(gettingFlagPlayer);
				}
				break;
			case LFGAMEPROTOCOLID.RULE_TEAMBATTLE_DROPFLAG:
				LFGame_TeamBattleDropFlag dropFlagPlayerinformation = Util.DeserializeFromStr<LFGame_TeamBattleDropFlag>(protocolraw.ToString());
				LFPlayer lostFlagPlayer = ActorManager.GetPlayer(dropFlagPlayerinformation.DropPlayerID);
				Vector3 dropPosition = dropFlagPlayerinformation.DropPosition;
				if (lostFlagPlayer)
				{
					Rule.OnDropTeamBattleFlag(lostFlagPlayer, dropPosition);
				}
				break;
			case LFGAMEPROTOCOLID.RULE_TEAMBATTLE_GAINPOINT:
				break;
			case LFGAMEPROTOCOLID.BOSS_CHANGEPHASE:
				LFGame_BossChangePhase changePhase = Util.DeserializeFromStr<LFGame_BossChangePhase>(protocolraw.ToString());
				LFBossPlayer bossplayer = Rule.GetBossPlayer();
				if(Rule != null && bossplayer != null && bossplayer.customLogic != null)
				{
					bossplayer.customLogic.OnChangePhase(changePhase.curPhase);
				}
				break;
			case LFGAMEPROTOCOLID.MOVIE_SKIP:
				LFGame_MovieSkip movieSkip = Util.DeserializeFromStr<LFGame_MovieSkip>(protocolraw.ToString());
				LFGameScene gameScene = uiScene as LFGameScene;
				if(gameScene)
				{
					gameScene.RecvMovieSkip();
				}
				break;
			case LFGAMEPROTOCOLID.TRIGGER_EVENT:
				LFGame_TriggerEvent triggerEvent = Util.DeserializeFromStr<LFGame_TriggerEvent>(protocolraw.ToString());
				if(triggerEvent != null)
				{
					Rule.OnReceiveTriggerEvent(triggerEvent);
				}
				break;

			case LFGAMEPROTOCOLID.DIRECTEND_READY:
				LFStoryRule storyrule0 = Rule as LFStoryRule;
				storyrule0.RecvEndDirectReady(senderid);
				break;

			case LFGAMEPROTOCOLID.PORTAL_IN:
				LFGame_Story_Portal gamePortal = Util.DeserializeFromStr<LFGame_Story_Portal>(protocolraw.ToString());
				LFStoryRule storyrule = Rule as LFStoryRule;
				break;
			case LFGAMEPROTOCOLID.PORTAL_OUT:
				LFGame_Story_Portal gamePortalout = Util.DeserializeFromStr<LFGame_Story_Portal>(protocolraw.ToString());
				LFStoryRule storyruleout = Rule as LFStoryRule;
				break;

			// The raw string itself is the log text, so nothing is deserialized.
			case LFGAMEPROTOCOLID.NETWORK_TEST:
				string value = (string)protocolraw;
				LFGameScene nscene = uiScene as LFGameScene;
				if(nscene)
				{
					nscene.AddGUILog(value);
				}
				break;

            // playerID names the Photon player for the log; playerViewID finds the actor whose
            // sleep flag is changed.
            case LFGAMEPROTOCOLID.SLEEPMODE_ACTIVE:
                LFGame_SleepModeActive sma = Util.DeserializeFromStr<LFGame_SleepModeActive>(protocolraw.ToString());
                PhotonPlayer p = instance.GetPhotonPlayer(sma.playerID);
                if (p != null)
                {
                    Debug.Log("SleepModeActive :" + p.NickName + ":" + sma.isActive);
                }
                else
                {
                    Debug.Log("SleepModeActive :none:" + sma.isActive);
                }
                LFPlayer actor = (LFPlayer)instance.ActorManager.GetPlayer(sma.playerViewID);
                if (actor != null)
                {
                    actor.SetSleepModeFlag(sma.isActive);
                }
                break;
		}
    }

    /// <summary>
    /// SendMessage reaches only the components on the scene object itself, and DontRequireReceiver
    /// keeps a missing handler silent. A null param selects the overload that passes no argument.
    /// </summary>
    public void SendMsgToCurrentScene(string msg, object param = null)
    {
        if (uiScene != null)
        {
            if (param == null)
            { uiScene.SendMessage(msg, SendMessageOptions.DontRequireReceiver); }
            else
            { uiScene.SendMessage(msg, param, SendMessageOptions.DontRequireReceiver); }
        }
    }

    /// <summary>
    /// Unlike SendMsgToCurrentScene, BroadcastMessage also reaches every child of the scene object.
    /// </summary>
    public void BroadcastMsgToCurrentScene(string msg, object param = null)
    {
        if (uiScene != null)
        {
            if (param == null)
            { uiScene.BroadcastMessage(msg, SendMessageOptions.DontRequireReceiver); }
            else
            { uiScene.BroadcastMessage(msg, param, SendMessageOptions.DontRequireReceiver); }
        }
    }

    /// <summary>
    /// Sweeps a box 20% of the range wide and the full range high, starting at the left edge and
    /// moving right, and keeps live NPCs. For example, min (0,0) and max (10,2) give a 2x2 box
    /// centred at (1,1), swept 9 units, which covers x from 0 to 11.
    /// </summary>
    public static List<LFNpc> GetCollisionMonsters(Vector2 min, Vector2 max)
    {
        List<LFNpc> list = new List<LFNpc>();

		// The full box width; the box centre uses boxWidth / 2.
		float boxWidth = (max.x - min.x) * 0.2f; //0.2배로 조준
		Vector2 sizeVec = new Vector2(boxWidth, max.y - min.y);

		RaycastHit2D[] hits = Physics2D.BoxCastAll(new Vector2(min.x + boxWidth / 2f, min.y + (sizeVec.y / 2f)), sizeVec, 0, Vector2.right, max.x - min.x - boxWidth / 2f);
        if (hits == null)
        {
            return list;
        }

        for (int i = 0; i < hits.Length; i++)
        {
            LFNpc cObj = hits[i].collider.gameObject.GetComponent<LFNpc>();

            if (cObj != null && cObj.statusEffectManager.CurrentDie() == false)
            {
                list.Add(cObj);
            }

        }
        return list;
    }

    /// <summary>
    /// player와 겹쳐진 공격 가능한 액터 리스트를 리턴
    /// </summary>
    /// <returns></returns>
	public static List<LFActor> GetCollisionActors(Vector2 min, Vector2 max, LFActor me)
    {
        List<LFActor> list = new List<LFActor>();

		float boxWidth = (max.x - min.x) * 0.2f; //0.2배로 조준
		Vector2 sizeVec = new Vector2(boxWidth, max.y - min.y);

		RaycastHit2D[] hits = Physics2D.BoxCastAll(new Vector2(min.x + boxWidth / 2f, min.y + (sizeVec.y / 2f)), sizeVec, 0, Vector2.right, max.x - min.x - boxWidth / 2f);
        if (hits == null)
        {
            return list;
        }

        for (int i = 0; i < hits.Length; i++)
        {
            LFActor cObj = hits[i].collider.gameObject.GetComponent<LFActor>();

			if (cObj != null && !cObj.statusEffectManager.CurrentDie() && Instance.Rule.IsAttackableTarget(me, cObj))
			{
				list.Add(cObj);
			}

        }
        return list;
    }

    /// <summary>
    /// Only Occupation has a fixed limit, 8; every other mode returns -1.
    /// </summary>
    public static int GetMaxPlayer(GameMode mode)
    {
        switch (mode)
        {
            case GameMode.Occupation: return 8;
        }

        return -1;
    }

    /// <summary>
    /// Only logs win, lose or draw for the local player; nothing else changes.
    /// </summary>
    public void FinishGame(GameResult result)
    {
        LFPlayer player = ActorManager.GetMyPlayer();
        switch (result)
        {
            case GameResult.BlueWin:
                if (player.team == PunTeams.Team.B)
                    Debug.Log("win");
                else if (player.team == PunTeams.Team.A)
                    Debug.Log("lose");
                break;
            case GameResult.RedWin:
                if (player.team == PunTeams.Team.A)
                    Debug.Log("win");
                else if (player.team == PunTeams.Team.B)
                    Debug.Log("lose");
                break;
            case GameResult.Draw:
                Debug.Log("draw");
                break;
        }
    }

    /// <summary>
    /// In a room only the master broadcasts the event and applies it locally, and other clients
    /// wait for the network copy. Offline the event is applied at once. param is not forwarded.
    /// </summary>
    public void OnRuleTimeEvent(LFGameTimeEvent timeEvent, object[] param)
    {
        if (PhotonNetwork.inRoom)
        {
            if (PhotonNetwork.isMasterClient)
            {
                Singleton<LFNetworkManager>.Instance.SendRule_GameTimeEvent((int)timeEvent);
                OnProcessRuleTimeEvent(timeEvent);
            }
        }
        else
        {
            OnProcessRuleTimeEvent(timeEvent);
        }
    }

    /// <summary>
    /// Expects LFMapComponent.instance to exist; the map item manager is optional.
    /// </summary>
    public void OnProcessRuleTimeEvent(LFGameTimeEvent timeEvent)
    {
        LFMapComponent.instance.OnTimeEvent(timeEvent);
        if(LFMapItemManager.instance != null)
        {
            LFMapItemManager.instance.OnRuleTimeEvent(timeEvent);
        }
    }

	/// <summary>
	/// When the local player is out, the scene gets SurvivalOver with the rank. When another player
	/// goes out at rank 1 or better while the local player is still in, the scene gets Win.
	/// </summary>
	public void OnSurvivalRulePlayerGameOver(LFPlayer gameOverPlayer, int rank)
	{
		if (gameOverPlayer.IsMine)
		{
			//내가 GameOver
			if (PhotonNetwork.inRoom)
			{
				SendMsgToCurrentScene("SurvivalOver", rank);
			}
			else
			{
				SendMsgToCurrentScene("SurvivalOver", rank);
			}
		}
		else if (rank <= 1)
		{
			//1이하는 모두 승리
			if (actorManager.GetMyPlayer().isGameOver == false)
			{

				SendMsgToCurrentScene("Win", null);

			}
		}
	}

    /// <summary>
    /// 관전모드
    /// </summary>
    public static bool isWatchMode = false;

    public static int watchModePlayerIndex = 0;
    /// <summary>
    /// Turning watch mode off stores -1 as the index. Turning it on advances from the stored index,
    /// so after PostInit's reset to 0 the first player watched is index 1, or 0 when only one
    /// player exists.
    /// </summary>
    public void ActiveWatchMode(bool bActive)
    {
        isWatchMode = bActive;
        watchModePlayerIndex = OnNextWatchPlayer();
        OnSelectWatchPlayer(watchModePlayerIndex);
        if (bActive == true)
        {
            SendMsgToCurrentScene("OnWatchModeStart");
        }
    }

    //관전모드의 경우 Index에 해당하는 플레이어의 시선을 따라간다.
    public void OnSelectWatchPlayer(int index)
    {
        if (isWatchMode == false)
        {
            return;
        }
        LFPlayer selectActor = ActorManager.GetPlayerFromIndex(index);
        if (selectActor == null)
        {
            return;
        }
        watchModePlayerIndex = index;
        SetCameraGray(true);
        SendMsgToCurrentScene("WatchPlayer", selectActor.ID);
    }

    public int GetWatchPlayerIndex()
    {
        return watchModePlayerIndex;
    }
    //관전모드의 경우 다음 플레이어의 시점으로 넘어간다.
    public int OnNextWatchPlayer()
    {
        if (isWatchMode == false)
        {
            return -1;
        }
        int nextIndex = watchModePlayerIndex;
        
        nextIndex++;

        if (nextIndex >= ActorManager.GetPlayerCount())
        {
            nextIndex = 0;
        }
        watchModePlayerIndex = nextIndex;
       
        return nextIndex;
    }
    /// <summary>
    /// 관전모드인 경우 현재 관전하고 있는 플레이어를 리턴, 관전모드가 아닌경우는 내 플레이어를 리턴한다.
    /// </summary>
    /// <returns></returns>
    public LFPlayer GetCurrentWatchPlayer()
    {
        if (isWatchMode == false)
        {
            return ActorManager.GetMyPlayer();
        }
        LFPlayer selectActor = ActorManager.GetPlayerFromIndex(watchModePlayerIndex);
        if (selectActor == null)
        {
            SetCameraGray(true);
            return null;
        }
        
        SetCameraGray(selectActor.IsActive? false : true);
        return selectActor;
    }

    private void ReqSpawnItem()
    {
        Singleton<LFNetworkManager>.Instance.SendServerPluginReqSpawnItemAll("A");
    }

    /// <summary>
    /// Only the master acts, and only before the game ends. The actor is removed and the rule is
    /// told first. A departed player who is still in the game and has a current costume is then
    /// replaced by an AI.
    /// </summary>
    public void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer)
    {
        if (isGameEnd)
        {
            return;
        }
        if (PhotonNetwork.inRoom == false || PhotonNetwork.isMasterClient == false)
        {
            return;
        }
        //대전모드나 서바이벌 모드에서는 AI로 교체한다.
        LFPlayer player = (LFPlayer)ActorManager.GetPlayerByPhotonID(otherPlayer.ID);
        ActorManager.RemoveActor(player);
        Rule.OnPhotonPlayerDisconnected(player);

        if (PhotonNetwork.player.ID != otherPlayer.ID)
        {
            if (player == null)
            {
                return;
            }
            Debug.LogWarning("Disconnect player " + player.userName + ":" + otherPlayer.IsMasterClient + ":" + player.ID);

            LFRulePlayerData ruleData = Rule.GetPlayerData(player.ID);

            if (ruleData == null || ruleData.gameOver)
            {
                return;
            }

            if (ruleData.getCurrentCostume() != null)
            {
                CreateAIPlayerFromPlayer(otherPlayer, player);
            }
        }
    }

	/// <summary>
	/// Acts only after the game has started and only when this client became master; the rule is
	/// then told that it now owns master duties.
	/// </summary>
	public void OnMasterClientSwitched(PhotonPlayer newMasterClient)
	{
        if (isGameStart == false)
        {
            return;
        }
        if (newMasterClient.ID != PhotonNetwork.player.ID)
        {
            return;
        }
        Debug.LogError("Master Is Switch Mine");
        instance.AddTestLog("Master Client is " + ActorManager.GetMyPlayer().userName);
		Rule.OnMasterClientSwitched(true);
	}

    /// <summary>
    /// Linear search of the room's player list; returns null when no player has that ID.
    /// </summary>
    public PhotonPlayer GetPhotonPlayer(int photonPlayerID)
    {
        for (int i = 0; i < PhotonNetwork.playerList.Length; i++)
        {
            if (PhotonNetwork.playerList[i].ID == photonPlayerID)
            {
                return PhotonNetwork.playerList[i];
            }
        }

        return null;
    }
    /// <summary>
    /// Logs only when the current scene is an LFGameScene.
    /// </summary>
    public void AddTestLog(string text)
    {
		if (uiScene == null)
			return;

        LFGameScene gameScene = uiScene as LFGameScene;
        if (gameScene != null)
        {
            gameScene.AddGUILog(text);
        }
    }

    #region SleepMode
    /// <summary>
    /// Ignored outside a room; false means returning to the foreground, and true means going to the
    /// background.
    /// </summary>
    public void SleepModeActive(bool isactive)
    {
        if (PhotonNetwork.inRoom == false)
            return;
        //foreground
        if (isactive == false)
        {
            OnEnterForeground();
        }
        else
        {
            //background
            OnEnterBackground();
        }
    }

    /// <summary>
    /// Stops the local player and clears its status effects, tells the others that sleep mode is
    /// off, and calls Service to send at once. The local sleep flags clear one second later in
    /// OnEnterForegroundCo.
    /// </summary>
    private void OnEnterForeground()
    {
		ActorManager.OnEnterForeground();
        LFPlayer myPlayer = instance.ActorManager.GetMyPlayer();
        int viewid = 0;
        if (myPlayer != null)
        {
            viewid = myPlayer.photonView.viewID;
			myPlayer.ForceIdle();
			myPlayer.statusEffectManager.AllEffectRemove(true);
        }
        Singleton<LFNetworkManager>.Instance.SendSleepModeActive(PhotonNetwork.player.ID, viewid, false);
		PhotonNetwork.networkingPeer.Service();
        StartCoroutine(OnEnterForegroundCo());
    }
    /// <summary>
    /// Until this delay ends, IsSleepModeActive still reports true after the return to the
    /// foreground.
    /// </summary>
    IEnumerator OnEnterForegroundCo()
    {
        yield return new WaitForSeconds(1);
        LFPlayer myPlayer = instance.ActorManager.GetMyPlayer();
        if (myPlayer != null)
        {
            myPlayer.SetSleepModeFlag(false);
        }
        
        sleepModeFlag = false;
    }

    /// <summary>
    /// Sets the flag first, stops and flags the local player, and tells the others. If this client
    /// is master, it asks for a new master, and Service sends at once.
    /// </summary>
    private void OnEnterBackground()
    {
        sleepModeFlag = true;
        LFPlayer myPlayer = instance.ActorManager.GetMyPlayer();
        int viewid = 0;
        if (myPlayer != null)
        {
            viewid = myPlayer.photonView.viewID;
			myPlayer.ForceIdle();
            myPlayer.SetSleepModeFlag(true);
        }
        Singleton<LFNetworkManager>.Instance.SendSleepModeActive(PhotonNetwork.player.ID, viewid, true);
        if (PhotonNetwork.isMasterClient)
        {
            Singleton<LFNetworkManager>.Instance.RequestChangeMaster();
        }
        PhotonNetwork.networkingPeer.Service();
    }

    public bool IsSleepModeActive()
    {
        if (PhotonNetwork.inRoom == false)
            return false;
        return sleepModeFlag;
    }
    #endregion

    #region optionSave

    /// <summary>
    /// Each option reads as on until it is saved as 0, because the stored default is 1.
    /// </summary>
    public bool GetBGMStatus()
    {
        return (PlayerPrefs.GetInt("BGM", 1) == 1 ? true : false);
    }

    public bool GetSFXStatus()
    {
        return (PlayerPrefs.GetInt("SFX", 1) == 1 ? true : false);
    }

    public bool GetNotiStatus()
    {
        return (PlayerPrefs.GetInt("NOTI", 1) == 1 ? true : false);
    }

    public void SetBGMStatus(bool tf)
    {
        PlayerPrefs.SetInt("BGM", tf ? 1 : 0);
        PlayerPrefs.Save();
    }

    public void SetSFXStatus(bool tf)
    {
        PlayerPrefs.SetInt("SFX", tf ? 1 : 0);
        PlayerPrefs.Save();
    }

    public void SetNotiStatus(bool tf)
    {
        PlayerPrefs.SetInt("NOTI", tf ? 1 : 0);
        PlayerPrefs.Save();
    }
    #endregion

    #region debugpopup
    private GameObject debugGo = null;
    /// <summary>
    /// Creates the cheat settings popup only once, under the first UIRoot, keeping its local
    /// transform; later triggers do nothing while it exists.
    /// </summary>
    private void DebugAction()
    {
        if (debugGo == null)
        {
            debugGo = Instantiate(Resources.Load("Prefabs/UI/CheatSetting")) as GameObject;
            debugGo.transform.SetParent(UIRoot.list[0].transform, false);
        }
    }
    #endregion
}
