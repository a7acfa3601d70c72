/*
 * Drives the lobby screen. Awake finds the UI by fixed child paths and chooses the character slot
 * list for the current game mode. Update counts down 60 seconds once the rule reports the game
 * started, then asks the lobby rule to start. RefreshCharSlot rebuilds slot assignments from the
 * Photon player list, and status and costume updates reach slots by player ID. The local player's
 * race drives the four-entry emotion picker. Ready and character-select clicks depend on the last
 * status received for the local player. Item equips are mirrored into Photon player properties.
 */
using UnityEngine;
using System.Collections.Generic;

public class LFLobbyPanel : MonoBehaviour 
{
	/// <summary>
	/// Countdown length in seconds; the highlight on the ready button appears once more than 10 of
	/// them have passed.
	/// </summary>
	private const float LIMIT_TIME = 60.0f;

	private GameObject topMenu;
	private GameObject bottomMenu;
	

	private Transform curCharList;
	private GameObject storyCharList;
	private GameObject survivalCharList;
	private GameObject teamBattleCharList;

	private GameObject buffList;

	private UILabel timeLabel;
	
	private GameObject readyBtnOn;
	private GameObject readyBtnOff;
	private GameObject selectBtnOff;

	private GameObject teamBattleVS;

	private GameObject emotionList;
	private UISprite emotionListBG;
	private UIGrid emotionGrid;
	private GameObject emotionBtnItem;
	private UISprite emotionBtnIcon;

	/// <summary>
	/// Slot objects in CharSlot_N order; the index computed in AddCharSlot is a position in this
	/// list.
	/// </summary>
	private List<GameObject> uiCharSlotList = new List<GameObject>();
	/// <summary>
	/// Keyed by Photon player ID and rebuilt on every RefreshCharSlot; players who got no slot have
	/// no entry, so their later updates are ignored.
	/// </summary>
	private Dictionary<int, InGameCharSlot> charSlotDic = new Dictionary<int, InGameCharSlot>();
	
	private float remainTime = 0.0f;
	private LFLobby_UserStatus myStatus;
	/// <summary>
	/// Set once the local player is placed during a refresh; teammates listed before the local
	/// player get one higher index to keep slot 0 for it.
	/// </summary>
	private bool myPlayerAdd = false;


	private GameObject notiObj;

	
	void Awake()
	{
		topMenu = transform.Find("TopMenu").gameObject;
		{
			storyCharList = topMenu.transform.Find("TopLeft/StoryCharList").gameObject;
			storyCharList.SetActive(false);
			survivalCharList = topMenu.transform.Find("TopLeft/SurvivalCharList").gameObject;
			survivalCharList.SetActive(false);
			teamBattleCharList = topMenu.transform.Find("TopLeft/TeamBattleCharList").gameObject;
			teamBattleCharList.SetActive(false);
			teamBattleVS = teamBattleCharList.transform.Find("VS").gameObject;
			teamBattleVS.SetActive(false);

			buffList = topMenu.transform.Find("TopRight/BuffList").gameObject;
			buffList.SetActive(false);

			// Squad shares the team battle list and its VS marker; only Story shows the buff list
			// and sets up item buttons.
			switch(Singleton<LFMatchMakingManager>.Instance.curGameMode)
			{
				case LFGameManager.GameMode.Story:
					{
						curCharList = storyCharList.transform;
						buffList.SetActive(true);
						
						//로비에 표시되는 아이템 갯수현황
						InitLobbyItems(buffList);
					}
					break;

				case LFGameManager.GameMode.Survival:
					{
						curCharList = survivalCharList.transform;
					}
					break;

				case LFGameManager.GameMode.TeamBattle:
					{
						curCharList = teamBattleCharList.transform;
						teamBattleVS.SetActive(true);
					}
					break;

				case LFGameManager.GameMode.Squad:
					{
						curCharList = teamBattleCharList.transform;
						teamBattleVS.SetActive(true);
					}
					break;
			}

			curCharList.gameObject.SetActive(true);

			// Slots are found by name CharSlot_0 up to childCount - 1, so non-slot children such
			// as VS just add names that are not found and are skipped.
			for (int i = 0; i < curCharList.transform.childCount; ++i)
			{
				Transform child = curCharList.transform.Find("CharSlot_" + i);
				if (child == null)
					continue;

				child.gameObject.SetActive(false);
				uiCharSlotList.Add(child.gameObject);
			}
			
			timeLabel = transform.Find("TopRight/Time/Label").GetComponent<UILabel>();
		}

		bottomMenu = transform.Find("BottomMenu").gameObject;
		{
			readyBtnOn = bottomMenu.transform.Find("Ready_btn/Ready_on").gameObject;
			readyBtnOn.SetActive(false);
			readyBtnOff = bottomMenu.transform.Find("Ready_btn/Ready_off").gameObject;
			
			selectBtnOff = bottomMenu.transform.Find("CharSelect_btn/Select_off").gameObject;
			selectBtnOff.SetActive(false);
	
			emotionBtnIcon = bottomMenu.transform.Find("Emotion_btn/btnIcon").GetComponent<UISprite>();
			emotionList = bottomMenu.transform.Find("EmotionList").gameObject;
			emotionListBG = emotionList.GetComponent<UISprite>();
			emotionGrid = emotionList.transform.Find("Grid").GetComponent<UIGrid>();
			emotionBtnItem = emotionList.transform.Find("Emotion_Item").gameObject;
			emotionBtnItem.SetActive(false);
		}
		notiObj = bottomMenu.transform.Find("Ready_btn/Ready_off/btn_eft").gameObject;
		notiObj.SetActive(false);
	}

