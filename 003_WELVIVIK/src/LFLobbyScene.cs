/*
 * Runs the lobby scene. Awake publishes the component as the static instance, makes sure a Photon
 * object pool exists, and sets up popups and Photon debug GUIs from system info. GameReadyGo
 * starts the dim and the camera intro, opens character select and starts the game; the camera
 * callback EndCameraAnimation ends the dim. After OnLoadMap wires the control panel, angle and
 * charge input is passed to the current test player's controller. OnApplicationPause switches the
 * game manager's sleep mode, but only when the app is not running in the background, which F9
 * toggles in Update.
 */
using UnityEngine;
using UnityEngine.UI;
using LFDefine;

public class LFLobbyScene : LFScene
{
	LFInputPanel input;

	public GameObject inputPanel;

	public LFLobbyCharSelectPopup charSelectPopup;

	public LFLobbyEIconSelectPopup eIconSelectPopup;
	
	public LFGameStartDim startdim;

	public LFLobbyPanel lobbyPanel;

	public LFPanelCharacter panelCharacter;	
	
	LFPlayer ownerPlayer;

    protected bool isSleepDisconnect;

    public static LFLobbyScene instance = null;

    protected void Awake()
	{
		// SceneManager 통한 Scene 생성에서도 전역에서 접근 가능하게 하기 위해 singleton 으로 사용.
		instance = this;
		// The pool object is created only when no pool instance exists, and DontDestroyOnLoad
		// keeps it alive across later scene loads.
		if (null == PhotonObjectPoolManager.instance)
		{
			GameObject poolObj = new GameObject();
			poolObj.name = "PhotonPoolManager";
			Util.GetOrAddComponent<PhotonObjectPoolManager>(poolObj);
			DontDestroyOnLoad(poolObj);
		}

		// The input panel is hidden when inputtest is set, but its LFInputPanel is still fetched
		// because OnClickSkill reads its skillUseAudio.
		inputPanel.SetActive(!LFDataManager.systemInfo.inputtest);
		input = inputPanel.GetComponent<LFInputPanel>();
		
		if(null != charSelectPopup)
		{
			charSelectPopup.Init();
		}

		if(null != eIconSelectPopup)
		{
			eIconSelectPopup.Init();
		}

		if(null != startdim)
		{
			startdim.Init();
		}
				
		// Each debug GUI that is present on the main camera is switched on or off by photonDebug;
		// a missing component is skipped.
		PhotonLagSimulationGui photonLagGUI = Camera.main.GetComponent<PhotonLagSimulationGui>();
		PhotonStatsGui photonInfoGUI = Camera.main.GetComponent<PhotonStatsGui>();
		if(photonLagGUI)
		{
			photonLagGUI.enabled = LFDataManager.systemInfo.photonDebug;
		}
		if(photonInfoGUI)
		{
			photonInfoGUI.enabled = LFDataManager.systemInfo.photonDebug;
		}

		LFCommonPopup.InitPopup(gameObject);

	    isSleepDisconnect = false;

        LFGameManager.Resource.ChangeFont();
    }

	protected void Start()
	{
		LFBGM.Play("RM_UI_Game_lobby", true, true);
	}

	public override void GameReadyGo()
	{
		// The dim starts before the camera animation because EndCameraAnimation, handed to the
		// camera as its callback, is what ends it.
		if(null != startdim)
		{
			startdim.StartDim(LFGameStartDim.DimType.StartDim);
		}

		//스타터설정
		LFCameraFollow2D cam = Camera.main.GetComponent<LFCameraFollow2D>();			
		if(null != cam)
		{				
			cam.StartGameAnimation(EndCameraAnimation, false, true);
		}
		
		//캐릭터 선택 팝업
		OpenCharacterSelect(true);
		
		lobbyPanel.RefreshCharSlot();
		
		LFGameManager.Instance.GameStart();
	}

	/// <summary>
	/// Refreshing the slots lets a player who left vanish from the lobby character slots.
	/// </summary>
	public override void OnPhotonPlayerDisconnected(PhotonPlayer player)
	{
		lobbyPanel.RefreshCharSlot();
	} 
	
	public void EndCameraAnimation()
	{		
		//시작화면
		if(null != startdim)
		{
			startdim.EndDim();
		}
	}
	
	public void OnLoadMap()
	{	
		// Until this runs, angle and charge input from the control panel never reaches this
		// scene's handlers.
		SetInputDelegate();
	}

