/*
 * Drives a costume browser panel that shows one race's costumes as a 3D preview with stats, grade
 * stars, skill icons and page dots. Awake runs LoadUI, which finds child widgets by path and wires
 * the buttons; it must run first because every other method uses those fields.
 * setupLFPanelCharacter is the entry point: it hides obstructive UI, then Init picks the race and
 * mode and UpdateCharacter loads the race's list. The shared state is costumeList, indexCostume,
 * currentCostume and equipedCostume. The arrow buttons move indexCostume, and UpdateCostumeView
 * rebuilds the preview and the info widgets from it. Equipping goes through LFUserData and a
 * callback chain that ends by broadcasting RefreashData, which reloads the same race.
 */
using IO.Swagger.V2.Models;
using LFExtensionMethods;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Panel that lets the player page through the costumes of one race, equip one from the main UI, or
/// pick one as the lobby character.
/// </summary>
public class LFPanelCharacter : LFPanelBase
{
    private UILabel labelTitle;
    private UIButton btnClose;
    private UIButton btnArrowLeft;
    private UIButton btnArrowRight;
    private UIButton btnEquip;
    private UIButton btnCharSelect;
    private UIGrid gridPage;
    private UILabel labelCostumeName;
    private LFCostumeProgressBar mProgAttack;
    private LFCostumeProgressBar mProgHP;
    private LFCostumeProgressBar mProgCritical;
    private UISprite sprEmblem;
    private UITable tableStar;
    private UIGrid gridCharacter;
    private UILabel labelEquip;
    private LFCostumeSkillButton btnSkill1;
    private LFCostumeSkillButton btnSkill2;
    private LFCostumeSkillButton btnSkill3;
    private GameObject itemPageIndicator;

    /// <summary>
    /// Controller of the current preview character; it is replaced on every UpdateCostumeView and
    /// destroyed in onClose.
    /// </summary>
    public LFPlayerAnimatorController charController;

    private Animator animOpenClose;
    /// <summary>
    /// Race whose costumes are listed; stat lookups, PlayerPrefs and RefreashData all use it.
    /// </summary>
    private string mSelectedRaceCode;
    private int currentCostumeId;

    /// <summary>
    /// currentCostume is the costume on screen; equipedCostume is the one flagged Equiped when
    /// UpdateCharacter last ran, or the first in the list if none is flagged.
    /// </summary>
    CostumeInfo currentCostume;
    CostumeInfo equipedCostume;

    /// <summary>
    /// Position in costumeList of the shown costume; the arrow handlers wrap it at both ends.
    /// </summary>
    int indexCostume = 0;
    CharacterUIDragChecker dragChecker;
    /// <summary>
    /// Index of the animation last started by changeAnimation; index 0 is the pose that
    /// StopAnimaition and UpdateCostumeView return to.
    /// </summary>
    int iAnimantion = 0;
    List<CostumeInfo> costumeList;
    public GameObject tutorialObj;

    public UISprite dimSprite;
    public UISprite patternSprite;
    /// <summary>
    /// The tutorial object is visible only between press and release of its button.
    /// </summary>
    public void OnPressTutorialBtn()
    {
        tutorialObj.SetActive(true);
    }

    public void OnReleaseTutorialBtn()
    {
        tutorialObj.SetActive(false);
    }

    void Awake()
    {
        LoadUI();
    }

    /// <summary>
    /// Reads the frame child once and hands it to each loader; LoadCostumeViewUI also creates the
    /// drag checker, which needs the same frame.
    /// </summary>
    void LoadUI()
    {
        animOpenClose = GetComponent<Animator>();
        Transform transBox = transform.Find("frame");

        LoadFrameUI(transBox);
        LoadCostumeViewUI(transBox);
        LoadCostumeInfoViewUI(transBox);
    }

    void LoadFrameUI(Transform transBox)
    {
        btnClose = transBox.Find("btn_back").GetComponent<UIButton>();
        btnClose.onClick.Add(new EventDelegate(OnClickClose));
        labelTitle = transform.Find("frame/title").GetComponent<UILabel>();
    }

