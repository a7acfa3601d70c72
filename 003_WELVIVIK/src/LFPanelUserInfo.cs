/*
 * Shows a user's profile panel with their info, costume list and the buttons that fit that user.
 * Awake finds the child objects by fixed paths and binds the buttons. Init hides all three action
 * buttons, then shows change-icon for the local user, delete for a friend, or add when a friend
 * callback was given. The add and delete buttons both call the delegate passed to Init, so the
 * caller decides what each one does.
 */
using UnityEngine;
using System.Collections.Generic;
using IO.Swagger.Api;
using IO.Swagger.Model;
using IO.Swagger.V2.Models;

public class LFPanelUserInfo : LFPanelBase 
{
    private UIButton btnClose;
    private UIButton btnChangeIcon;
    private UIButton btnAddFriend;
    private UIButton btnDeleteFriend;

    private LFItemUserList.OnFriendDelegate delegateFriend;
	private IO.Swagger.Model.UserInfo userInfo;

    private LFItemUserInfoBasic itemUserInfo;
    private LFViewCharacterList viewCharacterList;
    private LFPopupChangeUserIcon popupChangeUserIcon;
    private Animator animOpenClose;

    public enum FromWhere
    {
        MainProfile = 0,
        FriendPanel,
        GroupTooltip,
		RankingPanel
    }
    private FromWhere fromWhere;

    void Awake() {
        // If the prefab hierarchy changes, Find returns null and the GetComponent call on it
        // throws.
        btnClose = transform.Find("frame/btn_close").GetComponent<UIButton>();
        btnChangeIcon = transform.Find("frame/box_top/btn_change_icon").GetComponent<UIButton>();
        btnAddFriend = transform.Find("frame/box_top/btn_add").GetComponent<UIButton>();
        btnDeleteFriend = transform.Find("frame/box_top/btn_delete").GetComponent<UIButton>();
        itemUserInfo = transform.Find("frame/box_top/item_user_info").GetComponent<LFItemUserInfoBasic>();
        viewCharacterList = transform.Find("frame/box_bottom/characters").GetComponent<LFViewCharacterList>();
        popupChangeUserIcon = transform.Find("popup_icon_change").GetComponent<LFPopupChangeUserIcon>();

        btnClose.onClick.Add(new EventDelegate(OnClickClose));
        btnChangeIcon.onClick.Add(new EventDelegate(OnClickChangeIcon));
        btnAddFriend.onClick.Add(new EventDelegate(OnClickAddFriend));
        btnDeleteFriend.onClick.Add(new EventDelegate(OnClickDeleteFriend));

		animOpenClose = GetComponent<Animator> ();
    }

    public override void onOpen()
    {
		base.onOpen ();

		animOpenClose.SetBool ("on", true);
    }

    public override void onClose()
    {
		base.onClose();

		animOpenClose.SetBool ("on", false);
    }

    /// <summary>
    /// GroupTooltip is the only source that shows the main UI panel again here. The local user is
    /// matched by Uuid against UserInfoV2, and that check wins over isFriend: opening your own
    /// profile from a friend list still shows only change-icon.
    /// </summary>
    public void Init(IO.Swagger.V2.Models.UserInfo userInfo, List<IO.Swagger.V2.Models.CostumeInfo> costumes,bool isFriend, FromWhere where, LFItemUserList.OnFriendDelegate del = null)
    {
		LFTutorialManager.Instance.DestoryGuideObj ();

		if (where == FromWhere.GroupTooltip) {
			LFMainUIScene.instance.ShowMainUIPanel (true);
		} 

        fromWhere = where;
        delegateFriend = del;

        btnChangeIcon.gameObject.SetActive(false);
        btnDeleteFriend.gameObject.SetActive(false);
        btnAddFriend.gameObject.SetActive(false);

		itemUserInfo.Init (userInfo);

        if (Singleton<LFUserData>.Instance.UserInfoV2.Uuid == userInfo.Uuid) {
           btnChangeIcon.gameObject.SetActive(true);
        } else {
            if (isFriend) {
                btnDeleteFriend.gameObject.SetActive(true);
            } else {
                if (del != null) {
                    btnAddFriend.gameObject.SetActive(true);
                }
            }
        }

		viewCharacterList.InitView(costumes);
    }

    #region event
    private void OnClickClose()
    {
        LFMainUIScene.ClosePanel(this);
    }

    private void OnClickChangeIcon()
    {
        popupChangeUserIcon.ShowPopup();
    }

    private void OnClickAddFriend()
    {
        delegateFriend();
    }

    private void OnClickDeleteFriend()
    {
        delegateFriend();
    }
    #endregion
   
    /// <summary>
    /// Forwards a new icon index to the info item, so the open panel shows the icon chosen in the
    /// popup.
    /// </summary>
    public void UpdateUserIcon(int number)
    {
		itemUserInfo.UpdateUserIcon ((int) number);
    }

    /// <summary>
    /// Deactivates the panel object; nothing in this class calls it directly.
    /// </summary>
    void on_complete_anim()
    {
        gameObject.SetActive(false);
    }
}
