/*
 * Drives the in-match scene. Awake builds shared helpers (the network object pool manager, the
 * result fade and the video render texture) and configures the UI panels. GameReadyGo then plays
 * the optional intro video, fades the start dim, shows the mode and map banner and finally
 * unblocks input. Control-panel input reaches the player's controller through the delegates wired
 * in OnLoadMap, while skill, watch-mode, card, damage and end-of-game effects are UI hooks called
 * from elsewhere. The video flow shares the videoSkip flag with RecvMovieSkip, and OnDestroy
 * removes the pool manager and leaves the network room.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.Video;

public class LFGameScene : LFScene
{
    /// <summary>
    /// Assigned in the inspector, or looked up in Awake as the child named "input"; its
    /// LFInputPanel is cached in input.
    /// </summary>
    public GameObject inputPanel = null;
    protected LFInputPanel input = null;

    public LFGameStartDim startdim;
    public LFDialoguePanel dialoguePanel;
    public LFWarningPanel warningPanel;
    public LFIngameWaitingPanel waitingPanel;
    public LFKillStatusPanel killStatusPanel;
    public LFTeamBattleNotifyPanel teamBattleNotifyPanel;
    public GameObject startMapNameObj = null;
    public LFInGameUIMatchGameEffect matchGameEffect;

    /// <summary>
    /// Set to null in Awake; OnWatchModeStart activates it only if something has assigned it by
    /// then.
    /// </summary>
    protected GameObject watchModeTextObj = null;

    public AudioMixerGroup audioMixerGroup;

    //카메라 4개 모서리
    public Transform landLeftTop;
    /// <summary>
    /// Together with landLeftTop above, these corners bound the on-screen rectangle used by
    /// CalculateFlagPosToScreenPos. Their positions are compared directly with the converted goal
    /// point.
    /// </summary>
    public Transform landRightTop;
    public Transform landRightBottom;
    public Transform landLeftBottom;

    //대미지 UI
    public LFInGameDamagedUIMine damageUIMine;

    /// <summary>
    /// Loaded from Resources in Awake and parented under the first UIRoot. It stays null if the
    /// prefab is missing, and then ShowResultFade does nothing.
    /// </summary>
    protected LFResultInGameFade resultFadeEffect;

    protected bool isSleepDisconnect = false;

    public VideoPlayer videoPlayer;
    public UITexture videoTexture;
    /// <summary>
    /// Screen-sized target created in Awake; the VideoPlayer renders into it and videoTexture
    /// displays it.
    /// </summary>
    protected RenderTexture videoRenderTexture;
    /// <summary>
    /// Set by RecvMovieSkip; it ends both waits in GameReadyGoCo early.
    /// </summary>
    public bool videoSkip;

    protected virtual void Awake()
    {
        // The pool manager survives scene loads through DontDestroyOnLoad, so one is created only
        // when no instance exists yet. OnDestroy removes it again.
        if (null == PhotonObjectPoolManager.instance)
        {
            var gameObject = new GameObject { name = "PhotonPoolManager" };
            gameObject.GetOrAddComponent<PhotonObjectPoolManager>();
            DontDestroyOnLoad(gameObject);
        }

        if (dialoguePanel)
        {
            dialoguePanel.Init();
        }

        if (inputPanel == null)
        {
            inputPanel = transform.Find("input").gameObject;
        }

        // When systemInfo.inputtest is set, the on-screen input panel is hidden; otherwise it is
        // shown. input is cached in either case.
        if (inputPanel != null)
        {
            if (LFDataManager.systemInfo.inputtest == true)
            {
                inputPanel.SetActive(false);
            }
            else
            {
                inputPanel.SetActive(true);
            }
            input = inputPanel.GetComponent<LFInputPanel>();
        }
        LFCommonPopup.InitPopup(gameObject);

        if (LFGLOBETestFlag.GetFlag(LFGLOGETESTDEFINE.SHOWFRAME) == true)
        {
            gameObject.GetOrAddComponent<GameFrameViewer>();
        }

        if (startMapNameObj != null)
        {
            startMapNameObj.SetActive(false);
        }

        Debug.Log("BackgroundTimeout :" + PhotonNetwork.BackgroundTimeout);
        watchModeTextObj = null;
        if (damageUIMine != null)
        {
            damageUIMine.Init();
        }

        // Photon's lag-simulation and stats overlays on the main camera follow
        // systemInfo.photonDebug; either overlay may be absent.
        var photonLagSimulationGui = Camera.main.GetComponent<PhotonLagSimulationGui>();
        var photonStatsGui = Camera.main.GetComponent<PhotonStatsGui>();

        if (photonLagSimulationGui) photonLagSimulationGui.enabled = LFDataManager.systemInfo.photonDebug;
        if (photonStatsGui) photonStatsGui.enabled = LFDataManager.systemInfo.photonDebug;

        // The fade is created only when none exists yet. The instance is parented under
        // UIRoot.list[0], and its transform is reset before Init.
        if(resultFadeEffect == null)
        {
            var prefabsObjectResultFade = Resources.Load<GameObject>("Prefabs/UI/Result/Result_bg_ani");
            if(prefabsObjectResultFade != null)
            {
                var objectResultFade = Instantiate(prefabsObjectResultFade, UIRoot.list[0].gameObject.transform);
                if(objectResultFade != null)
                {
                    objectResultFade.ResetTransformation();
                    resultFadeEffect = objectResultFade.GetComponent<LFResultInGameFade>();
                    resultFadeEffect.Init();
                }
            }
        }

        isSleepDisconnect = false;

        if (videoPlayer != null)
        {
            // Sized to the current screen with a 16-bit depth buffer. The player object stays
            // inactive until GameReadyGoCo enables it.
            videoRenderTexture = new RenderTexture(Screen.width, Screen.height, 16, RenderTextureFormat.ARGB32);
            videoRenderTexture.name = "videoRenderTexture";
            videoRenderTexture.Create();
            videoPlayer.targetTexture = videoRenderTexture;
            videoTexture.mainTexture = videoRenderTexture;
            videoPlayer.gameObject.SetActive(false);
        }

        LFGameManager.Resource.ChangeFont();
    }

    public virtual void ShowResultFade()
    {
        if(resultFadeEffect != null)
        {
            resultFadeEffect.StartAnimation();
        }
    }

    // Use this for initialization
    private void Start()
    {
        Debug.Log(LFGameManager.Instance.gameMode);
        if (startdim)
        {
            startdim.Init();
        }
    }

    public override void GameReadyGo()
    {
        // Runs the start sequence as a coroutine so that the video and the banner delay can span
        // many frames.
        StartCoroutine(GameReadyGoCo());
    }

    IEnumerator GameReadyGoCo()
    {
        // The intro video plays only in Survival or Squad, and only when a clip is already
        // assigned; that clip is then replaced by the mode's own video.
        if (LFGameManager.Instance.gameMode == LFGameManager.GameMode.Survival ||
            LFGameManager.Instance.gameMode == LFGameManager.GameMode.Squad)
        {
            if (videoPlayer != null && videoPlayer.clip != null)
            {
                LFBGM.ReduceBGMVolume(0.7f, 0.5f);
                if (LFGameManager.Instance.gameMode == LFGameManager.GameMode.Survival)
                {
                    videoPlayer.clip = LFGameManager.Resource.LoadVideo("battleroyale");
                }
                else
                {
                    videoPlayer.clip = LFGameManager.Resource.LoadVideo("squad");
                }
                videoPlayer.gameObject.SetActive(true);
                // videoTexture stays hidden until playback has actually started.
                videoTexture.gameObject.SetActive(false);

                // Waits until the player reports playing or a skip arrives. Because RecvMovieSkip
                // sets videoSkip, a skip before playback also releases this wait.
                yield return new WaitUntil(() =>
                {
                    return videoPlayer.isPlaying || videoSkip;
                });

                // One more frame passes before the texture is shown.
                yield return null;
                videoTexture.gameObject.SetActive(true);

                // Polls every frame until the clip ends or is skipped.
                while (videoPlayer.isPlaying && !videoSkip)
                {
                    yield return null;
                }

                // The video object is hidden again whether the clip finished or was skipped.
                videoPlayer.gameObject.SetActive(false);
                LFBGM.ReduceBGMVolume(0.7f, 0.5f);
            }
        }

        startdim.StartDim();

        // The camera intro animation runs only when the main camera carries an LFCameraFollow2D.
        var mainCamera = Camera.main.GetComponent<LFCameraFollow2D>();
        if(mainCamera != null)
        {
            mainCamera.StartGameAnimation();
        }

        startMapNameObj.SetActive(true);

        string modeName = string.Empty;
        string mapName = string.Empty;

        // Survival shows SURVIVAL; every other mode, Squad included, shows TEAM BATTLE. In both
        // cases a scene name containing "01" gives DUNGEON and "02" gives WARMING UP, checked in
        // that order; otherwise the map name stays empty. For example, a scene named "Map_02" in
        // Squad gives TEAM BATTLE / WARMING UP.
        if (LFGameManager.Instance.gameMode == LFGameManager.GameMode.Survival)
        {
            modeName = "SURVIVAL";

            var scenName = SceneManager.GetActiveScene().name;

            if(scenName.Contains("01"))
            {
                mapName = "DUNGEON";
            }
            else if(scenName.Contains("02"))
            {
                mapName = "WARMING UP";
            }
        }
        else
        {
            modeName = "TEAM BATTLE";

            var scenName = SceneManager.GetActiveScene().name;

            if (scenName.Contains("01"))
            {
                mapName = "DUNGEON";
            }
            else if (scenName.Contains("02"))
            {
                mapName = "WARMING UP";
            }
        }

        startMapNameObj.GetComponent<LFGameStartPanel>().SetModeMapName(modeName, mapName);

        // The banner stays up for this fixed delay before the battle-start effect fires and input
        // is released.
        yield return new WaitForSeconds(3.567f);

        if (matchGameEffect != null)
            matchGameEffect.ShowEffect(LFInGameUIMatchGameEffect.TYPE.BATTLESTART);

        // Unblocking only after the banner lets the player act once the intro has ended. It goes
        // through the LFChargeControlPanel view of the inherited inputControlPanel.
        LFChargeControlPanel chargeControlPanel = inputControlPanel as LFChargeControlPanel;
        chargeControlPanel.BlockInput(false);
        startMapNameObj.SetActive(false);
    }

    public override void GameStart()
    {
        base.GameStart();

        // Ends the start dim with its fade-out and unblocks input, the same unblock GameReadyGoCo
        // performs after its banner.
        startdim.EndDim();

        LFChargeControlPanel chargeControlPanel = inputControlPanel as LFChargeControlPanel;
        chargeControlPanel.BlockInput(false);
    }

    public virtual void OnLoadMap()
    {
        SetInputDelegate();
    }

    void SetInputDelegate()
    {
        // Wires the angle input, charge start/end and charge position callbacks; nothing is wired
        // if the panel is absent.
        if (inputControlPanel != null)
        {
            inputControlPanel.SetAngleDelegate(new LFInputControlPanel.InputAngleDelegate(OnPressAngleInput),
                                                new LFInputControlPanel.AttackChargeStatusDelegate(OnAttackChargeStatusChanged),
                                                new LFInputControlPanel.AttackCharageChangePosDelegate(OnAttackChargePositionChanged));
        }
    }

    void OnDestroy()
    {
        // Subclasses release their own delegates first; then the pool manager from Awake is
        // destroyed and the room is left by disconnecting.
        UnregistDelegate();

        if (null != PhotonObjectPoolManager.instance)
        {
            Destroy(PhotonObjectPoolManager.instance.gameObject);
        }
        if (PhotonNetwork.inRoom == true)
        {
            PhotonNetwork.Disconnect();
        }
    }

    protected virtual void UnregistDelegate()
    {
    }

    public void OnPressAngleInput(bool isInput, float angle)
    {
        // true with an angle moves the player through OnPressAngle; false means the stick was
        // released and goes to OnRelease.
        if (isInput)
        {
            OnPressAngle(angle);
        }
        else
        {
            OnRelease();
        }
    }

    void OnAttackChargeStatusChanged(bool isStart, Vector3 pos)
    {
        // ownerPlayer is filled lazily from GetCurTestPlayer and cached in the field; if no player
        // exists yet, the event is dropped.
        if(ownerPlayer == null)
        {
            ownerPlayer = LFGameManager.GetCurTestPlayer();
            if (ownerPlayer == null)
            {
                return;
            }
        }

        LFActorController controller = ownerPlayer.Controller;
        if (controller == null)
        {
            return;
        }

        // A start also anchors the shadow view at the touch position; later moves arrive through
        // OnAttackChargePositionChanged.
        if (isStart)
        {
            controller.OnStartCharge();
            ownerPlayer.View.shadowView.SetStartPos(pos);
        }
        else
        {
            controller.OnEndCharge();
        }
    }

    void OnAttackChargePositionChanged(Vector3 pos)
    {
        if (ownerPlayer == null)
        {
            ownerPlayer = LFGameManager.GetCurTestPlayer();
            if (ownerPlayer == null)
            {
                return;
            }
        }

        ownerPlayer.View.shadowView.SetChargePos(pos);
    }

    /// <summary>
    /// Cached only by the charge callbacks; the other handlers look the player up on every call.
    /// </summary>
    private LFPlayer ownerPlayer;

    public void ShowWarningPanel(int during, params object[] messageParam)
    {
        // Formats the first two entries of messageParam into the headline, so callers must pass at
        // least two; during is passed through to the panel.
        warningPanel.ShowWarning(string.Format("{0}초 후 {1}단계", messageParam[0], messageParam[1]), "맵 차단을 진행합니다!", during);
    }

    void OnPressAngle(float angle)
    {
        LFActorController controller = LFGameManager.GetCurTestPlayer().Controller;
        if (controller != null)
        {
            controller.Accel(angle);
        }
    }

    public void OnRelease()
    {
        // With control type 1, releasing the stick does not stop the player.
        if (LFDataManager.systemInfo.controltype == 1)
        {
            return;
        }

        // The local player must exist, but the controller that is stopped belongs to
        // GetCurTestPlayer.
        LFPlayer player = LFGameManager.Instance.ActorManager.GetMyPlayer();
        if (player == null)
        {
            return;
        }

        LFActorController controller = LFGameManager.GetCurTestPlayer().Controller;
        if (controller != null)
        {
            controller.Stop();
        }
    }

    public void OnClickSkill()
    {
		LFTutorialRule tutorialRule = LFGameManager.Instance.Rule as LFTutorialRule;
		if (tutorialRule != null && tutorialRule.IsGameStart == false)	// 게임 시작 전에는 스킬 사용을 막음
		{
			return;
		}

		// In watch mode the skill button cycles the spectated player instead of using a skill.
		if(LFGameManager.isWatchMode == true)
        {
			// OnNextWatchPlayer is asked again while it returns -2. A valid index whose player is
			// game over or a boss is turned into -2 so the search moves on. Any other value,
			// including other negatives, ends the loop and goes to OnSelectWatchPlayer. Example: a
			// return of 3 (a boss) followed by 5 (alive) selects 5.
			int next = -2;
            while(next == -2)
            {
                next = LFGameManager.Instance.OnNextWatchPlayer();

                if(next >= 0)
                {
                    var nextPlayer = LFGameManager.Instance.ActorManager.GetPlayerFromIndex(next);
                    if(nextPlayer.isGameOver || nextPlayer.isBoss == true)
                    {
                        next = -2;
                    }
                }
            }

            LFGameManager.Instance.OnSelectWatchPlayer(next);
            return;
        }

        var player = LFGameManager.GetCurTestPlayer();
        if (player == null)
        {
            return;
        }

        LFActorController controller = player.Controller;
        if (controller != null)
        {
            controller.SkillUse(0);
            // The click sound plays only when a controller exists, right after SkillUse(0).
            if (input.skillUseAudio != null)
            {
                input.skillUseAudio.Play();
            }
        }
    }

    public void OnMyPlayerDie()
    {
        LFGameManager.Instance.SetCameraGray(true);
    }

    public void OnFinishStartSprite(GameObject sprite)
    {
        sprite.SetActive(false);
    }

    public void GoMain()
    {
        LFGameManager.Instance.LoadingManager.LoadMainUIScene();
    }

    public void ShowKillUI(PunTeams.Team killerTeam, string killerName, string killerRace, PunTeams.Team dieTeam, string dieName, string dieRace)
    {
        killStatusPanel.ShowKill(killerTeam, killerName, killerRace, dieTeam, dieName, dieRace);
    }

    public virtual void ShowCard(int id)
    {
    }

    public virtual void ShowCard(int remainCount, string charName)
    {
        // Mixer levels change only while BGM is on: BGM goes to -3 and SFXMaster to -10 while the
        // card shows, and HideCard puts both back to 0.
        if (LFGameManager.Instance.GetBGMStatus() == true)
        {
            audioMixerGroup.audioMixer.SetFloat("BGM", -3);
            audioMixerGroup.audioMixer.SetFloat("SFXMaster", -10);
        }

        // The skill button is hidden for the card and shown again by HideCard.
        ShowInputSkillBtn(false);
    }

    public virtual void HideCard()
    {
        if (LFGameManager.Instance.GetBGMStatus() == true)
        {
            audioMixerGroup.audioMixer.SetFloat("BGM", 0);
            audioMixerGroup.audioMixer.SetFloat("SFXMaster", 0);
        }

        if (waitingPanel != null)
        {
            waitingPanel.gameObject.SetActive(false);
        }

        ShowInputSkillBtn(true);
    }

    public virtual void Win()
    {
    }

    public virtual void Lose()
    {
    }

    public void ShowInputSkillBtn(bool show)
    {
        if(input != null && input.skillBtn != null)
            input.skillBtn.SetActive(show);
    }

    public virtual void OnWatchModeStart()
    {
        // Watch mode shows the death effect and hides the skill button; the text object is shown
        // only if it is assigned.
        if (matchGameEffect != null)
            matchGameEffect.ShowEffect(LFInGameUIMatchGameEffect.TYPE.DEATH);

        ShowInputSkillBtn(false);

        if (watchModeTextObj != null)
        {
            watchModeTextObj.SetActive(true);
        }
    }

    public virtual void AddGUILog(string text)
    {

    }
    //target 월드포즈 myPos내 플레이어 월드포즈
    public virtual Vector3 CalculateFlagPosToScreenPos(Vector3 goalPos, Vector3 myPos)
    {
        // Vector3.zero means "no marker" and is returned in three cases: the rule has not started,
        // the goal is at the origin, or the goal already lies inside the corner rectangle.
        LFGameRule rule = LFGameManager.Instance.Rule;
        if (rule.IsGameStart == false)
        {
            return Vector3.zero;
        }
        //결과 UI 좌표
        Vector3 resultPos = Vector3.zero;
        //골 위치가 존재하지 않을 때
        if (goalPos == Vector3.zero)
        {
            return Vector3.zero;
        }

        //골 위치 스크린좌표로 변경 후 다시 월드좌표로 변경
        resultPos = NGUIMath.WorldToLocalPoint(goalPos, Camera.main, UICamera.mainCamera, null);
        // Depth is dropped so the rectangle check and the intersections work in the x/y plane
        // only.
        resultPos.z = 0;

        //골 위치가 카메라 모서리 안쪽에 있을 때
        if (resultPos.x < landRightTop.position.x &&
            resultPos.x > landLeftTop.position.x &&
            resultPos.y < landRightTop.position.y &&
            resultPos.y > landRightBottom.position.y)
        {
            // The bounds are strict, so a goal exactly on an edge counts as outside.
            return Vector3.zero;
        }

        //나와 목표와의 선분이 카메라 모서리 선분들과 교차하는지 확인할 것.
        //만약 교차 했다면 교차 지점을 타겟 UI 위치로 보냄

        Vector3 intersectPos;
        // The player's position goes through the same conversion, so the player-to-goal segment
        // and the corner edges share one space.
        myPos = myPos = NGUIMath.WorldToLocalPoint(myPos, Camera.main, UICamera.mainCamera, null);

        // Edges are tried left, right, top, bottom, and the first edge the player-to-goal segment
        // crosses gives the marker point. If no edge is crossed, the converted goal point itself
        // is returned.
        bool result = false;
        //좌측 카메라 모서리
        result = GetIntersectPoint(myPos, resultPos, landLeftTop.position, landLeftBottom.position, out intersectPos);
        if (result == true)
        {
            return intersectPos;
        }

        //우측 카메라 모서리
        result = GetIntersectPoint(myPos, resultPos, landRightTop.position, landRightBottom.position, out intersectPos);
        if (result == true)
        {
            return intersectPos;
        }

        //윗쪽 카메라 모서리
        result = GetIntersectPoint(myPos, resultPos, landLeftTop.position, landRightTop.position, out intersectPos);
        if (result == true)
        {
            return intersectPos;
        }

        //아랫쪽 카메라 모서리
        result = GetIntersectPoint(myPos, resultPos, landLeftBottom.position, landRightBottom.position, out intersectPos);
        if (result == true)
        {
            return intersectPos;
        }

        return resultPos;
    }

    /// <summary>
    /// Where segment a1-a2 crosses segment b1-b2 on the screen plane (x, y), with z set to 0.
    /// Parallel segments never cross.
    /// </summary>
    protected bool GetIntersectPoint(Vector3 a1, Vector3 a2, Vector3 b1, Vector3 b2, out Vector3 intersectPos)
    {
        // intersectPos stays zero whenever false is returned.
        intersectPos = Vector3.zero;

        float adx = a2.x - a1.x;
        float ady = a2.y - a1.y;
        float bdx = b2.x - b1.x;
        float bdy = b2.y - b1.y;

        // denom is the 2D cross product of the two directions; it is zero when they are parallel
        // or when either segment has zero length.
        float denom = adx * bdy - ady * bdx;
        if (denom == 0f)
        {
            return false;
        }

        float cx = b1.x - a1.x;
        float cy = b1.y - a1.y;
        // t is the fraction along a1-a2 and u the fraction along b1-b2; both must lie within 0..1,
        // ends included, for the segments themselves to meet. Example: a1=(0,0), a2=(4,0),
        // b1=(2,-1), b2=(2,1) give denom 8, t=0.5, u=0.5 and the point (2,0).
        float t = (cx * bdy - cy * bdx) / denom;
        float u = (cx * ady - cy * adx) / denom;
        if (t < 0f || t > 1f || u < 0f || u > 1f)
        {
            return false;
        }

        intersectPos = new Vector3(a1.x + adx * t, a1.y + ady * t, 0f);
        return true;
    }

    public virtual void OnDamagedMine(int damage)
    {
        // Ignored when no damage UI is assigned.
        if (damageUIMine)
        {
            damageUIMine.OnDamage(damage);
        }
    }

    protected virtual void Update()
    {
        // F9 toggles runInBackground. With it off, OnApplicationPause reacts to pausing, which the
        // log reports as sleep mode test ON.
        if (Input.GetKeyDown(KeyCode.F9))
        {
            Application.runInBackground = !Application.runInBackground;
            Debug.LogError("Sleep Mode Test " + (Application.runInBackground == false ? "ON" : "OFF"));
        }

        // M, N and B are test keys that act on the local player: an Offence effect, a Stun status,
        // and an effect spawned at the player's position.
        if (Input.GetKeyDown(KeyCode.M))
        {
            var myPlayer = LFGameManager.Instance.ActorManager.GetMyPlayer();
            myPlayer.statusEffectManager.GetEffect(PlayerEffect.Offence, 3);
        }

        if (Input.GetKeyDown(KeyCode.N))
        {
            var myPlayer = LFGameManager.Instance.ActorManager.GetMyPlayer();
            myPlayer.statusEffectManager.ApplyStatus(PlayerStatus.Stun, 3);
        }

        if(Input.GetKeyDown(KeyCode.B))
        {
            var myPlayer = LFGameManager.Instance.ActorManager.GetMyPlayer();
            Vector3 pos = myPlayer.transform.position;

            GameObject miyoActiveEffect
                = LFGameManager.EffectPrefabs.CreateGameObject("MIYO/eft_character_my_active_fire", Vector3.zero, Vector3.zero, 0.0f);
            LFEffectResourceRoot effectResourceRoot = miyoActiveEffect.GetComponent<LFEffectResourceRoot>();
            // The effect is created at the origin, set to remove itself and then moved to the
            // player; the capsule collider is added only when the skill component is present.
            effectResourceRoot.SetSelfDelete(5);
            effectResourceRoot.ChangePosition(myPlayer.transform.position);
            effectResourceRoot.CheckAndSetEnemyEffect(myPlayer);
            LFWideAttackZoneMIYOSkill skillEffect = Util.GetOrAddComponent<LFWideAttackZoneMIYOSkill>(miyoActiveEffect.gameObject);
            if (skillEffect)
            {
                skillEffect.StartEffect(myPlayer, pos, true);
                effectResourceRoot.AddCapsuleCollider(4);
            }
        }
    }

    protected void OnApplicationPause(bool pause)
    {
        // While running in the background the pause callback returns early, so sleep mode is not
        // toggled.
        if(Application.runInBackground == true)// F9 누르면 테스트 가능
        {
            return;
        }

        if (pause)
        {
            Debug.LogError("OnApplicationPause : true");
            LFGameManager.Instance.SleepModeActive(true);
        }
        else
        {
            // On resume, the queued outgoing and incoming Photon command counts are logged before
            // sleep mode is turned off.
            Debug.LogError("OnApplicationPause : false :"+ PhotonNetwork.networkingPeer.QueuedOutgoingCommands+":"+ PhotonNetwork.networkingPeer.QueuedIncomingCommands);
            LFGameManager.Instance.SleepModeActive(false);
        }
    }

    public void ShowGameEndEffect(int endType)
    {
        // 0 shows the match-over effect and 1 shows time-up; any other value shows nothing.
        if (endType == 0)
        {
            matchGameEffect.ShowEffect(LFInGameUIMatchGameEffect.TYPE.MATCHOVER);
        }
        else if (endType == 1)
        {
            matchGameEffect.ShowEffect(LFInGameUIMatchGameEffect.TYPE.TIMEUP);
        }
    }

    public void ShowGameEndCountDownEffect()
    {
        matchGameEffect.ShowEffect(LFInGameUIMatchGameEffect.TYPE.COUNTDOWN);
    }

    public void OnClickMovieSkip()
    {
        // In a room, the skip is sent over the network with the local player ID; offline, the skip
        // is applied directly.
        if (PhotonNetwork.inRoom == true)
        {
            if (PhotonNetwork.player != null)
            {
                Singleton<LFNetworkManager>.Instance.SendMovieSkip(PhotonNetwork.player.ID);
            }
        }
        else
        {
            RecvMovieSkip();
        }
    }

    public void RecvMovieSkip()
    {
        if (videoPlayer != null)
        {
            // Stopping the player and setting videoSkip lets GameReadyGoCo leave its wait loops on
            // the next frame.
            videoPlayer.Stop();
            videoSkip = true;
        }
    }
}