    /// <summary>
    /// Builds at runtime a child of frame with a BoxCollider on the UI layer, so that drags over
    /// the preview area reach CharacterUIDragChecker; its target transform is set later by each
    /// UpdateCostumeView.
    /// </summary>
    void CreateCostumeViewUIDragChecker()
    {
        GameObject obj = new GameObject();
        obj.name = "DragCheckerTmp";
        obj.transform.parent = transform.Find("frame");

        // Fixed local position, collider size and centre for the drag area, all in the frame's
        // local units.
        obj.transform.localPosition = new Vector3(-3, 190);
        obj.transform.localScale = new Vector3(1, 1, 1);
        obj.layer = LayerMask.NameToLayer("UI");
        BoxCollider boxConllider = obj.AddComponent<BoxCollider>();
        boxConllider.size = new Vector3(708, 983);
        boxConllider.center = new Vector3(-1, 31);
        dragChecker = obj.AddComponent<CharacterUIDragChecker>();
        dragChecker.panelCharacter = this;

        // A UISprite with depth 3 is also added to the checker object.
        UISprite uIDragCheckerSprite = obj.AddComponent<UISprite>();
        uIDragCheckerSprite.depth = 3;
    }

    void LoadCostumeViewUI(Transform transBox)
    {
        CreateCostumeViewUIDragChecker();

        Transform transBoxChar = transBox.Find("box_character");
        btnArrowLeft = transBoxChar.Find("arrow_left").GetComponent<UIButton>();
        btnArrowLeft.onClick.Add(new EventDelegate(OnClickArrowLeft));
        btnArrowRight = transBoxChar.Find("arrow_right").GetComponent<UIButton>();
        btnArrowRight.onClick.Add(new EventDelegate(OnClickArrowRight));

        sprEmblem = transBox.Find("box_character/emblem").GetComponent<UISprite>();
    }

    /// <summary>
    /// The stat loader runs first and, besides the gauges, also picks up the page grid, the
    /// character grid, the equip label and the skill buttons.
    /// </summary>
    void LoadCostumeInfoViewUI(Transform transBox)
    {
        LoadCostumeStatInfoViewUI(transBox);

        Transform transBoxHeader = transBox.Find("header");
        labelCostumeName = transBoxHeader.Find("name").GetComponent<UILabel>();

        btnEquip = transBox.Find("btn_equip").GetComponent<UIButton>();
        btnEquip.onClick.Add(new EventDelegate(OnClickEquip));
        btnCharSelect = transBox.Find("btn_charselect").GetComponent<UIButton>();
        btnCharSelect.onClick.Add(new EventDelegate(OnClickCharSelect));

    }

    void LoadCostumeStatInfoViewUI(Transform transBox)
    {
        Transform transStats = transBox.Find("stats");
        Transform transHp = transStats.Find("hp");
        Transform transAttack = transStats.Find("attack");
        Transform transCritical = transStats.Find("critical");
        // The gauge under the critical node is later fed the defence rate by
        // UpdateCostumeStatInfo.
        mProgAttack = transAttack.Find("guage").GetComponent<LFCostumeProgressBar>();
        mProgHP = transHp.Find("guage").GetComponent<LFCostumeProgressBar>();
        mProgCritical = transCritical.Find("guage").GetComponent<LFCostumeProgressBar>();
        tableStar = transBox.Find("header/table").GetComponent<UITable>();

        Transform transCharacter = transBox.Find("box_character");
        gridPage = transCharacter.Find("grid_page").GetComponent<UIGrid>();
        // Template for the page dots; UpdateCostumeIndicateView clones it once per costume and
        // leaves the template in place.
        itemPageIndicator = transCharacter.Find("page").gameObject;

        gridCharacter = transBox.Find("character_select/grid").GetComponent<UIGrid>();
        labelEquip = transBox.Find("btn_equip/name").GetComponent<UILabel>();

        btnSkill1 = transStats.Find("item_1").GetComponent<LFCostumeSkillButton>();
        btnSkill2 = transStats.Find("item_2").GetComponent<LFCostumeSkillButton>();
        btnSkill3 = transStats.Find("item_3").GetComponent<LFCostumeSkillButton>();
    }

