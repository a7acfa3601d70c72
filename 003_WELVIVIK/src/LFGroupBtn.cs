/*
 * Drives one slot of the group bar: a member or leader portrait, an invite (plus) slot, or a chat
 * slot. Awake looks up the child buttons, and then the owning panel calls Init with a slot type
 * and member data. Init shows only the child that fits the type, shows the leader marker for
 * Master, and sets the portrait from the member's icon index. Clicks route by type: Plus opens the
 * invite popup once the battle tutorial step is reached and the friend list has loaded, Master and
 * Member open the shared group tooltip under this button, and Chat does nothing.
 */
using UnityEngine;
using IO.Swagger.V2.Models;

public class LFGroupBtn : MonoBehaviour
{
    public enum Type
    {
        Master = 0, Member, Plus, Chat
    }

    Type type;

    UIButton memberButton;
    UIButton plusButton;
    UIButton chatButton;

    UISprite memberSprite;

    GameObject masterObj;

    /// <summary>
    /// Awake reads this to choose the layout, so it has to hold its value before the object awakes.
    /// When true, this object's own UIButton is the member button. Otherwise the Member, Group_btn
    /// and Group_chat children are looked up and wired.
    /// </summary>
    public bool isMine;

    // Init으로 받아온 정보들
    bool isMaster;
    bool isGrouping;
    LFGroupMemeber groupMemeber;
    bool iAmMaster;

    void Awake()
    {
        if (isMine)
        {
            memberButton = GetComponent<UIButton>();
            memberButton.onClick.Add(new EventDelegate(OnButtonClick));

            masterObj = transform.Find("Sprite").gameObject;
        }
        else
        {
            memberButton = transform.Find("Member").GetComponent<UIButton>();
            plusButton = transform.Find("Group_btn").GetComponent<UIButton>();
            chatButton = transform.Find("Group_chat").GetComponent<UIButton>();

            memberButton.onClick.Add(new EventDelegate(OnButtonClick));
            plusButton.onClick.Add(new EventDelegate(OnButtonClick));
            chatButton.onClick.Add(new EventDelegate(OnButtonClick));

            masterObj = transform.Find("Member/Sprite").gameObject;
        }

        // The portrait is optional: with no Member/Profile_img child, memberSprite stays null and
        // Init skips the icon.
        Transform pro = transform.Find("Member/Profile_img");
        if (pro != null)
        {
            memberSprite = pro.gameObject.GetComponent<UISprite>();
        }
    }

    /// <summary>
    /// iammaster says whether the local player leads, while isMaster is derived from btnType alone
    /// and says whether this slot is the leader. Plus slots are created with only the type, so
    /// their member data stays null.
    /// </summary>
    public void Init(Type btnType, bool iammaster = false, LFGroupMemeber memberData = null, bool grouping = false)
    {
        type = btnType;
        iAmMaster = iammaster;
        isMaster = type == Type.Master ? true : false;
        groupMemeber = memberData;
        isGrouping = grouping;

        Init();
    }

    void Init()
    {
        // Plus and Chat use plusButton and chatButton, which Awake only finds when isMine is
        // false, so these two types rely on a non-own button.
        switch (type)
        {
            case Type.Plus:
                memberButton.gameObject.SetActive(false);
                plusButton.gameObject.SetActive(true);
                chatButton.gameObject.SetActive(false);
                break;
            case Type.Chat:
                memberButton.gameObject.SetActive(false);
                plusButton.gameObject.SetActive(false);
                chatButton.gameObject.SetActive(true);
                break;
            case Type.Master:
                if (isMine)
                {
                    memberButton.gameObject.SetActive(true);
                }
                else
                {
                    memberButton.gameObject.SetActive(true);
                    plusButton.gameObject.SetActive(false);
                    chatButton.gameObject.SetActive(false);
                }
                // The leader marker is shown for a Master slot and hidden for a Member slot, so a
                // reused button never keeps a stale marker.
                masterObj.SetActive(true);

                break;
            case Type.Member:
                if (isMine)
                {
                    memberButton.gameObject.SetActive(true);
                }
                else
                {
                    memberButton.gameObject.SetActive(true);
                    plusButton.gameObject.SetActive(false);
                    chatButton.gameObject.SetActive(false);
                }
                masterObj.SetActive(false);

                break;
        }

        if (memberSprite != null && groupMemeber != null)
        {
            // userIcon is used as an index into arrspriteName, so it has to be within that array's
            // range.
            memberSprite.spriteName = LFPopupChangeUserIcon.arrspriteName[groupMemeber.userIcon];
        }
    }

    void OnButtonClick()
    {
        switch (type)
        {
            case Type.Plus:
                // Inviting is allowed only once the tutorial has reached the battle step; before
                // that, a toast is shown instead.
                if (LFTutorialManager.Instance.CheckStep(LFTutorialManager.TutorialStep.TutoBattle))
                {
                    LFMainUIScene.instance.ShowMainUIPanel(true);
                LFPanelBlock.setActive (true, true);
                    // Input stays blocked while the friend list is fetched, and the invite popup
                    // opens only inside the callback, after the fetch has returned.
                    Singleton<LFUserData>.Instance.GetFriends(() =>
                    {
					LFPanelBlock.setActive(false, true);
                    LFGroupInvitePopup popup = LFMainUIScene.OpenPanelExclusive<LFGroupInvitePopup>(false);
                    popup.OnEnableManual();
                    });
                }
                else
                {
                    LFSimpleToast.Show(LFMasterData.GetString("not_yet_battle_tutorial"));
                }
                break;
            case Type.Chat:
                break;
            case Type.Master:
                // The exit flag is true only on the local player's own slot while grouping.
                // groupMemeber must be non-null here, because its userIdx is read.
                LFMainUIScene.instance.groupTooltip.Init(iAmMaster, isMine, isGrouping && isMine, groupMemeber.userIdx);

                SetTooltipPos();
                break;
            case Type.Member:
                LFMainUIScene.instance.groupTooltip.Init(iAmMaster, isMine, isGrouping && isMine, groupMemeber.userIdx);

                SetTooltipPos();
                break;
        }
    }

    void OnPress(bool pressed)
    {
        // Only the press-down edge plays a sound, so releasing makes no second sound.
        if (!pressed) { return; }

            switch (type)
            {
                case Type.Plus:
                    LFSoundManager.Instance.Play(SoundName.ClickCommon);
                    break;
                case Type.Chat:
                    LFSoundManager.Instance.Play(SoundName.ClickCommonDeac);
                    break;
                case Type.Master:
                    LFSoundManager.Instance.Play(SoundName.ClickCommon);
                    break;
                case Type.Member:
                    LFSoundManager.Instance.Play(SoundName.ClickCommon);
                    break;
            }
    }

    /// <summary>
    /// One tooltip is shared by all slots, so it is reparented under the clicked button to appear
    /// beside it. The own slot puts it at y -200, 25 units lower than the -175 used for other
    /// slots.
    /// </summary>
    void SetTooltipPos()
    {
        if(isMine)
        {
            LFMainUIScene.instance.groupTooltip.transform.SetParent(this.transform);
            LFMainUIScene.instance.groupTooltip.transform.localPosition = new Vector3(60, -200);
        }
        else
        {
            LFMainUIScene.instance.groupTooltip.transform.SetParent(this.transform);
            LFMainUIScene.instance.groupTooltip.transform.localPosition = new Vector3(60, -175);
        }
    }
}
