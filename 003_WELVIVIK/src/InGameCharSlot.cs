/*
 * Binds one character slot in the UI to a player, either a game-side LFPlayer or a network
 * PhotonPlayer, and shows its thumbnail, name colour, HP, lives, status markers and buffs. Init
 * must run first: it finds the slot's child objects by fixed names and caches them, and every
 * other method works only on those cached references. SetSlotData picks the name colour from the
 * slot type. On the LFPlayer path it then chooses which HP and life display to run from the
 * current scene. UpdateSlotInfo refreshes the HP bar and starts the hit animation when HP falls.
 * The buff icons are handed to an LFInGameCharSlotBuff component on the "Buff" child.
 */
using UnityEngine;
using Photon;
using LFExtensionMethods;

public class InGameCharSlot {

    public enum SlotType {
        MY,
        OURTEAM,
        OTHERTEAM
    }

    private GameObject root;

    private UISprite thumbnail;
    private UILabel userName;

    private GameObject hpGauge;
    private UISprite hpGaugeSprite;

    private GameObject life;
    private UILabel lifeCountLabel;

    private GameObject dead;

    private GameObject cam;
    private GameObject ready;

    private GameObject buffList;

    private UISprite empty_thumbnail;

    Animator hitUIAnimator;


    public SlotType slotType;

    public void Init(GameObject slotRoot)
    {
        slotRoot.SetActive(true);
        // If slotRoot has a "CharSlot" child, that child is the root for every later lookup;
        // otherwise slotRoot itself is used.
        root = slotRoot.transform.Find("CharSlot") != null ? slotRoot.transform.Find("CharSlot").gameObject : slotRoot;
        root.SetActive(true);

        thumbnail = root.transform.Find("Thumbnail").GetComponent<UISprite>();
        userName = root.transform.Find("Name").GetComponent<UILabel>();

        hpGauge = root.transform.Find("HpGauge").gameObject;
        hpGaugeSprite = hpGauge.transform.Find("bar").GetComponent<UISprite>();

        life = root.transform.Find("Life").gameObject;
        lifeCountLabel = life.transform.Find("Label").GetComponent<UILabel>();

        dead = root.transform.Find("Dead").gameObject;
        // The dead, cam and ready markers start hidden and are shown later by SetGameOver,
        // UpdateWatchMode and UpdateStaus.
        dead.SetActive(false);

        cam = root.transform.Find("Cam").gameObject;
        cam.SetActive(false);

        buffList = root.transform.Find("Buff").gameObject;

        ready = root.transform.Find("Ready").gameObject;
        ready.SetActive(false);

        empty_thumbnail = root.transform.Find("empty_icon").GetComponent<UISprite>();

        // The animator is read from slotRoot, not from root, so it is found even when a "CharSlot"
        // child exists.
        hitUIAnimator = slotRoot.GetComponent<Animator>();
    }

    public void SetSlotData(LFPlayer player, SlotType type)
    {
        slotType = type;

        // The sprite name is built from the race code, e.g. racecode "BU" gives
        // "battle_profile_BU".
        thumbnail.spriteName = "battle_profile_" + player.raceData.racecode;
        userName.text = player.userName;

        // The switch has no default, so this initial value is what makes nameColor definitely
        // assigned.
        Color nameColor = LFColorDefine.GREEN;
        switch (type)
        {
            case SlotType.MY:
                nameColor = LFColorDefine.GREEN;
                break;
            case SlotType.OURTEAM:
                nameColor = LFColorDefine.BLUE;
                break;
            case SlotType.OTHERTEAM:
                nameColor = LFColorDefine.ORANGE;
                break;
        }
        thumbnail.gameObject.SetActive(true);
        empty_thumbnail.gameObject.SetActive(false);

        userName.color = nameColor;

        // The current scene picks the display: Lobby hides lives and cam, TeamBattle and Squad
        // hide lives and show HP with a count of 0, Survival shows a count of 3, and Story takes
        // remaining lives from the rule. Any other scene changes none of these.
        switch (LFGameManager.Instance.currentScene)
        {
            case LFGameManager.CurrentScene.Lobby:
                life.SetActive(false);
                cam.SetActive(false);
                break;

            case LFGameManager.CurrentScene.TeamBattle:
            case LFGameManager.CurrentScene.Squad:
                life.SetActive(false);
                UpdateSlotInfo(player);
                break;

            case LFGameManager.CurrentScene.Survival:
                UpdateSlotInfo(player, 3);
                break;

            case LFGameManager.CurrentScene.Story:
                LFStoryRule rule = LFGameManager.Instance.Rule as LFStoryRule;
                if (rule != null)
                {
                    LFStoryPlayerData data = rule.GetStoryPlayerData(player.ID);
                    if (data != null)
                    {
                        UpdateSlotInfo(player, data.remainLife);
                        // In Story the remaining life count is also pushed to the player's 3D
                        // view, so the slot and the character show the same number.
                        player.GetView<LFActor3DView>().SetLife(data.remainLife);
                    }
                }
                break;
        }
        RefreshBuff(player);
    }

