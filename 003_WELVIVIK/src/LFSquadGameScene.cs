/*
 * Team-battle HUD scene. Each frame it shows both team scores and the remaining time from the
 * rule, and it keeps one character slot per player in charSlotDic, keyed by player ID. The rule
 * becomes available in GameReadyGo. OnLoadMap subscribes SetTeamBattlePlayer and OnTimeEvent to
 * the rule's events, so slots fill as player status reports arrive, and HP changes refresh a slot
 * through OnChangeHp.
 */
using UnityEngine;
using System.Collections.Generic;

public class LFSquadGameScene : LFGameScene {

	LFSquadRule rule;
	public LFSquadUITeamPointInfo blueTeamInfo;
	public LFSquadUITeamPointInfo redTeamInfo;
	public LFSquidUITimeInfo     timeInfo;
	public GameObject			charList;

	List<GameObject>            uiCharSlotList = new List<GameObject>();
	Dictionary<int, InGameCharSlot> charSlotDic = new Dictionary<int, InGameCharSlot>();
	LFPlayer myPlayer;
	bool myPlayerAdd = false;
	bool blueConquest = true;
	bool redConquest = true;
	public int ourTeamCount = 0;
	public int otherTeamCount = 0;

	// Use this for initialization
	protected override void Awake() {
		// Slots are found by name as CharSlot_0, CharSlot_1 and so on up to the child count, and
		// start hidden; the gauges start with a 20-point cap until GameReadyGo sets the rule's
		// maximum.
		base.Awake ();

		//리스트 세팅
		for (int i = 0; i < charList.transform.childCount; ++i) {
			Transform tr = charList.transform.Find ("CharSlot_" + i);
			tr.gameObject.SetActive (false);
			uiCharSlotList.Add (tr.gameObject);
		}
		blueTeamInfo.Init (20);
		redTeamInfo.Init (20);
		
		SetMyTeamGauge (0);
		SetEnemyTeamGauge (0);
	}

	protected override void Update() {
		base.Update();

		// Nothing updates until GameReadyGo has set rule. Before the start only the timer moves;
		// once the game has started or ended, the gauges follow the rule's points too.
		if (rule == null) {
			return;
		}

		if(myPlayer == null) {
			myPlayer = LFGameManager.Instance.ActorManager.GetMyPlayer();
		}

		if (LFGameManager.Instance.isGameStart == false && LFGameManager.Instance.isGameEnd == false) {
			SetGameTime(rule.GetRemainTime());
		} else {
			SetMyTeamGauge(rule.GetMyTeamPoint());
			SetEnemyTeamGauge(rule.GetOtherTeamPoint());
			SetGameTime(rule.GetRemainTime());
		}
	}

	public override void GameReadyGo() {
		base.GameReadyGo ();

		LFBGM.Play("RM_IN_team_battle_Normal", true, true);

		rule = LFGameManager.Instance.Rule as LFSquadRule;

		LFPlayer player = LFGameManager.Instance.ActorManager.GetMyPlayer();
		string myBase = "teambattlebase";
		string enemyBase = myBase;
		
		if(player == null) {
			myBase += "A";
			enemyBase += "B";
		} else if (player.team == PunTeams.Team.A) {
			myBase += "A";
			enemyBase += "B";
		} else if (player.team == PunTeams.Team.B) {
			myBase += "B";
			enemyBase += "A";
		}

		blueTeamInfo.Init (rule.MAXGAINPOINT);
		redTeamInfo.Init (rule.MAXGAINPOINT);
		
		
		SetMyTeamGauge (0);
		SetEnemyTeamGauge (0);
	}

	public override void GameStart(){
		base.GameStart ();

		LFGameManager.Instance.Rule.RefreshPlayerStatus ();
	}