    public void InitializeCharacter(string raceCode = "lu")
    {
        UpdateCharacter(raceCode);
    }

    /// <summary>
    /// Loads a race: records it, finds the equipped costume, then refreshes the dots, the emblem
    /// and the preview in that order, because UpdateCostumeView reads costumeList and indexCostume
    /// set here.
    /// </summary>
    private void UpdateCharacter(string raceCode)
    {
        mSelectedRaceCode = raceCode;
        // The returned list is stored as costumeList itself, so later index lookups use this same
        // list; it must not be empty, because indexing it at 0 would throw.
        var costumeTotalList = Singleton<LFUserData>.Instance.GetCostumeListByRaceCode(raceCode);

        // FindIndex gives the first costume whose Equiped flag is true, or -1 when none is, which
        // is then replaced by 0.
        indexCostume = costumeTotalList.FindIndex(s =>
        {
            bool isEquiped = true;
            return s.Equiped == isEquiped;
        }
          );
        Debug.Log("Equiped costume index : " + indexCostume);
        if(indexCostume == -1)
        {
            indexCostume = 0;
            Debug.Log("Invalid equiped costume");
        }
        equipedCostume = costumeTotalList[indexCostume];
        costumeList = costumeTotalList;
        UpdateCostumeIndicateView(costumeTotalList.Count(), indexCostume);
        UpdateEmblem(raceCode);
        UpdateCostumeView();
    }

    /// <summary>
    /// Destroys every existing dot with DestroyImmediate, so the second GetChildList pass sees only
    /// the new clones. It then adds one dot per costume with page_on hidden and lights the one at
    /// the selected index. For example, 4 costumes and index 2 give four dots with the third one
    /// lit.
    /// </summary>
    void UpdateCostumeIndicateView(int totalCostumeCount, int selectCostumeIndex)
    {
        foreach (Transform child in gridPage.GetChildList())
        {
            GameObject.DestroyImmediate(child.gameObject);
        }
        for (int i = 0; i < totalCostumeCount; i++)
        {
            GameObject newOn = (GameObject)Instantiate(itemPageIndicator);
            newOn.transform.parent = gridPage.transform;
            newOn.SetActive(true);
            newOn.transform.localScale = Vector3.one;
            newOn.transform.Find("page_on").gameObject.SetActive(false);
        }

        int counter = 0;

        foreach (UnityEngine.Transform child in gridPage.GetChildList())
        {
            if (counter == selectCostumeIndex)
            {
                child.Find("page_on").gameObject.SetActive(true);
                break;
            }
            counter++;
        }
        // Asks the grid to lay out the new dots again.
        gridPage.repositionNow = true;
    }


    /// <summary>
    /// Chooses the race and the mode. In the lobby the race is read from the LobbySelectChar
    /// preference (default "lu"), the select button and title are shown, and the dim is dark with
    /// no pattern. Elsewhere the race is "lu", the equip button is shown, and the dim is light with
    /// the pattern on.
    /// </summary>
    private void Init()
    {
        string raceCode = "lu";
        if (LFGameManager.Instance.currentScene == LFGameManager.CurrentScene.Lobby)
            raceCode = PlayerPrefs.GetString("LobbySelectChar", "lu");
        gameObject.SetActive(true);

        if (LFGameManager.Instance.currentScene == LFGameManager.CurrentScene.Lobby)
        {
            btnEquip.gameObject.SetActive(false);
            btnCharSelect.gameObject.SetActive(true);
            labelTitle.gameObject.SetActive(true);
            dimSprite.color = new Color(0f, 0f, 0f, 0.8f);
            patternSprite.enabled = false;
        }
        else
        {
            btnEquip.gameObject.SetActive(true);
            btnCharSelect.gameObject.SetActive(false);
            labelTitle.gameObject.SetActive(false);
            dimSprite.color = new Color(1f, 1f, 1f, 0.5f);
            patternSprite.enabled = true;
        }

        // Icons are wired before the race loads, so their click handlers exist once the panel is
        // shown.
        UpdateCharacterIcon();
        InitializeCharacter(raceCode);

    }