    public void SetSlotData(PhotonPlayer player, SlotType type)
    {
        // The race code is the text before the first '_' of the costume code, e.g. "CT_02" gives
        // "CT". If the property is absent, the thumbnail keeps its previous sprite.
        string costumeData = player.GetProperty<string>("costumecode");

        if (costumeData != null)
        {
            string[] costumeCode = costumeData.Split('_');
            string raceCode = costumeCode.Length > 0 ? costumeCode[0] : string.Empty;
            thumbnail.spriteName = "battle_profile_" + raceCode;
        }
        userName.text = player.NickName;

        Color nameColor = LFColorDefine.GREEN;
        switch (type)
        {
            case SlotType.MY:
                nameColor = LFColorDefine.GREEN;
                thumbnail.gameObject.SetActive(true);
                empty_thumbnail.gameObject.SetActive(false);
                break;
            case SlotType.OURTEAM:
                nameColor = LFColorDefine.BLUE;
                thumbnail.gameObject.SetActive(true);
                empty_thumbnail.gameObject.SetActive(false);
                break;
            // Opposing players show the empty icon in place of their thumbnail.
            case SlotType.OTHERTEAM:
                nameColor = LFColorDefine.ORANGE;
                thumbnail.gameObject.SetActive(false);
                empty_thumbnail.gameObject.SetActive(true);
                break;
        }
        userName.color = nameColor;

        // On this path lives, the dead marker and the cam marker are always hidden.
        life.SetActive(false);
        dead.SetActive(false);
        cam.SetActive(false);

        RefreshBuff(player);
    }

    public void UpdateSlotInfo(LFPlayer player, int lifeCount = 0)
    {
        // The HP ratio is in 0..1 when Hp is between 0 and MaxHp, e.g. Hp 30 of MaxHp 120 gives
        // 0.25.
        float hp = (float)player.Hp / (float)player.MaxHp;
        //아래 코드로 슬롯hp게이지 피격UI 제어. 
        if(hpGaugeSprite.fillAmount>hp)
        {
            // The "on" flag is set only when it is not already set, and nothing here clears it.
            bool isHitUIActivate = hitUIAnimator.GetBool(LFAnimatorHash.on);

            if (!isHitUIActivate)
            {
                hitUIAnimator.SetBool(LFAnimatorHash.on, true);
            }
        }

        // The old fill must be compared before this overwrite, or a drop in HP could not be
        // detected.
        hpGaugeSprite.fillAmount = hp;
        // The label reads e.g. "X3"; callers that omit lifeCount get "X0".
        lifeCountLabel.text = "X" + lifeCount.ToString();
    }

    /// <summary>
    /// Grays the thumbnail and replaces the life display with the dead marker.
    /// </summary>
    public void SetGameOver()
    {
        G.LFGUtil.SetGray(thumbnail);
        life.SetActive(false);
        dead.SetActive(true);
    }

    public void UpdateWatchMode(bool show)
    {
        cam.SetActive(show);
    }

    public void UpdateThumbnail(string raceCode)
    {
        thumbnail.spriteName = "battle_profile_" + raceCode;
    }

    public void UpdateStaus(LFLobbyPlayerData.UserLobbyStatus status)
    {
        // The ready marker is visible only for READY; every other status hides it.
        ready.SetActive(status == LFLobbyPlayerData.UserLobbyStatus.READY);
    }

    /// <summary>
    /// Hides the buff list when there is no player or no LFInGameCharSlotBuff component. Otherwise
    /// the component receives the player and keeps its icons current from then on.
    /// </summary>
    protected void RefreshBuff(PhotonPlayer player)
    {
        if(player == null) {
            buffList.SetActive(false);
            return;
        }
        LFInGameCharSlotBuff inGameCharSlotBuff = buffList.GetComponent<LFInGameCharSlotBuff>();
        if (inGameCharSlotBuff == null)
        {
            buffList.SetActive(false);
            return;
        }

        inGameCharSlotBuff.Init(player);
    }

    protected void RefreshBuff(LFPlayer player)
    {
        if (player == null)
        {
            buffList.SetActive(false);
            return;
        }

        // Resolves the network player from the stored photon ID and reuses the PhotonPlayer
        // overload.
        RefreshBuff(LFGameManager.Instance.GetPhotonPlayer(player.photonPlayerID));
    }
}