	void Start()
	{
		remainTime = LIMIT_TIME;
	}
	
	void Update()
	{
		// The countdown stays frozen until the rule reports the game started.
		if(!LFGameManager.Instance.Rule.IsGameStart)
			return;

		if(remainTime > 0.0f)
		{
			remainTime -= Time.smoothDeltaTime;
			// Elapsed time is LIMIT_TIME - remainTime, e.g. remainTime 49.5 means 10.5 seconds
			// passed and the highlight turns on; nothing here turns it off.
			if ((LIMIT_TIME - remainTime) > 10.0f) {
				notiObj.SetActiveSafe(true);
			}
		}
		else
		{
			// Once time is up, remainTime stays at 0 and SendStartGame is called on every frame
			// that reaches this branch.
			remainTime = 0;
			
			LFLobbyRule rule = LFGameManager.Instance.Rule as LFLobbyRule;
			if(rule != null)
				rule.SendStartGame();
		}
		
		// The "00" format rounds the float, e.g. 9.6 displays as "10".
		timeLabel.text = string.Format("{0:00}", remainTime);
	}

	public void RefreshCharSlot()
	{
		charSlotDic.Clear();
		myPlayerAdd = false;

		for (int i = 0; i < uiCharSlotList.Count; i++)
		{
			uiCharSlotList[i].gameObject.SetActive(false);
		}

		int otherCount = 0;
		// otherCount is passed before it is incremented, so each player sees how many
		// earlier-listed players are on a different team from the local player.
		for (int i = 0; i < PhotonNetwork.playerList.Length; i++)
		{
			AddCharSlot(PhotonNetwork.playerList[i], otherCount);
			if(TeamExtensions.GetTeam(PhotonNetwork.playerList[i]) != TeamExtensions.GetTeam(PhotonNetwork.player))
				otherCount++;
		}
	}

	/// <summary>
	/// Slot 0 is for the local player, and players counted as own-side fill 1, 2 and so on in list
	/// order. In team modes opponents start at slot 3. Example list [A enemy, Me, B teammate]: A
	/// goes to 3 + 0 = 3, Me to 0, and B to Count 2 - otherCount 1 = 1.
	/// </summary>
	public void AddCharSlot(PhotonPlayer player, int otherCount)
	{
		InGameCharSlot.SlotType type = InGameCharSlot.SlotType.MY;
		int index = 0;
		if(player.ID == PhotonNetwork.player.ID)
		{
			myPlayerAdd = true;
			
			// The character code is the part of the costume code before the first underscore; the
			// emotion picker is rebuilt for it.
			var costumecode = LFExtensionMethods.PhotonPlayerExtensionMethods.GetProperty<string>(player, "costumecode");
			var charactercode = costumecode.Split('_')[0];
			CreateEmotionList(charactercode);
		}
		else
		{
			switch (Singleton<LFMatchMakingManager>.Instance.curGameMode)
			{
				case LFGameManager.GameMode.Survival:
					{
						type = InGameCharSlot.SlotType.OTHERTEAM;
						index = myPlayerAdd ? charSlotDic.Count - otherCount : charSlotDic.Count - otherCount + 1;
						break;
					}
					
				case LFGameManager.GameMode.TeamBattle:
				case LFGameManager.GameMode.Squad:
					{
						if(TeamExtensions.GetTeam(player) != PunTeams.Team.none && 
							TeamExtensions.GetTeam(player) == TeamExtensions.GetTeam(PhotonNetwork.player))
						{
							type = InGameCharSlot.SlotType.OURTEAM;
							index = myPlayerAdd ? charSlotDic.Count - otherCount : charSlotDic.Count - otherCount + 1;
						}
						else
						{
							type = InGameCharSlot.SlotType.OTHERTEAM;
							index = 3 + otherCount;
						}

						break;
					}

				case LFGameManager.GameMode.Story:
					{
						type = InGameCharSlot.SlotType.OURTEAM;
						index = myPlayerAdd ? charSlotDic.Count - otherCount : charSlotDic.Count - otherCount + 1;
						break;
					}
			}
		}

		// Players whose index falls past the available slots get no slot and no dictionary entry.
		if(index >= uiCharSlotList.Count)
			return;

		var slot = new InGameCharSlot();
		slot.Init(uiCharSlotList[index]);
		slot.SetSlotData(player, type);

		charSlotDic.Add(player.ID, slot);
	}