    public override void onOpen()
    {
        base.onOpen();
        gameObject.SetActive(true);
        animOpenClose.SetBool("on", true);
    }

    /// <summary>
    /// Undoes the setup: restores the input panel and player names, destroys the preview, and
    /// returns to the lobby selection or to the main UI panel depending on the scene.
    /// </summary>
    public override void onClose()
    {
        base.onClose();
        ShowObstructiveUI(true);

        animOpenClose.SetBool("on", false);
        if (charController != null)
        {
            UnityEngine.GameObject.Destroy(charController.gameObject);
        }

        if (LFGameManager.Instance.currentScene == LFGameManager.CurrentScene.Lobby)
        {
            LFLobbyScene.instance.OpenCharacterSelect(false);
        }
        else
            LFMainUIScene.instance.ShowMainUIPanel(true);
    }

    /// <summary>
    /// Optional panel hidden while this panel is open; a null argument to setupLFPanelCharacter
    /// keeps the earlier one.
    /// </summary>
    private GameObject inputPanel;

    /// <summary>
    /// The order is: placement request, hide the obstructive UI, hide the main UI panel (MainUI
    /// scene only), then Init.
    /// </summary>
    public void setupLFPanelCharacter(GameObject _inputPanel)
    {
        if (_inputPanel != null)
            inputPanel = _inputPanel;

        LFGameManager.Instance.RequestPlacement("EnterCharacter");
        ShowObstructiveUI(false);

        if (LFGameManager.Instance.currentScene == LFGameManager.CurrentScene.MainUI)
        {
            LFMainUIScene.instance.ShowMainUIPanel(false);
        }
        Init();
    }

    /// <summary>
    /// Toggles the stored input panel and the name display of every player's 3D view that has one.
    /// </summary>
    public void ShowObstructiveUI(bool show)
    {
        if (inputPanel != null)
            inputPanel.SetActive(show);
        var playerList = LFGameManager.Instance.ActorManager.GetPlayerList();
        foreach (LFPlayer p in playerList)
        {
            var d = p.GetView<LFActor3DView>();
            if (d != null)
                d.ShowName(show);
        }
    }

    /// <summary>
    /// Reached by name through UIRoot.Broadcast after an equip; it reloads the same race, so the
    /// equipped index is found again from the updated data.
    /// </summary>
    public void RefreashData()
    {
        InitializeCharacter(mSelectedRaceCode);
    }

