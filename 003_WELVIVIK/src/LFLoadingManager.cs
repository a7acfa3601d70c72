/*
 * Drives every scene change in the game: back to the main UI, into the loading screen, into a
 * match or lobby, into the result and tutorial scenes, and between story or tutorial map segments.
 * When asset bundles are enabled, each route first loads the scene's bundle through
 * LoadSceneAssetBundleCo, which writes the real scene name into scenePath for the caller to pass
 * to SceneManager; otherwise scenes load by their plain names. The match and lobby routes pause
 * Photon message dispatch, preload pooled objects, and hold scene activation until the loading
 * screen reports full progress. The loading state flag is set to Doing while a route runs and to
 * Complete when it ends.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using LFExtensionMethods;

public class LFLoadingManager : MonoBehaviour 
{
    /// <summary>
    /// Load phases reported by IsLoading. Only Doing counts as loading. Max is the value before any
    /// load has started.
    /// </summary>
    public enum LoadState
    {
        Start = 0,
        Doing,
        Complete,
        Max
    }

    /// <summary>
    /// Scene name taken from the most recently loaded scene bundle, written by
    /// LoadSceneAssetBundleCo. Callers must read it right after that coroutine finishes, because
    /// the next bundle load overwrites it.
    /// </summary>
    private string scenePath;
    /// <summary>
    /// Scene chosen by LoadInGameScene from the match mode. LoadLobbySceneCo and LoadInGameCo read
    /// it later, so it must be set before either coroutine starts.
    /// </summary>
    private string loadSceneName = string.Empty;

    /// <summary>
    /// Starts at Max, so IsLoading is false until a load route sets Doing.
    /// </summary>
    private LoadState m_LoadState = LoadState.Max;
    /// <summary>
    /// True only while a route is between setting Doing and setting Complete. LoadTutorialScene
    /// uses it to refuse a second start.
    /// </summary>
    public bool IsLoading()
    {
        return (m_LoadState == LoadState.Doing) ? true : false;
    }

    // 로딩 씬 직전에
    public void Awake()
    {
        // Runs before any load route, so the pool manager exists before any PreSpawn call.
        InitPhotonObjectPoolManager();
    }
    /// <summary>
    /// Creates the pool manager on a new GameObject kept across scene loads when none exists. If
    /// one already exists, it empties that pool and Photon's prefab cache instead. Called on Awake,
    /// after returning to the main UI, and before the tutorial, so each of those starts with an
    /// empty pool.
    /// </summary>
    void InitPhotonObjectPoolManager()
    {
        if (PhotonObjectPoolManager.instance == null)
        {
            GameObject go = new GameObject();
            go.name = "PhotonPoolManager";
            Util.GetOrAddComponent<PhotonObjectPoolManager>(go);
            GameObject.DontDestroyOnLoad(go);
        }
        else
        {
            PhotonObjectPoolManager.instance.Clear();
            PhotonNetwork.PrefabCache.Clear();
        }
    }
    /// <summary>
    /// Disconnects from Photon if connected, then starts the main UI load. StartCoroutine runs the
    /// coroutine up to its first yield before returning. Without asset bundles that means the level
    /// load, pool reset and unload all run before currentScene and gameMode are set here. With
    /// asset bundles, these two fields are set first, while the bundle is still loading.
    /// </summary>
    public void LoadMainUIScene()
    {
        if (PhotonNetwork.connected)
        {
            PhotonNetwork.Disconnect();
        }
		StartCoroutine(LoadMainUISceneCo());
        LFGameManager.Instance.currentScene = LFGameManager.CurrentScene.MainUI;
        LFGameManager.Instance.gameMode = LFGameManager.GameMode.None;
    }

    /// <summary>
    /// After the main UI scene is requested, resets the pool, releases in-game bundles through
    /// UnloadIngame, and starts the looping UI music.
    /// </summary>
    IEnumerator LoadMainUISceneCo()
    {
        if (LFDataManager.systemInfo.useAssetBundles)
        {
            yield return StartCoroutine(LoadSceneSingle("MainUIScene"));
        }
        else
        {
            PhotonNetwork.LoadLevel("MainUIScene");
        }
        InitPhotonObjectPoolManager();
        UnloadIngame();
		LFBGM.Play ("RM_UI_map", true, true);
    }
    /// <summary>
    /// With asset bundles, the loading scene is loaded from its bundle by a coroutine. Otherwise
    /// Photon's LoadLevel loads it by name.
    /// </summary>
    public void LoadingSceneStart()
    {

        if (LFDataManager.systemInfo.useAssetBundles)
        {
            StartCoroutine(LoadingSceneStartCo());

        }
        else
        {
            PhotonNetwork.LoadLevel("LoadingScene");
        }
    }
    /// <summary>
    /// Loads the loading-scene bundle first so that scenePath holds that bundle's scene name, then
    /// replaces the current scene with it and waits until the load completes.
    /// </summary>
    IEnumerator LoadingSceneStartCo()
    {
        yield return StartCoroutine(LoadSceneAssetBundleCo("LoadingScene"));

        AsyncOperation sync = SceneManager.LoadSceneAsync(scenePath);

        while (!sync.isDone)
        {
            yield return sync;
        }
    }

    /// <summary>
    /// Loads a bundled scene as the only open scene. This is the same two steps as
    /// LoadingSceneStartCo, with the scene name passed in.
    /// </summary>
    IEnumerator LoadSceneSingle(string sceneName)
    {
        yield return StartCoroutine(LoadSceneAssetBundleCo(sceneName));

        AsyncOperation sync = SceneManager.LoadSceneAsync(scenePath);

        while (!sync.isDone)
        {
            yield return sync;
        }
    }

    /// <summary>
    /// Loads, or reuses, the asset bundle for one scene and stores its first scene's file name in
    /// scenePath. It yields to Unity until the bundle is ready and returns nothing.
    /// </summary>
    IEnumerator LoadSceneAssetBundleCo(string sceneName)
    {
        // Lowercased so the handle, the bundle file name and the keys in UnloadIngame all match.
        // For example, "LobbyScene" becomes "lobbyscene".
        sceneName = sceneName.ToLower();

        // The proxy handle is the hash of the lowercased name. UnloadIngame computes the same hash
        // to remove the proxy.
        int assetBundleHandle = sceneName.GetHashCode();
        LFAssetBundleProxy proxy = LFGameManager.Resource.GetAssetBundleProxy(assetBundleHandle);
        if (proxy == null)
        {
            // No cached proxy exists, so one is created for the file under the bundle root, for
            // example ".../scene/lobbyscene.unity3d".
            proxy = LFGameManager.Resource.CreateAssetBundleProxy(sceneName, G.LFGUtil.GetAssetBundlePathForWWW(LFDataManager.systemInfo.useStreamingAssets) + "/scene/" + sceneName.ToLower() + ".unity3d", false);
        }
        
        // Steps the proxy's coroutine by hand and forwards each yielded value, so Unity waits on
        // each one. After the last step, Current is expected to hold the loaded bundle.
        IEnumerator ret = proxy.CoLoadAssetBundle();
        while (ret.MoveNext())
            yield return ret.Current;
        var assetBundle = ret.Current as AssetBundle;
        // Uses only the first scene in the bundle and strips folder and extension, so
        // "Assets/X/Foo.unity" becomes "Foo". SceneManager then loads it by that name.
        scenePath = Path.GetFileNameWithoutExtension(assetBundle.GetAllScenePaths()[0]);
    }

    /// <summary>
    /// Loading screen passed to LoadInGameScene. The lobby and in-game coroutines report progress
    /// to it, so it must be set before they start.
    /// </summary>
    private LFLoadingScene loadingScene;
	/// <summary>
	/// Picks the scene for the current match mode, resets game-start flags, fades out the music,
	/// and starts the lobby or in-game load. Lobby connections load "LobbyScene_" plus the mode
	/// name, for example "LobbyScene_Squad". When no branch matches the mode, loadSceneName keeps
	/// its previous value.
	/// </summary>
	public void LoadInGameScene(LFLoadingScene scene)
	{
        loadingScene = scene;
        LFBGM.FadeOut();
		LFGameManager.isSingleModeInLobby = false;
		LFGameManager.Instance.isGameStart = false;

			// Survival reached through the lobby is flagged as single mode in the lobby.
			// isSingleModeInLobby was cleared above, so other modes leave it false.
			if (Singleton<LFMatchMakingManager>.Instance.isLobbyConnect)
			{
				loadSceneName = "LobbyScene_" + Singleton<LFMatchMakingManager>.Instance.curGameMode.ToString();

				if (Singleton<LFMatchMakingManager>.Instance.curGameMode == LFGameManager.GameMode.Survival)
				{
					LFGameManager.isSingleModeInLobby = true;
				}
			}
			else
			{
				if (Singleton<LFMatchMakingManager>.Instance.curGameMode == LFGameManager.GameMode.Survival)
				{
					if (Singleton<LFMatchMakingManager>.Instance.curMapIndex == 1) {
						loadSceneName = "SurvivalScene01";
					} else {
						loadSceneName = "SurvivalScene01";
					}
				}
				else if (Singleton<LFMatchMakingManager>.Instance.curGameMode == LFGameManager.GameMode.TeamBattle)
				{
					if (LFGLOBETestFlag.GetFlag(LFGLOGETESTDEFINE.STORYMODETEST))
					{
						loadSceneName = "StoryScene01";
					}
					else
					{
						loadSceneName = "TeamBattleScene02";
					}
				}
                else if (Singleton<LFMatchMakingManager>.Instance.curGameMode == LFGameManager.GameMode.Story)
                {
                    loadSceneName = "StoryScene01";
                }
                else if (Singleton<LFMatchMakingManager>.Instance.curGameMode == LFGameManager.GameMode.Squad)
                {
                    loadSceneName = "SquadScene01";
                }
                else if (Singleton<LFMatchMakingManager>.Instance.curGameMode == LFGameManager.GameMode.Soccer)
                {
                    loadSceneName = "SoccerScene01";
                }
                else if (Singleton<LFMatchMakingManager>.Instance.curGameMode == LFGameManager.GameMode.Occupation)
                {
                    loadSceneName = "OccupationScene";
                }
			}

		// The game mode is initialised with the chosen scene name before the load begins.
		LFGameManager.Instance.InitGameMode(loadSceneName);

		// Takes the same lobby test as above: lobby connections load the lobby base scene plus a
		// mode scene, while others load the match scene alone.
		if (Singleton<LFMatchMakingManager>.Instance.isLobbyConnect)
		{
			StartCoroutine(LoadLobbySceneCo());
		}
		else
		{
			StartCoroutine(LoadInGameCo());
		}

	}

	/// <summary>
	/// Loads the shared lobby scene as the single scene, then adds the mode-specific scene chosen
	/// in LoadInGameScene on top of it.
	/// </summary>
	IEnumerator LoadLobbySceneCo()
	{
        m_LoadState = LoadState.Doing;
		// Photon stops dispatching incoming messages until the scenes are in place. Both flags are
		// restored after the loop, once loading completes.
		PhotonNetwork.isMessageQueueRunning = false;
		PhotonNetwork.networkingPeer.loadingLevelAndPausedNetwork = true;

        // Nothing is preloaded on this route, so the loading screen is told at once that
        // preloading is done.
        loadingScene.SetPreLoadComplete(true);

         AsyncOperation sync;
        if (LFDataManager.systemInfo.useAssetBundles)
        {
            yield return StartCoroutine(LoadSceneAssetBundleCo("LobbyScene"));
            sync = SceneManager.LoadSceneAsync(scenePath);
        }
        else
        {
            sync = SceneManager.LoadSceneAsync("LobbyScene");


        }
        // Unity holds the loaded scene at 0.9 progress without activating it. This lets the
        // loading screen finish its own progress before the switch.
        sync.allowSceneActivation = false;

        float timer = 0.0f;
        while (!sync.isDone)
		{
			yield return null;
            timer += Time.deltaTime;

            // At 0.9 the scene data is ready. From here only the time-driven value from
            // SetLoadingProgress decides when to activate.
            if (sync.progress >= 0.9f)
            {
                // Progress is driven by elapsed time. Activation happens only on a frame where the
                // loading screen returns exactly 1.0.
                float value = loadingScene.SetLoadingProgress(timer); 
                if(value == 1.0f)
                {
                    // Activates the lobby scene and then, in the same step, loads the mode scene
                    // additively and waits for it.
                    sync.allowSceneActivation = true;

                    AsyncOperation mapSync;
                    if (LFDataManager.systemInfo.useAssetBundles)
                    {
                        yield return StartCoroutine(LoadSceneAssetBundleCo(loadSceneName));
                        mapSync = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(scenePath, UnityEngine.SceneManagement.LoadSceneMode.Additive);
                    }
                    else
                    {
                        mapSync = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(loadSceneName, UnityEngine.SceneManagement.LoadSceneMode.Additive);
                    }
                    


                    while (!mapSync.isDone)
                    {
                        yield return mapSync;
                    }
                }
            }
            else
            {
                float value = loadingScene.SetLoadingProgress(timer);
            }


		}

        // State is set to Complete and PostInit starts before Photon messages are released, so the
        // game manager is set up first.
        m_LoadState = LoadState.Complete;
        StartCoroutine(LFGameManager.Instance.PostInit());

        PhotonNetwork.isMessageQueueRunning = true;
        PhotonNetwork.networkingPeer.loadingLevelAndPausedNetwork = false;
    }

	/// <summary>
	/// Pauses Photon dispatch, preloads match objects, then loads the match scene with activation
	/// held until the loading screen reaches 1.0. Story mode also adds the episode's first map
	/// additively.
	/// </summary>
	IEnumerator LoadInGameCo()
	{
        m_LoadState = LoadState.Doing;
		PhotonNetwork.isMessageQueueRunning = false;
		PhotonNetwork.networkingPeer.loadingLevelAndPausedNetwork = true; 
        // Preloading runs before the scene load starts. PreLoadIngame moves the loading screen's
        // preload value to 50 and then 80.
        yield return StartCoroutine(PreLoadIngame());
        loadingScene.SetPreLoadComplete(true);
     

        AsyncOperation sync;
        if (LFDataManager.systemInfo.useAssetBundles)
        {
            yield return StartCoroutine(LoadSceneAssetBundleCo(loadSceneName));
            sync = SceneManager.LoadSceneAsync(scenePath);
        }
        else
        {
            sync = SceneManager.LoadSceneAsync(loadSceneName);
        }
        sync.allowSceneActivation = false;

        float timer = 0.0f;
        while (!sync.isDone)
        {
            yield return null;
            timer += Time.deltaTime;

            if (sync.progress >= 0.9f)
            {
                float value = loadingScene.SetLoadingProgress(timer);
                if (value == 1.0f)
                {
                    sync.allowSceneActivation = true;

                    // Only Story mode adds a map scene. Other modes use the match scene alone.
                    if (Singleton<LFMatchMakingManager>.Instance.curGameMode == LFGameManager.GameMode.Story)
                    {
                        LFDBepisode episodedata = LFMasterData.Instance.GetEpisodeData(Singleton<LFMatchMakingManager>.Instance.episodeCode);
                        if (episodedata != null)
                        {
                            // Only the first entry of map_name is loaded. For example, "a;b" loads
                            // scene "a". If no episode data is found, no map is added.
                            string[] chapterCodeArray = episodedata.map_name.Split(';');

                            AsyncOperation mapSync;
                            if (LFDataManager.systemInfo.useAssetBundles)
                            {
                                yield return StartCoroutine(LoadSceneAssetBundleCo(chapterCodeArray[0]));
                                mapSync = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(scenePath, UnityEngine.SceneManagement.LoadSceneMode.Additive);
                            }
                            else
                            {
                                mapSync = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(chapterCodeArray[0], UnityEngine.SceneManagement.LoadSceneMode.Additive);
                            }

                            while (!mapSync.isDone)
                            {
                                yield return mapSync;
                            }
                        }
                    }
                }
            }
            else
            {
                float value = loadingScene.SetLoadingProgress(timer);
            }


        }

        m_LoadState = LoadState.Complete;
        StartCoroutine(LFGameManager.Instance.PostInit());

        PhotonNetwork.isMessageQueueRunning = true;
        PhotonNetwork.networkingPeer.loadingLevelAndPausedNetwork = false;
    }

	// SyncMovement FalseUpdate에서 activePlayerList에 포함되면 기능을 안하는 문제가 생김
	public IEnumerator LoadStoryNextSceneCo(string curSceneName, string nextSceneName)
	{
        // Replaces the current story map with the next one while the base scene stays open. The
        // caller must run it with StartCoroutine. Triggers and pooled or spawned actors are torn
        // down first, and triggers and the map component are set up again once the new map is in.
        m_LoadState = LoadState.Doing;

        PhotonNetwork.isMessageQueueRunning = false;
		PhotonNetwork.networkingPeer.loadingLevelAndPausedNetwork = true;

        // activeselecteditem 을 무시 하기 위해서
        yield return null;

        // 트리거 다음 씬을 시전 하기 전에 등록 해제
        LFGameManager.Instance.TriggerManager.ClearTrigger();

        // Pooled objects are deactivated, and spawned NPCs and the boss are destroyed, so nothing
        // from the old map carries into the next one.
        PhotonObjectPoolManager.instance.DeActiveAll();

        var npcList = LFGameManager.Instance.ActorManager.GetNpcList();
        foreach (var npc in npcList)
        {
            Destroy(npc.gameObject);
        }
        // Clears the actor manager's list, so the destroyed NPCs are no longer referenced.
        npcList.Clear();

        if (LFGameManager.Instance.ActorManager.BossPlayer != null)
        {
            Destroy(LFGameManager.Instance.ActorManager.BossPlayer.gameObject);
        }

        // 반드시 한프레임 필요 activeItem 적용 제한
        yield return null; 

        Debug.LogWarning(curSceneName + " - " + nextSceneName);

        AsyncOperation mapSync;
        if (LFDataManager.systemInfo.useAssetBundles)
        {
            yield return StartCoroutine(LoadSceneAssetBundleCo(nextSceneName));
            mapSync = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(scenePath, UnityEngine.SceneManagement.LoadSceneMode.Additive);
        }
        else
        {
            mapSync = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(nextSceneName, UnityEngine.SceneManagement.LoadSceneMode.Additive);
        }

        // Waits for the next map to finish loading before removing the current one, so a map is
        // present throughout the swap.
        while (!mapSync.isDone)
		{
			yield return null;
		}

        // With asset bundles, the current map's bundle is loaded again only to recover its scene
        // name in scenePath for the unload.
        if (LFDataManager.systemInfo.useAssetBundles)
        {
            yield return StartCoroutine(LoadSceneAssetBundleCo(curSceneName));
            mapSync = UnityEngine.SceneManagement.SceneManager.UnloadSceneAsync(scenePath);
        }
        else
        {
            mapSync = UnityEngine.SceneManagement.SceneManager.UnloadSceneAsync(curSceneName);
        }
        while (!mapSync.isDone)
		{
			yield return null;
		}

        // 트리거 다시 등록 해야한다 씬이 다음씬으로 변경 하면서
        LFGameManager.Instance.TriggerManager.Init();

        // Finds the map component in the open scenes and initialises it. If none is found, curMap
        // is null and InitMap is skipped.
        LFGameManager.Instance.curMap = GameObject.FindObjectOfType<LFMapComponent>();
        if (LFGameManager.Instance.curMap != null)
        {
            LFGameManager.Instance.curMap.InitMap();
        }

        // Loading state is set to Complete before Photon dispatch resumes.
        m_LoadState = LoadState.Complete;

        PhotonNetwork.isMessageQueueRunning = true;
		PhotonNetwork.networkingPeer.loadingLevelAndPausedNetwork = false;
	}

	public void LoadResultScene()
	{
		StartCoroutine(LoadResultSceneCo());
	}

	/// <summary>
	/// Makes the result screen appear at least 1.5 seconds after this coroutine starts, then loads
	/// it as the single scene and clears the game rule.
	/// </summary>
	IEnumerator LoadResultSceneCo()
	{
		float duration = 1.5f;
		float starttime = Time.time;

		// Yielding a plain bool resumes the coroutine on the next frame.
		yield return PhotonNetwork.connectionState == ConnectionState.Disconnected;

		// Waits only for the remaining time. For example, if 0.2 seconds have passed, it waits 1.3
		// more; if 1.5 or more have passed, it does not wait.
		if (Time.time - starttime < duration)
		{
			yield return new WaitForSeconds(duration - (Time.time - starttime));
		}

        // The bundle branch starts the load without waiting for it, so ClearRule runs while the
        // bundle is still loading. The other branch loads the scene synchronously first.
        if (LFDataManager.systemInfo.useAssetBundles)
        {
            StartCoroutine(LoadSceneSingle("ResultScene"));

        }
        else
        {
            SceneManager.LoadScene("ResultScene");
        }

        LFGameManager.Instance.ClearRule();
    }

    /// <summary>
    /// Resets the pool even when a load is already running, and only then checks IsLoading. State
    /// is set to Doing here rather than in the coroutine, so a second call made before the
    /// coroutine yields is also refused.
    /// </summary>
    public void LoadTutorialScene()
	{
        //로터리 때문에 다시한번 poolmanager 초기화
        InitPhotonObjectPoolManager();

        if (IsLoading()) return;
        m_LoadState = LoadState.Doing;
        LFGameManager.Instance.InitGameMode("TutorialScene");
		StartCoroutine(LoadTutorialSceneCo());
	}

	/// <summary>
	/// Preloads tutorial objects, loads the tutorial base scene as the single scene, then adds the
	/// first combat chapter additively. Each load finishes before the next begins.
	/// </summary>
	IEnumerator LoadTutorialSceneCo()
	{
        yield return StartCoroutine(PreLoadTutorial());

        AsyncOperation sync;
        if (LFDataManager.systemInfo.useAssetBundles)
        {
            yield return StartCoroutine(LoadSceneAssetBundleCo("TutorialScene"));

            sync = SceneManager.LoadSceneAsync(scenePath);

        }
        else
        {
           sync = SceneManager.LoadSceneAsync("TutorialScene");
        }


        while (!sync.isDone)
        {
            yield return sync;
        }

        AsyncOperation mapSync;
        if (LFDataManager.systemInfo.useAssetBundles)
        {
            yield return StartCoroutine(LoadSceneAssetBundleCo("tutorial_combat_chap1"));

            mapSync = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(scenePath, UnityEngine.SceneManagement.LoadSceneMode.Additive);
        }
        else
        {
            mapSync = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("tutorial_combat_chap1", UnityEngine.SceneManagement.LoadSceneMode.Additive);

        }
        while (!mapSync.isDone)
        {
            yield return mapSync;
        }

        // PostInit starts before the state becomes Complete. This is the reverse of the order used
        // by the lobby and in-game routes.
        StartCoroutine(LFGameManager.Instance.PostInit());
        m_LoadState = LoadState.Complete;
    }

	public IEnumerator LoadTutorialNextSceneCo(string curSceneName, string nextSceneName)
	{
        // Same map swap as LoadStoryNextSceneCo, but Photon message dispatch is left running
        // throughout.
        m_LoadState = LoadState.Doing;
        // activeselecteditem 을 무시 하기 위해서
        yield return null; 

        // 트리거 다음 씬을 시전 하기 전에 등록 해제
        LFGameManager.Instance.TriggerManager.ClearTrigger();

        PhotonObjectPoolManager.instance.DeActiveAll();

        var npcList = LFGameManager.Instance.ActorManager.GetNpcList();
        foreach (var npc in npcList)
        {
            Destroy(npc.gameObject);
        }
        npcList.Clear();

        if (LFGameManager.Instance.ActorManager.BossPlayer != null)
        {
            Destroy(LFGameManager.Instance.ActorManager.BossPlayer.gameObject);
        }
        // Destroy takes effect at the end of the frame, so waiting one frame lets the old NPCs and
        // boss go before the next map loads.
        yield return null;
        Debug.LogWarning(curSceneName + " - " + nextSceneName);

        AsyncOperation mapSync;
        if (LFDataManager.systemInfo.useAssetBundles)
        {
            yield return StartCoroutine(LoadSceneAssetBundleCo(nextSceneName));

            mapSync = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(scenePath, UnityEngine.SceneManagement.LoadSceneMode.Additive);
        }
        else
        {
            mapSync = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(nextSceneName, UnityEngine.SceneManagement.LoadSceneMode.Additive);
        }

        while (!mapSync.isDone)
		{
			yield return null;
		}

        if (LFDataManager.systemInfo.useAssetBundles)
        {
            yield return StartCoroutine(LoadSceneAssetBundleCo(curSceneName));

            mapSync = UnityEngine.SceneManagement.SceneManager.UnloadSceneAsync(scenePath);
        }
        else
        {
            mapSync = UnityEngine.SceneManagement.SceneManager.UnloadSceneAsync(curSceneName);

        }

        while (!mapSync.isDone)
		{
			yield return null;
		}

        // 트리거 다시 등록 해야한다 씬이 다음씬으로 변경 하면서
        LFGameManager.Instance.TriggerManager.Init();

        LFGameManager.Instance.curMap = GameObject.FindObjectOfType<LFMapComponent>();
        if (LFGameManager.Instance.curMap != null)
        {
            LFGameManager.Instance.curMap.InitMap();
        }

        m_LoadState = LoadState.Complete;
    }




	/// <summary>
	/// Preloads pooled effects for every mode. In Story mode it also preloads boss and NPC models:
	/// as asset bundles when bundles are on, or as one pooled instance each otherwise. Other modes
	/// load no models.
	/// </summary>
	IEnumerator PreLoadIngame()
	{
        PreLoadIngameEffects();
        string loadPath = string.Empty;

        // Loading-screen preload value is set to 50 before the model preloads and to 80 after
        // them.
        loadingScene.SetPreLoadPer(50);
		switch (Singleton<LFMatchMakingManager>.Instance.curGameMode)
		{
		    case LFGameManager.GameMode.Survival: break;
            case LFGameManager.GameMode.Squad: break;
            case LFGameManager.GameMode.Story:

                if (LFDataManager.systemInfo.useAssetBundles)
                {
                    yield return StartCoroutine(LFGameManager.Resource.PreLoadUITexture());

                    loadPath = "character/boss/";
                    yield return StartCoroutine(LFGameManager.Resource.PreLoadAssetBundle(loadPath, "bh_hand"));
                    yield return StartCoroutine(LFGameManager.Resource.PreLoadAssetBundle(loadPath, "kg_dv2_0"));
                    yield return StartCoroutine(LFGameManager.Resource.PreLoadAssetBundle(loadPath, "kg_dv2_1"));

                    loadPath = "character/npc/";
                    yield return StartCoroutine(LFGameManager.Resource.PreLoadAssetBundle(loadPath, "pu_doctor"));
                    yield return StartCoroutine(LFGameManager.Resource.PreLoadAssetBundle(loadPath, "pu_soccer"));
                    yield return StartCoroutine(LFGameManager.Resource.PreLoadAssetBundle(loadPath, "pu_zombie"));

                }
                else
                {
                    PhotonObjectPoolManager.instance.PreSpawn("AssetBundle/Characters/Boss/bh_hand", 1);
                    PhotonObjectPoolManager.instance.PreSpawn("AssetBundle/Characters/Boss/kg_dv2_0", 1);
                    PhotonObjectPoolManager.instance.PreSpawn("AssetBundle/Characters/Boss/kg_dv2_1", 1);

                    PhotonObjectPoolManager.instance.PreSpawn("AssetBundle/Characters/Npc/pu_doctor", 1);
                    PhotonObjectPoolManager.instance.PreSpawn("AssetBundle/Characters/Npc/pu_soccer", 1);
                    PhotonObjectPoolManager.instance.PreSpawn("AssetBundle/Characters/Npc/pu_zombie", 1);
                }
                
            break;
		}

        loadingScene.SetPreLoadPer(80);
    }


    /// <summary>
    /// Forces a garbage collection, starts unloading unused assets, and drops bundle proxies by the
    /// hash of each lowercased name. The same hash is used when a proxy is created, so the names
    /// here must stay lowercase.
    /// </summary>
    private void UnloadIngame()
    {
        System.GC.Collect();
        Resources.UnloadUnusedAssets();

        string key;

        // Character and texture bundles go through the preload removal call, and the keys match
        // names preloaded in PreLoadIngame and PreLoadTutorial.
        key = "bh_hand";
        LFGameManager.Resource.RemovePreLoadAssetBundleProxy(key.GetHashCode());

        key = "kg_dv2_0";
        LFGameManager.Resource.RemovePreLoadAssetBundleProxy(key.GetHashCode());

        key = "kg_dv2_1";
        LFGameManager.Resource.RemovePreLoadAssetBundleProxy(key.GetHashCode());

        key = "ab_large";
        LFGameManager.Resource.RemovePreLoadAssetBundleProxy(key.GetHashCode());
        key = "ab_medium";
        LFGameManager.Resource.RemovePreLoadAssetBundleProxy(key.GetHashCode());

        key = "pu_doctor";
        LFGameManager.Resource.RemovePreLoadAssetBundleProxy(key.GetHashCode());

        key = "pu_soccer";
        LFGameManager.Resource.RemovePreLoadAssetBundleProxy(key.GetHashCode());

        key = "pu_zombie";
        LFGameManager.Resource.RemovePreLoadAssetBundleProxy(key.GetHashCode());

        key = "charimg";
        LFGameManager.Resource.RemovePreLoadAssetBundleProxy(key.GetHashCode());

        // Scene and map bundles, keyed the way LoadSceneAssetBundleCo creates them, go through the
        // forced removal call.
        key = "tutorialscene";
        LFGameManager.Resource.RemoveAssetBundleProxyForce(key.GetHashCode());

        key = "tutorial_combat_chap1";
        LFGameManager.Resource.RemoveAssetBundleProxyForce(key.GetHashCode());

        key = "tutorial_combat_chap2";
        LFGameManager.Resource.RemoveAssetBundleProxyForce(key.GetHashCode());

        key = "tutorial_combat_chap3";
        LFGameManager.Resource.RemoveAssetBundleProxyForce(key.GetHashCode());

        key = "tutorial_combat_chap4";
        LFGameManager.Resource.RemoveAssetBundleProxyForce(key.GetHashCode());

        key = "resultscene";
        LFGameManager.Resource.RemoveAssetBundleProxyForce(key.GetHashCode());

        key = "lobbyscene";
        LFGameManager.Resource.RemoveAssetBundleProxyForce(key.GetHashCode());

        key = "lobbyscene_squad";
        LFGameManager.Resource.RemoveAssetBundleProxyForce(key.GetHashCode());

        key= "lobbyscene_story";
        LFGameManager.Resource.RemoveAssetBundleProxyForce(key.GetHashCode());

        key = "lobbyscene_survival";
        LFGameManager.Resource.RemoveAssetBundleProxyForce(key.GetHashCode());

        key = "squadscene01";
        LFGameManager.Resource.RemoveAssetBundleProxyForce(key.GetHashCode());

        key = "survivalscene01";
        LFGameManager.Resource.RemoveAssetBundleProxyForce(key.GetHashCode());

        key = "storyscene01";
        LFGameManager.Resource.RemoveAssetBundleProxyForce(key.GetHashCode());

        key = "ep0_01";
        LFGameManager.Resource.RemoveAssetBundleProxyForce(key.GetHashCode());

        key = "ep0_02";
        LFGameManager.Resource.RemoveAssetBundleProxyForce(key.GetHashCode());

        key = "ep1_01";
        LFGameManager.Resource.RemoveAssetBundleProxyForce(key.GetHashCode());

        key = "ep1_02";
        LFGameManager.Resource.RemoveAssetBundleProxyForce(key.GetHashCode());

        key = "ep2_01";
        LFGameManager.Resource.RemoveAssetBundleProxyForce(key.GetHashCode());
    }

    /// <summary>
    /// Pre-spawns one of each common effect, then the effects of the local player's character.
    /// </summary>
    void PreLoadIngameEffects()
    {


        PhotonObjectPoolManager.instance.PreSpawn("Effects/Characters/COMMON/eft_ingame_item_speed_get", 1);
        PhotonObjectPoolManager.instance.PreSpawn("Effects/Characters/COMMON/eft_character_common_run", 1);
        PhotonObjectPoolManager.instance.PreSpawn("Effects/Characters/COMMON/eft_character_common_run2", 1);
        PhotonObjectPoolManager.instance.PreSpawn("Effects/Characters/COMMON/eft_shield_get", 1);

        PhotonObjectPoolManager.instance.PreSpawn("Effects/Characters/COMMON/eft_character_common_behit", 1);

        // 충전관련은 적용될수있음 솔져랑 모든 캐릭터가 사용할수있도록 해보자싶은것
        PhotonObjectPoolManager.instance.PreSpawn("Effects/Characters/COMMON/eft_character_common_charge", 1);
        PhotonObjectPoolManager.instance.PreSpawn("Effects/Characters/COMMON/eft_character_common_charge_on", 1);

        PhotonObjectPoolManager.instance.PreSpawn("Effects/Characters/COMMON/eft_character_common_death", 1);

        // The character is read from the player's "costumecode" property. If the player or the
        // property is missing, only the common effects are pre-spawned.
        string costumecode = string.Empty;
        if (PhotonNetwork.player != null && PhotonNetwork.player.HasProperty("costumecode"))
        {
            costumecode = PhotonNetwork.player.GetProperty<string>("costumecode");
            
            // The part before the first underscore selects the character. For example, "lu_03"
            // gives "lu", which pre-spawns the LIU effects. An unknown prefix adds nothing.
            string[] datalist = costumecode.Split('_');
            string header = datalist.Length > 0 ? datalist[0] : string.Empty;

            switch (header)
            {
                case "gi":
                    PhotonObjectPoolManager.instance.PreSpawn("Effects/Characters/GUY/eft_character_gi_active", 1);
                    PhotonObjectPoolManager.instance.PreSpawn("Effects/Characters/GUY/eft_character_gi_attack_missile", 1);
                    PhotonObjectPoolManager.instance.PreSpawn("Effects/Characters/GUY/eft_character_gi_attack_slash", 1);
                    PhotonObjectPoolManager.instance.PreSpawn("Effects/Characters/GUY/eft_character_gi_attack_slash_behit", 1);
                    PhotonObjectPoolManager.instance.PreSpawn("Effects/Characters/GUY/eft_character_gi_phantommiss_behit", 1);
                    PhotonObjectPoolManager.instance.PreSpawn("Effects/Characters/GUY/eft_character_gi_phantommiss_missile", 1);
                    PhotonObjectPoolManager.instance.PreSpawn("Effects/Characters/GUY/eft_character_gi_phantomthrust_behit", 1);
                    PhotonObjectPoolManager.instance.PreSpawn("Effects/Characters/GUY/eft_character_gi_phantomthrust_missile", 1);
                    break;
                case "lu":
                    PhotonObjectPoolManager.instance.PreSpawn("Effects/Characters/LIU/eft_character_lu_active_behit", 1);
                    PhotonObjectPoolManager.instance.PreSpawn("Effects/Characters/LIU/eft_character_lu_active_fire", 1);
                    PhotonObjectPoolManager.instance.PreSpawn("Effects/Characters/LIU/eft_character_lu_active_focus", 1);
                    PhotonObjectPoolManager.instance.PreSpawn("Effects/Characters/LIU/eft_character_lu_attack_behit", 1);
                    PhotonObjectPoolManager.instance.PreSpawn("Effects/Characters/LIU/eft_character_lu_attack_fire", 1);
                    PhotonObjectPoolManager.instance.PreSpawn("Effects/Characters/LIU/eft_character_lu_attack_misfire", 1);
                    PhotonObjectPoolManager.instance.PreSpawn("Effects/Characters/LIU/eft_character_lu_attack_missile", 1);
                    PhotonObjectPoolManager.instance.PreSpawn("Effects/Characters/LIU/eft_character_lu_chargeray_behit", 1);
                    PhotonObjectPoolManager.instance.PreSpawn("Effects/Characters/LIU/eft_character_lu_chargeray_fire", 1);
                    PhotonObjectPoolManager.instance.PreSpawn("Effects/Characters/LIU/eft_character_lu_chargeray_misfire", 1);
                    PhotonObjectPoolManager.instance.PreSpawn("Effects/Characters/LIU/eft_character_lu_chargeray_missile", 1);
                    break;
                case "kg":
                    PhotonObjectPoolManager.instance.PreSpawn("Effects/Characters/KUGA/eft_character_kg_active_fire", 1);
                    PhotonObjectPoolManager.instance.PreSpawn("Effects/Characters/KUGA/eft_character_kg_attack_fire", 1);
                    PhotonObjectPoolManager.instance.PreSpawn("Effects/Characters/KUGA/eft_character_kg_kugarush", 1);
                    PhotonObjectPoolManager.instance.PreSpawn("Effects/Characters/KUGA/eft_character_kg_kugarush_behit", 1);
                    PhotonObjectPoolManager.instance.PreSpawn("Effects/Characters/KUGA/eft_character_kg_kugastorm", 1);
                    PhotonObjectPoolManager.instance.PreSpawn("Effects/Characters/KUGA/eft_character_kg_kugastorm_bullet", 1);
                    break;
                case "lk":
                    PhotonObjectPoolManager.instance.PreSpawn("Effects/Characters/LONKY/eft_character_lk_active", 1);
                    PhotonObjectPoolManager.instance.PreSpawn("Effects/Characters/LONKY/eft_character_lk_active_bomb", 1);
                    PhotonObjectPoolManager.instance.PreSpawn("Effects/Characters/LONKY/eft_character_lk_attack_missile", 1);
                    PhotonObjectPoolManager.instance.PreSpawn("Effects/Characters/LONKY/eft_character_lk_minelauncher_active", 1);
                    PhotonObjectPoolManager.instance.PreSpawn("Effects/Characters/LONKY/eft_character_lk_minelauncher_behit", 1);
                    PhotonObjectPoolManager.instance.PreSpawn("Effects/Characters/LONKY/eft_character_lk_minelauncher_install", 1);
                    PhotonObjectPoolManager.instance.PreSpawn("Effects/Characters/LONKY/eft_character_lk_minelauncher_missile", 1);
                    PhotonObjectPoolManager.instance.PreSpawn("Effects/Characters/LONKY/eft_character_lk_selfbomber_active", 1);
                    PhotonObjectPoolManager.instance.PreSpawn("Effects/Characters/LONKY/eft_character_lk_selfbomber_missile", 1);
                    PhotonObjectPoolManager.instance.PreSpawn("Effects/Characters/LONKY/eft_character_lk_supermove", 1);
                    break;
                case "pl":
                    PhotonObjectPoolManager.instance.PreSpawn("Effects/Characters/KUGA/eft_character_pl_active_fire", 1);
                    PhotonObjectPoolManager.instance.PreSpawn("Effects/Characters/KUGA/eft_character_pl_attack_behit", 1);
                    PhotonObjectPoolManager.instance.PreSpawn("Effects/Characters/KUGA/eft_character_pl_attack_missile", 1);
                    PhotonObjectPoolManager.instance.PreSpawn("Effects/Characters/KUGA/eft_character_pl_healandgun_behit", 1);
                    PhotonObjectPoolManager.instance.PreSpawn("Effects/Characters/KUGA/eft_character_pl_healandgun_missile", 1);
                    PhotonObjectPoolManager.instance.PreSpawn("Effects/Characters/KUGA/eft_character_pl_paladance_floor", 1);
                    PhotonObjectPoolManager.instance.PreSpawn("Effects/Characters/KUGA/eft_character_pl_paladance_weapone", 1);
                    break;
                case "pp":
                    PhotonObjectPoolManager.instance.PreSpawn("Effects/Characters/POPO/eft_character_pp_active", 1);
                    PhotonObjectPoolManager.instance.PreSpawn("Effects/Characters/POPO/eft_character_pp_active_over", 1);
                    PhotonObjectPoolManager.instance.PreSpawn("Effects/Characters/POPO/eft_character_pp_attack_behit", 1);
                    PhotonObjectPoolManager.instance.PreSpawn("Effects/Characters/POPO/eft_character_pp_attack_missile", 1);
                    PhotonObjectPoolManager.instance.PreSpawn("Effects/Characters/POPO/eft_character_pp_bigflame_behit", 1);
                    PhotonObjectPoolManager.instance.PreSpawn("Effects/Characters/POPO/eft_character_pp_bigflame_missile", 1);
                    PhotonObjectPoolManager.instance.PreSpawn("Effects/Characters/POPO/eft_character_pp_timetrap_behit", 1);
                    PhotonObjectPoolManager.instance.PreSpawn("Effects/Characters/POPO/eft_character_pp_timetrap_missile", 1);
                    break;
                case "my":
                    PhotonObjectPoolManager.instance.PreSpawn("Effects/Characters/MIYO/eft_character_my_active_behit", 1);
                    PhotonObjectPoolManager.instance.PreSpawn("Effects/Characters/MIYO/eft_character_my_active_behit_ui", 1);
                    PhotonObjectPoolManager.instance.PreSpawn("Effects/Characters/MIYO/eft_character_my_active_fire", 1);
                    PhotonObjectPoolManager.instance.PreSpawn("Effects/Characters/MIYO/eft_character_my_attack", 1);
                    PhotonObjectPoolManager.instance.PreSpawn("Effects/Characters/MIYO/eft_character_my_sonciclaw", 1);
                    PhotonObjectPoolManager.instance.PreSpawn("Effects/Characters/MIYO/eft_character_my_sonciclaw_behit", 1);
                    PhotonObjectPoolManager.instance.PreSpawn("Effects/Characters/MIYO/eft_character_my_whipstrike", 1);
                    break;
            }
        }        
    }

	/// <summary>
	/// Pre-spawns portal, movement and LIU effects, then the two tutorial NPC models: as bundles
	/// when asset bundles are on, otherwise as two pooled instances each.
	/// </summary>
	IEnumerator PreLoadTutorial()
	{
        PhotonObjectPoolManager.instance.PreSpawn("Effects/Common/eft_portal_disable", 1);
        PhotonObjectPoolManager.instance.PreSpawn("Effects/Common/eft_portal_enable", 1);
        PhotonObjectPoolManager.instance.PreSpawn("Effects/Common/eft_portal_active", 1);

        PhotonObjectPoolManager.instance.PreSpawn("Effects/Characters/COMMON/eft_ingame_item_speed_get", 1);
        PhotonObjectPoolManager.instance.PreSpawn("Effects/Characters/COMMON/eft_character_common_run", 1);
        PhotonObjectPoolManager.instance.PreSpawn("Effects/Characters/COMMON/eft_character_common_run2", 1);


        PhotonObjectPoolManager.instance.PreSpawn("Effects/Characters/LIU/eft_character_lu_active_behit", 1);
        PhotonObjectPoolManager.instance.PreSpawn("Effects/Characters/LIU/eft_character_lu_active_fire", 1);
        PhotonObjectPoolManager.instance.PreSpawn("Effects/Characters/LIU/eft_character_lu_active_focus", 1);
        PhotonObjectPoolManager.instance.PreSpawn("Effects/Characters/LIU/eft_character_lu_attack_behit", 1);
        PhotonObjectPoolManager.instance.PreSpawn("Effects/Characters/LIU/eft_character_lu_attack_fire", 1);
        PhotonObjectPoolManager.instance.PreSpawn("Effects/Characters/LIU/eft_character_lu_attack_misfire", 1);
        PhotonObjectPoolManager.instance.PreSpawn("Effects/Characters/LIU/eft_character_lu_attack_missile", 1);
        PhotonObjectPoolManager.instance.PreSpawn("Effects/Characters/LIU/eft_character_lu_chargeray_behit", 1);
        PhotonObjectPoolManager.instance.PreSpawn("Effects/Characters/LIU/eft_character_lu_chargeray_fire", 1);
        PhotonObjectPoolManager.instance.PreSpawn("Effects/Characters/LIU/eft_character_lu_chargeray_misfire", 1);
        PhotonObjectPoolManager.instance.PreSpawn("Effects/Characters/LIU/eft_character_lu_chargeray_missile", 1);


        if (LFDataManager.systemInfo.useAssetBundles)
        {
            string npcPath = "character/npc/";
            yield return StartCoroutine(LFGameManager.Resource.PreLoadAssetBundle(npcPath, "ab_large"));
            yield return StartCoroutine(LFGameManager.Resource.PreLoadAssetBundle(npcPath, "ab_medium"));
        }
        else
        {
            PhotonObjectPoolManager.instance.PreSpawn("AssetBundle/Characters/Npc/ab_large", 2);
            PhotonObjectPoolManager.instance.PreSpawn("AssetBundle/Characters/Npc/ab_medium", 2);
        }
        // The yield gives the coroutine one more frame when asset bundles are off, since that path
        // has no other yield.
        yield return null;

    }


}