	public void UpdateCharacterSelect(bool bShow)
	{
		topMenu.SetActive(bShow);
		bottomMenu.SetActive(bShow);
	}

	public void UpdateUserStatus(PhotonPlayer player, LFLobby_UserStatus userStatus)
	{
		LFPlayer pLFPlayer = LFGameManager.Instance.ActorManager.GetMyPlayer();
		if(pLFPlayer == null)
		{
			readyBtnOn.SetActive(false);
			readyBtnOff.SetActive(false);
			selectBtnOff.SetActive(false);
			return;
		}
		
		// The local player is matched by nickname against the local LFPlayer's user name, not by
		// ID.
		if(pLFPlayer.userName == player.NickName)
		{
			if(userStatus.playerStatus == (int)LFLobbyPlayerData.UserLobbyStatus.READY)
			{
				readyBtnOn.SetActive(true);
				readyBtnOff.SetActive(false);
				selectBtnOff.SetActive(true);
			}
			else
			{
				readyBtnOn.SetActive(false);
				readyBtnOff.SetActive(true);
				selectBtnOff.SetActive(false);
			}
			

			// Stored so OnClickReady can toggle from it and OnClickCharSelect can block changes
			// while ready.
			myStatus = userStatus;
		}

		InGameCharSlot slotInfo = null;
		if (charSlotDic.TryGetValue(player.ID, out slotInfo))
		{
			slotInfo.UpdateStaus((LFLobbyPlayerData.UserLobbyStatus)userStatus.playerStatus);
		}
	}

	public void UpdateUserCharacter(PhotonPlayer player, string costumeCode)
	{
		InGameCharSlot slotInfo = null;
		if (charSlotDic.TryGetValue(player.ID, out slotInfo))
		{
			// The race code is the part of the costume code before the first underscore.
			string raceCode = costumeCode.Substring(0, costumeCode.IndexOf("_"));

			slotInfo.UpdateThumbnail(raceCode);
		}

		LFPlayer pLFPlayer = LFGameManager.Instance.ActorManager.GetMyPlayer();
		if(null != pLFPlayer && pLFPlayer.userName == player.NickName)
		{
			// The picker is refreshed from the local LFPlayer's race data rather than from the
			// costume code passed in.
			UpdateEmotionList(pLFPlayer.raceData.racecode);
		}
	}

	public void CreateEmotionList(string raceCode)
	{
		emotionBtnIcon.spriteName = string.Format("emoji_{0}_01", raceCode);

		// DestroyImmediate removes old items at once; a deferred Destroy would leave them in the
		// grid for Reposition and the index lookups below.
		if(emotionGrid.transform.childCount > 0)
		{
            List<Transform> childList = emotionGrid.GetChildList();

            for(int i = 0; i < childList.Count; i++)
            {
                DestroyImmediate(childList[i].gameObject);
            }
            childList.Clear();
		}

		// Always four items, with sprite suffixes 01 to 04.
		for(int i = 0; i < 4; ++i)
			AddEmotionItem(i, raceCode);

        emotionGrid.Reposition();
		ShowEmotionList(false);
	}

	public void UpdateEmotionList(string raceCode)
	{
		emotionBtnIcon.spriteName = string.Format("emoji_{0}_01", raceCode);
		for(int i = 0; i < 4; ++i)
			UpdateEmotionItem(i, raceCode);
	}

	public void ShowEmotionList(bool show)
	{
		emotionList.SetActive(show);
	}
	