    /// <summary>
    /// UI 업데이트.
    /// </summary>
    void UpdateCostumeView()
    {
        // Rebuilds the view for costumeList[indexCostume]. It sets currentCostume, shows the name,
        // replaces the 3D preview under RenderTextuerRoot, then refreshes stats, stars, the equip
        // label and skill icons.
        Debug.Log("indexCostume : " + indexCostume);
        CostumeInfo selectedCostume = costumeList[indexCostume];
        currentCostume = selectedCostume;

        LFDBcostume costume = LFMasterData.Instance.costumeData[selectedCostume.CostumeCode];

        labelCostumeName.text = LFMasterData.GetString(costume.name);

        // The old preview is destroyed before the new one is made, so only one preview exists at a
        // time.
        if (charController)
        {
            GameObject.Destroy(charController.gameObject);
            charController = null;
        }

        //변신
        LFDBcostume costume2 = LFMasterData.Instance.GetCostumeDataWithCostumeCode(selectedCostume.CostumeCode);
        GameObject player = LFGameManager.Instance.CreateRenderTexturePlayer(costume2, Vector3.zero, Quaternion.identity);

        // Cancels any pending Invoke on this component, such as StopAnimaition, so a delayed call
        // doesn't act on the new preview.
        CancelInvoke();
        charController = player.GetComponent<LFPlayerAnimatorController>();
        // Without a controller the method stops here, leaving the new object unparented and the
        // info widgets showing the previous costume.
        if (charController == null)
            return;
        charController.isInGameUse = false;

        player.transform.parent = transform.Find("frame/RenderTextuerRoot");
        player.transform.localPosition = new Vector3(0, -4.44f, 0);
        RemoveOutline(player);

        // Scale is chosen by the two-letter prefix of the costume code.
        string raceCode = GetRaceCode(currentCostume.CostumeCode);
        UpdateScale(raceCode, player);

        // Turns the model 180 degrees around Y.
        player.transform.localEulerAngles = new Vector3(0, 180, 0);
        charController = player.GetComponent<LFPlayerAnimatorController>();
        charController.ChangeCharAnimationByIndex(0);
        // Points the drag checker at the new preview so drag input moves this object.
        dragChecker.targetTransform = player.transform;
        UpdateCostumeInfoView(currentCostume, equipedCostume);

    }
    /// <summary>
    /// Compares the shown costume with the equipped one, with all levels fixed at 1. Attack and HP
    /// are divided by caps of 2000 and 18000 to get bar fills. For example, attack 500 against an
    /// equipped 600 gives fills of 0.25 and 0.3 and a difference of -100.
    /// </summary>
    void UpdateCostumeStatInfo(CostumeInfo newCostumeInfo, CostumeInfo oldCostumeInfo)
    {
        int grade = LFMasterData.Instance.costumeData[currentCostume.CostumeCode].borngrade;
        int equipedGrade = LFMasterData.Instance.costumeData[equipedCostume.CostumeCode].borngrade;
        int charLevel = 1;
        int weaponLevel = 1;
        int charEvolveLevel = 1;
        int weaponEvolveLevel = 1;

        int costumeAttackValue = LFMasterData.Instance.GetAttackVal(mSelectedRaceCode, newCostumeInfo.CostumeCode, grade, charLevel);
        int costumeHpValue = LFMasterData.Instance.GetHp(mSelectedRaceCode, charEvolveLevel, newCostumeInfo.CostumeCode, charLevel, grade);
        // The master data defence value is scaled by 0.001, so a raw 300 becomes 0.3.
        float costumeDefRate = LFMasterData.Instance.GetDefRate(mSelectedRaceCode, newCostumeInfo.CostumeCode, grade) * 0.001f;

        int costumeAttackValue2 = LFMasterData.Instance.GetAttackVal(mSelectedRaceCode, oldCostumeInfo.CostumeCode, equipedGrade, weaponLevel);
        int costumeHpValue2 = LFMasterData.Instance.GetHp(mSelectedRaceCode, weaponEvolveLevel, oldCostumeInfo.CostumeCode, weaponLevel, equipedGrade);
        float costumeDefRate2 = LFMasterData.Instance.GetDefRate(mSelectedRaceCode, oldCostumeInfo.CostumeCode, equipedGrade) * 0.001f;

        int plusAttack = 0;
        int plusHp = 0;

        float maxAtk = 2000f;
        float maxHp = 18000f;

        float atkRate = ((float)costumeAttackValue / maxAtk);
        float hpRate = ((float)costumeHpValue / maxHp);

        float atkRate2 = ((float)costumeAttackValue2 / maxAtk);
        float hpRate2 = ((float)costumeHpValue2 / maxHp);

        float defRate = costumeDefRate2;
        // Difference in defence rate between the shown and the equipped costume.
        float defRate2 = costumeDefRate - costumeDefRate2;

        plusAttack = costumeAttackValue - costumeAttackValue2;
        plusHp = costumeHpValue - costumeHpValue2;

        mProgAttack.Init(costumeAttackValue, plusAttack, atkRate, atkRate2);
        mProgHP.Init(costumeHpValue, plusHp, hpRate, hpRate2);
        // The bar fills are the rates divided by 1.5, so a rate of 0.3 fills the bar to 0.2.
        mProgCritical.InitPercent(costumeDefRate, defRate2, costumeDefRate / 1.5f, costumeDefRate2 / 1.5f);
    }

    /// <summary>
    /// 캐릭터 몸통 아이콘 텍스쳐 로드.
    /// </summary>
    void UpdateEmblem(string raceCode)
    {
        // Builds the sprite name from the race code, for example "character_race_icon_lu".
        sprEmblem.spriteName = string.Format("character_race_icon_{0}", raceCode);
    }