	void SetInputDelegate()
	{
		// inputControlPanel is not declared in this class, so it comes from LFScene; when it is
		// null, nothing is wired.
		if (inputControlPanel != null)
		{
			inputControlPanel.SetAngleDelegate(OnPressAngleInput, OnAttackChargeStatusChanged, OnAttackChargePositionChanged);
		}
	}

	public override void GameStart()
	{
		// The control panel is treated as an LFChargeControlPanel so that its input can be
		// unblocked when the game starts.
		var chargeInput = inputControlPanel as LFChargeControlPanel;
		chargeInput.BlockInput(false);
	}
	
	/// <summary>
	/// Blur follows bOpen. Opening also sets up panelCharacter with this scene's input panel. The
	/// lobby UI's character-select state is set to the opposite of bOpen, so closing only removes
	/// the blur and flips the lobby UI.
	/// </summary>
	public void OpenCharacterSelect(bool bOpen)
	{
		LFCameraFollow2D cam = Camera.main.GetComponent<LFCameraFollow2D>();			
		if(null != cam)
		{				
			cam.SetBlur(bOpen);
		}
		
		//캐릭터 팝업 on
		if(bOpen)
		{
			panelCharacter.onOpen();
			panelCharacter.setupLFPanelCharacter(inputPanel);
		}
		
		//로비 UI
		lobbyPanel.UpdateCharacterSelect(!bOpen);
	}

	public void UpdateUserStatus(PhotonPlayer player, LFLobby_UserStatus userStatus)
	{
		lobbyPanel.UpdateUserStatus(player, userStatus);
	}

	public void UpdateUserCharacter(PhotonPlayer player, string costumeCode)
	{
		lobbyPanel.UpdateUserCharacter(player, costumeCode);
	}

	/// <summary>
	/// A press accelerates the current test player at the given angle; a release goes through
	/// OnRelease, which may stop it.
	/// </summary>
	public void OnPressAngleInput(bool bpress, float angle)
	{		
		if (bpress)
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
		// The owner is cached on first use from GetCurTestPlayer; while there is none, the event
		// is dropped.
		if (!ownerPlayer)
		{
			ownerPlayer = LFGameManager.GetCurTestPlayer();
			if (!ownerPlayer)
			{
				return;
			}
		}

		LFActorController controller = ownerPlayer.Controller;
		if (controller == null)
		{
			return;
		}

		if (isStart)
		{
			controller.OnStartCharge();
			// A charge start also gives the shadow view its start position; a charge end only ends
			// the controller's charge.
			ownerPlayer.View.shadowView.SetStartPos(pos);
		}
		else
		{
			controller.OnEndCharge();
		}
	}

	void OnAttackChargePositionChanged(Vector3 pos)
	{
		// This reads ownerPlayer as cached by OnAttackChargeStatusChanged, so a charge-start event
		// is expected before any position update.
		ownerPlayer.View.shadowView.SetChargePos(pos);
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
		// With control type Two, releasing does nothing and the player keeps moving.
		if (LFDataManager.systemInfo.controltype == (int)LFControlType.Two)
		{
			return;
		}
		
		// No stop is sent while the actor manager has no own player.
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
		LFPlayer player = LFGameManager.GetCurTestPlayer();
		if (player == null)
		{
			return;
		}
		
		LFActorController controller = player.Controller;
		if (controller != null)
		{
			// The skill is always slot 0, and the sound plays only when a controller took the
			// command.
			controller.SkillUse(0);
			
			if (input.skillUseAudio != null)
			{
				input.skillUseAudio.Play();
			}
		}
	}

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.F9))
        {
            // The log says ON when runInBackground turns false, the only state in which
            // OnApplicationPause goes on to switch sleep mode.
            Application.runInBackground = !Application.runInBackground;
            Debug.LogError("Sleep Mode Test " + (!Application.runInBackground ? "ON" : "OFF"));
        }
    }

    protected void OnApplicationPause(bool pause)
    {
        // When running in the background, pause events are ignored and sleep mode is not switched.
        if (Application.runInBackground == true)
        {
            return;
        }

        if (pause)
        {
            Debug.LogError("OnApplicationPause : true : " + Time.deltaTime);

            LFGameManager.Instance.SleepModeActive(true);
        }
        else
        {
            // On resume, the logged values are the Photon peer's queued outgoing and incoming
            // command counts and the frame delta.
            Debug.LogError("OnApplicationPause : false :" + PhotonNetwork.networkingPeer.QueuedOutgoingCommands + ":" + PhotonNetwork.networkingPeer.QueuedIncomingCommands + ":" + Time.deltaTime);

            LFGameManager.Instance.SleepModeActive(false);
        }
    }
}