	/// <summary>
	/// Assigns fixed HUD slots: the local player uses slot 0, teammates 1 and 2 in call order, and
	/// opponents 3 to 5, so the second opponent call gets 3+1 = 4. The index is used only when the
	/// player has no slot yet.
	/// </summary>
	void SetTeamBattlePlayer(int num, string costumeCode, bool isDie, PunTeams.Team team, int playerId) {
		LFPlayer myPlayer = LFGameManager.Instance.ActorManager.GetMyPlayer();
		bool isOurTeam = myPlayer.team == team;

		LFDBcostume costumeData = LFMasterData.Instance.costumeData[costumeCode];
		
		LFPlayer player = LFGameManager.Instance.ActorManager.GetPlayerById(playerId);
		if (player == null)
			return;

		bool isMyPlayer = myPlayer.playerID == playerId;
		
		InGameCharSlot.SlotType slotType = InGameCharSlot.SlotType.MY;
		int slotIdx = 0;
		
		if (isMyPlayer) {
			myPlayerAdd = true;
		} else if (isOurTeam) {
			slotType = InGameCharSlot.SlotType.OURTEAM;
			slotIdx = ourTeamCount+1;
			ourTeamCount++;
		} else {
			slotType = InGameCharSlot.SlotType.OTHERTEAM;
			slotIdx = 3+otherTeamCount;
			otherTeamCount++;
		}
		
		InGameCharSlot slot = null;
		
		if (charSlotDic.TryGetValue(player.ID, out slot) == false) {
			Debug.Log("Add Player Slot :" + player.ID + ":" + player.name + ":" + slotIdx +
			          ":" + ourTeamCount + ":" + otherTeamCount);
			slot = new InGameCharSlot();
			slot.Init(uiCharSlotList[slotIdx]);
			charSlotDic.Add(player.ID, slot);
			
			// Removing before adding keeps this scene's handler from being attached twice to the
			// same player.
			player.onChangeHp -= OnChangeHp;
			player.onChangeHp += OnChangeHp;
		}
		
		slot.SetSlotData(player, slotType);
	}

	/// <summary>
	/// Moves the slot from the departed player's ID to the replacing player's ID, keeps its slot
	/// type, and hooks HP updates to the new player.
	/// </summary>
	public override void ChangePlayerToAI(int oldPlayerID, LFPlayer player) {

		InGameCharSlot slot = null;
		if (charSlotDic.TryGetValue(oldPlayerID, out slot)) {
			charSlotDic.Remove(oldPlayerID);
			charSlotDic.Add(player.ID, slot);
			slot.SetSlotData(player, slot.slotType);
			player.onChangeHp -= OnChangeHp;
			player.onChangeHp += OnChangeHp;
		}

	}

	/// <summary>
	/// The id argument is not read; the card shows the local player's costume with a remaining
	/// count of 0.
	/// </summary>
	public override void ShowCard(int id) {
		ShowCard (0, LFGameManager.Instance.ActorManager.GetMyPlayer().actorCostumeCode);
	}

	public override void ShowCard(int remainCount, string charName) {
		base.ShowCard (remainCount, charName);

		// revivedelay from the teambattle_01 entry is scaled by 0.001, so 5000 gives a 5.0 second
		// countdown.
		float respawnTime = LFMasterData.Instance.teambattleData["teambattle_01"].revivedelay * 0.001f;
		waitingPanel.ShowNextCharacter (charName, respawnTime);
	}

	/// <summary>
	/// Ignores hp and delta and redraws the slot from the player's current state.
	/// </summary>
	void OnChangeHp(int playerId, int hp, int delta) {
		LFPlayer player = LFGameManager.Instance.ActorManager.GetPlayer(playerId);

		if (player == null)
			return;

		InGameCharSlot slot;
		if (charSlotDic.TryGetValue(playerId, out slot)) {
			slot.UpdateSlotInfo(player, 0);
		}
	}

	void SetMyTeamGauge(int value) {
		if (blueTeamInfo != null) {
			blueTeamInfo.RefreshTeamPoint(value);
		}
	}
	
	void SetEnemyTeamGauge(int value) {
		if (redTeamInfo != null) {
			redTeamInfo.RefreshTeamPoint(value);
		}
	}

	void SetGameTime(float time) {
		if (timeInfo != null) {
			timeInfo.RefreshTime(time);
		}
	}

	public override void FinishGame(PunTeams.Team winTeam) {
		base.FinishGame (winTeam);

		// Hides the card now and again one second later, through the name-based Invoke of
		// GameFinish.
		HideCard ();
		this.Invoke ("GameFinish", 1f);
	}

	void GameFinish() {
		HideCard ();
	}

	public override void OnLoadMap() {
		base.OnLoadMap ();

		LFGameManager.Instance.Rule.onChangeTeamBattlePlayerStatus += SetTeamBattlePlayer;

		LFGameManager.Instance.Rule.onTimeEvent += OnTimeEvent;
	}

	void OnTimeEvent(LFGameTimeEvent timeEvent, object[] param) {
		if (timeEvent == LFGameTimeEvent.SuddenDeath) {
			LFBGM.Play("RM_IN_team_battle_Suddendeath", true, true);
		}
	}

	protected override void UnregistDelegate() {
		base.UnregistDelegate ();

		// Guards against the manager or rule being gone during teardown.
		if (LFGameManager.Instance != null && LFGameManager.Instance.Rule != null) {
			LFGameManager.Instance.Rule.onChangeTeamBattlePlayerStatus -= SetTeamBattlePlayer;
		}
	}

}