	public void AddEmotionItem(int index, string raceCode)
	{
		GameObject item = Instantiate(emotionBtnItem) as GameObject;
		item.name = string.Format("emotion Item {0}", index);
		item.transform.parent = emotionGrid.transform;
		item.transform.localPosition = Vector3.zero;
		item.transform.localScale = Vector3.one;
		
		UISprite icon = item.transform.Find("Icon").GetComponent<UISprite>();
		icon.spriteName = string.Format("emoji_{0}_{1:00}", raceCode, index + 1);

        // The stored value is 1-based, matching the sprite suffix and the icon type number.
        item.GetComponent<LFUIData>().value = index + 1;
		item.SetActive(true);
	}

	public void UpdateEmotionItem(int index, string raceCode)
	{
		// Relies on CreateEmotionList having built the four items first; the index is the child
		// position in the grid.
		GameObject item = emotionGrid.GetChild(index).gameObject;
		
		UISprite icon = item.transform.Find("Icon").GetComponent<UISprite>();
		icon.spriteName = string.Format("emoji_{0}_{1:00}", raceCode, index + 1);
    }

	public void OnClickReady()
	{
		var readyStatus = LFLobbyPlayerData.UserLobbyStatus.READY;
		// Ready toggles between READY and SELECT; with no status received yet, the first press
		// sends READY.
		if(myStatus != null)
			readyStatus = (myStatus.playerStatus == (int)LFLobbyPlayerData.UserLobbyStatus.READY)
			? LFLobbyPlayerData.UserLobbyStatus.SELECT : LFLobbyPlayerData.UserLobbyStatus.READY;
		
		Singleton<LFNetworkManager>.Instance.SendLobbyUserStatus(PhotonNetwork.player.ID, (int)readyStatus);
	}

	public void OnClickCharSelect()
	{
		// Character changes are refused while the last known local status is READY.
		if(myStatus != null && myStatus.playerStatus == (int)LFLobbyPlayerData.UserLobbyStatus.READY)
		{
			LFSimpleToast.Show("준비 완료 상태에서는\n 캐릭터 변경을 할 수 없습니다!");
			return;
		}

		LFLobbyScene.instance.OpenCharacterSelect(true);
	}

	public void OnClickEmotionListShow()
	{
		bool show = emotionList.activeSelf;
		ShowEmotionList(!show);
	}

	public void OnClickEmotionPlay(int index)
	{
		var pLFPlayer = LFGameManager.Instance.ActorManager.GetMyPlayer();
		if(null == pLFPlayer)
			return;
		
		// The argument is 1-based: index 1 selects grid child 0 and icon type TYPE1.
		Transform root = emotionGrid.GetChild(index - 1);
		if(root == null)
			return;

		GameObject item = root.gameObject;

		LFLobbyEIconManager.instance.ShowEIcon(pLFPlayer, (LFLobbyEIcon.ICONTYPE)index);
		
		if(LFGameManager.IsCreateObjectWithSync())
		{
			Singleton<LFNetworkManager>.Instance.SendLobbyEIcon(pLFPlayer.photonView.viewID, index);
		}
		
		ShowEmotionList(false);
	}

	protected void InitLobbyItems(GameObject root)
    {
        // Item data is initialized even when there is no root, before any button reads its info in
        // Init.
        Singleton<LFUserData>.Instance.InitInGameItemByLobby();
        if (root == null)
            return;

        LFLobbyItemControlButton[] itemcontrols = root.GetComponentsInChildren<LFLobbyItemControlButton>();

        for (int i = 0; i < itemcontrols.Length; i++)
        {
            itemcontrols[i].Init(new LFLobbyItemControlButton.OnLobbyItemEquipedDelegate(OnEquipdLobbyItem));
        }
    }

    public void OnEquipdLobbyItem(string itemid, bool isequip)
    {
        Singleton<LFUserData>.Instance.EquipInGameItem(itemid, isequip);

        // The local equip state always changes, but player properties are written only while in a
        // room.
        if (!PhotonNetwork.inRoom)
            return;

        // Only these two item IDs are mirrored into Photon properties; other items change local
        // data only.
        switch (itemid)
        {
            case "bst_shield":
                LFExtensionMethods.PhotonPlayerExtensionMethods.SetProperty<bool>(PhotonNetwork.player, "shielditem", isequip);
                break;

            case "bst_cross":
                LFExtensionMethods.PhotonPlayerExtensionMethods.SetProperty<bool>(PhotonNetwork.player, "lifeitem", isequip);
                break;
        }
    }
}