    /// <summary>
    /// 별 아이콘 업데이트.
    /// </summary>
    void UpdateGradeIcon(int count)
    {
        // Needs at least five star children. It hides the first five, then shows the first count
        // of them; a count above the number of children makes GetChild throw.
        for (int i = 0; i < 5; i++)
        {
            tableStar.transform.GetChild(i).gameObject.SetActive(false);
        }

        for (int i = 0; i < count; i++)
        {
            tableStar.transform.GetChild(i).gameObject.SetActive(true);
        }
        tableStar.repositionNow = true;
        
    }

    /// <summary>
    /// Sets the _Outline float to 0 on every material of every renderer under the preview.
    /// </summary>
    void RemoveOutline(GameObject character)
    {
        Renderer[] allRenderers = character.GetComponentsInChildren<Renderer>();
        for (int i = 0; i < allRenderers.Length; i++)
        {
            for (int j = 0; j < allRenderers[i].materials.Length; j++)
            {
                allRenderers[i].materials[j].SetFloat("_Outline", 0);
            }
        }
    }

    /// <summary>
    /// 종족의 종류에 따라 이미지 사이즈 변경
    /// </summary>
    /// <param name="raceCode">캐릭터의 종류</param>
    void UpdateScale(string raceCode, GameObject character)
    {
        // Per-race uniform scale; any code not listed gets 0.5.
        switch (raceCode)
        {
            case "lu":
                character.transform.localScale = new Vector3(0.575f, 0.575f, 0.575f);
                break;
            case "kg":
                character.transform.localScale = new Vector3(0.4925f, 0.4925f, 0.4925f);
                break;
            case "my":
                character.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
                break;
            case "gi":
                character.transform.localScale = new Vector3(0.575f, 0.575f, 0.575f);
                break;
            case "pp":
                character.transform.localScale = new Vector3(0.65f, 0.65f, 0.65f);
                break;
            default:
                character.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                break;
        }
    }
    /// <summary>
    /// Steps the preview to the next animation. For "lu", an index of 1 is moved to 2 before the
    /// increment, so the next index is 3. With a count of 4, an index of 3 becomes 4 and wraps to
    /// 0.
    /// </summary>
    public void changeAnimation()
    {
        CancelInvoke();
        if (mSelectedRaceCode == "lu" && iAnimantion == 1)
            iAnimantion = 2;
        // The index wraps back to 0 before it is used. The idle pose returns two seconds later
        // through StopAnimaition.
        if (++iAnimantion >= charController.GetCharAnimationCount())
            iAnimantion = 0;
        charController.ChangeCharAnimationByIndex(iAnimantion);

        Invoke("StopAnimaition", 2.0f);
    }
    /// <summary>
    /// Called by name through Invoke, so renaming it breaks the delayed return to pose 0.
    /// </summary>
    void StopAnimaition()
    {
        charController.ChangeCharAnimationByIndex(0);
    }
    #region onButton
    /// <summary>
    /// 닫기 버튼.
    /// </summary>
    public void OnClickClose()
    {
        if (LFGameManager.Instance.currentScene == LFGameManager.CurrentScene.MainUI)
        {
            LFMainUIScene.instance.ShowMainUIPanel(true);
            LFMainUIScene.ClosePanel(this);
        }
        else
            onClose();
    }

    /// <summary>
    /// 왼쪽 화살표 버튼.
    /// </summary>
    public void OnClickArrowLeft()
    {
        // Steps back and wraps; at index 0 with 5 costumes it moves to 4.
        indexCostume--;
        if (indexCostume < 0)
        {
            indexCostume = costumeList.Count() - 1;
        }

        UpdateCostumeIndicateView(costumeList.Count(), indexCostume);
        UpdateCostumeView();
    }

    /// <summary>
    /// 오른쪽 화살표 버튼.
    /// </summary>
    public void OnClickArrowRight()
    {
        // Steps forward and wraps past the last costume back to 0.
        indexCostume++;

        if (indexCostume > (costumeList.Count()-1))
        {
            indexCostume = 0;
        }
        UpdateCostumeIndicateView(costumeList.Count(), indexCostume);
        UpdateCostumeView();
    }

    /// <summary>
    /// Plays only a sound: the deactivated click when the shown costume is already equipped, the
    /// normal click otherwise.
    /// </summary>
    public void OnPressEquip()
    {
        if (equipedCostume.CostumeCode == currentCostume.CostumeCode)
        {
            LFSoundManager.Instance.Play(SoundName.ClickCommonDeac);
        }
        else
        {
            LFSoundManager.Instance.Play(SoundName.ClickCommon);
        }
    }

    /// <summary>
    /// 착용 버튼.
    /// </summary>
    public void OnClickEquip()
    {
        if (equipedCostume.CostumeCode == currentCostume.CostumeCode)
        {
            string str = "이미 착용중인 코스튬입니다.";
            SingletonMonoBehaviour<LFPopupManager>.Instance.Popup(str, Popup.Type_Popup.Popup_Error, Popup.Type_Select.OK_Popup, null, null);
        }
        else
        {
            Singleton<LFUserData>.Instance.EquipCostume(currentCostume.CostumeCode, OnCompleteEquipCostume);
        }
    }

    /// <summary>
    /// Lobby choice: changes the local player's type, sets the costumecode Photon player property
    /// and the static selectCostumeCode, saves the race that Init reads next time, notifies the
    /// network manager and closes. Without a local player it does nothing.
    /// </summary>
    public void OnClickCharSelect()
    {
        LFPlayer myPlayer = LFGameManager.Instance.ActorManager.GetMyPlayer();

        if (myPlayer == null)
            return;
        int costumeGrade = LFMasterData.Instance.costumeData[currentCostume.CostumeCode].borngrade;
        myPlayer.ChangeType(currentCostume.CostumeCode);
        PhotonNetwork.player.SetProperty("costumecode", currentCostume.CostumeCode);
        LFGameManager.selectCostumeCode = currentCostume.CostumeCode;

        PlayerPrefs.SetString("LobbySelectChar", mSelectedRaceCode);
        PlayerPrefs.Save();

        Singleton<LFNetworkManager>.Instance.SendLobbyUserChangeCharacter(PhotonNetwork.player.ID, currentCostume.CostumeCode);
        onClose();
    }
    #endregion onButton

    /// <summary>
    /// 코스튬 변경에 따른 데이터 갱신.
    /// </summary>
    void OnCompleteEquipCostume(DefaultResponse res)
    {
        Singleton<LFUserData>.Instance.GetCostumes(OnCompelteGetCostume, null);
    }

    /// <summary>
    /// 캐릭터 변경 후 호출.
    /// </summary>
    void OnCompelteGetCostume()
    {
        UIRoot.Broadcast("RefreashData");
        Invoke("PlayWinning", 0.1f);
        PlayWinning();
    }

    /// <summary>
    /// Invoked by name, and plays the win motion on the current preview.
    /// </summary>
    void PlayWinning()
    {
        charController.Winning();
    }

    /// <summary>
    /// Pairs the n-th raceData key with the n-th grid child. GetChild throws past the last child,
    /// so the grid needs a child for each race. Each run adds click handlers to the icons.
    /// </summary>
    void UpdateCharacterIcon()
    {
        if (gridCharacter.transform.childCount > 0)
        {
            int counter = 0;
            foreach (var raceCode in LFMasterData.Instance.raceData.Keys)
            {
                if (null != gridCharacter.transform.GetChild(counter))
                {
                    var a = gridCharacter.transform.GetChild(counter).GetComponent<LFCharacterListItem>();
                    // A race's costumes are those whose code starts with the race code.
                    List<CostumeInfo> raceCostumeList = Singleton<LFUserData>.Instance.CostumesV2.Where(s => s.CostumeCode.StartsWith(raceCode)).ToList();
                    a.Init(raceCode, raceCostumeList.Count);

                    if (a.countCostume > 0)
                    {
                        // The handler is bound by method name with its first parameter set to this
                        // race code; races without costumes get the item's own
                        // OnClickInvaildButton.
                        var eventTrigger = new EventDelegate(this, "OnClickCharacterIcon");
                        eventTrigger.parameters[0].value = raceCode;
                        a.GetComponent<UIButton>().onClick.Add(eventTrigger);
                    }
                    else
                    {
                        var eventTrigger = new EventDelegate(a, "OnClickInvaildButton");
                        a.GetComponent<UIButton>().onClick.Add(eventTrigger);
                    }

                }
                counter++;
            }
        }
    }

    public void OnPressCharacterIcon()
    {
        LFSoundManager.Instance.Play(SoundName.ClickCharacter);
    }

    /// <summary>
    /// Reached through the name-bound delegate and reloads the panel for the clicked race.
    /// </summary>
    void OnClickCharacterIcon(string raceCode)
    {
        UpdateCharacter(raceCode);
    }

    /// <summary>
    /// Stars come from the shown costume's borngrade; the equip label shows the wearing or the wear
    /// text depending on whether the shown costume is the equipped one.
    /// </summary>
    void UpdateCostumeInfoView(CostumeInfo newCostumeInfo, CostumeInfo oldCostumeInfo)
    {
        int grade = LFMasterData.Instance.costumeData[currentCostume.CostumeCode].borngrade;

        UpdateCostumeStatInfo(newCostumeInfo, oldCostumeInfo);
        UpdateGradeIcon(grade);

        if (equipedCostume.CostumeCode == currentCostume.CostumeCode)
        {
            labelEquip.text = LFMasterData.GetString("Character_Button_Wearing");
        }
        else
        {
            labelEquip.text = LFMasterData.GetString("Character_Button_Wear");

        }

        UpdateSkillIcons();
    }


    /// <summary>
    /// Skill button 1 shows the charge entry named by the costume's chargecode, and button 2 shows
    /// the race's askill. UpdateLabel is given the master data keys, and the sprite names are set
    /// from each entry's icon field.
    /// </summary>
    void UpdateSkillIcons()
    {
        string charLvUpPossibleText = LFMasterData.GetString("Character_CostumePopUp_Area_Info_Button_Evolve_Possible");
        string weaponLvUpPossibleText = LFMasterData.GetString("Character_CostumePopUp_Area_Info_Button_Reinforce_Possible");
        string equipPossibleText = LFMasterData.GetString("Character_CostumePopUp_Area_Info_Button_Wear_Possible");

        string chargeType = LFMasterData.Instance.costumeData[currentCostume.CostumeCode].chargecode;
        string skillcode = LFMasterData.Instance.raceData[GetRaceCode(currentCostume.CostumeCode)].askill;

        string chargeCodeName = LFMasterData.GetString(LFMasterData.Instance.chargeData[chargeType].chargecode_nm);
        string weaponName = LFMasterData.GetString(LFMasterData.Instance.skillData[skillcode].name);
        string chargeCodeDesc = LFMasterData.GetString(LFMasterData.Instance.chargeData[chargeType].chargecode_dc);
        string weaponDesc = LFMasterData.GetString(LFMasterData.Instance.skillData[skillcode].desc);

        btnSkill1.UpdateLabel(LFMasterData.Instance.chargeData[chargeType].chargecode_nm, LFMasterData.Instance.chargeData[chargeType].chargecode_dc);
        btnSkill2.UpdateLabel(LFMasterData.Instance.skillData[skillcode].name, LFMasterData.Instance.skillData[skillcode].desc);

        string weaponIconName = LFMasterData.Instance.chargeData[chargeType].chargecode_icon;
        btnSkill1.spriteIcon.spriteName = weaponIconName;
        string charIconName = LFMasterData.Instance.skillData[skillcode].skillcode_icon;
        btnSkill2.spriteIcon.spriteName = charIconName;
    }

    /// <summary>
    /// Hides the whole panel object.
    /// </summary>
    void on_complete_anim()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Race code is the first two characters of the costume code, so a code starting with "kg"
    /// gives "kg"; a code shorter than two characters throws.
    /// </summary>
    string GetRaceCode(string costumeCode)
    {
        return costumeCode.Substring(0, 2);
    }
}
