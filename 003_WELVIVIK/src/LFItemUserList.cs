/*
 * Drives one row of the friends list. Set fills the nickname, score, tier and icon from a
 * UserInfo, wires only the buttons the given tab uses, and asks the socket server whether the user
 * is online. Most actions follow the same path: a button opens the friends panel's shared yes/no
 * popup, and confirming calls an LFUserData request for userIndex. The success callback then
 * removes the row through the callback from SetRemoveItemDelegate and usually notifies the socket
 * server, whose reply reloads the friend list. Accepting skips the popup, and clicking the
 * thumbnail opens a user-info panel.
 */
using LitJson;
using System.Collections.Generic;
using IO.Swagger.Client;
using IO.Swagger.V2.APIs;
using IO.Swagger.V2.Models;
using UnityEngine;

public class LFItemUserList : MonoBehaviour
{
    // Instance
    #region PROPERTIES
    private FriendsRequest mFriendsRequest;
    public UserInfo mUserInfo;
    private UILabel nickName;
    private UISprite offLine;
    private UISprite onLine;
    private UISprite imgIcon;
    private UISprite imgTier;
    private UIButton btnUserIcon;
    private UIButton btnDelete;
    private UIButton btnCancel;
    private UIButton btnAdd;
    private UIButton btnAccept;
    private UIButton btnRefuse;
    private int userIndex;
    /// <summary>
    /// userIndex as a string. It is the key for this user in the online-state reply and the id sent
    /// with socket friend messages.
    /// </summary>
    private string uuid;
    private UILabel userPoint;
    /// <summary>
    /// Nickname captured when a friend request is started, used in the popup shown after the
    /// request succeeds.
    /// </summary>
    private string requestNickname = string.Empty;
    private RemoveItemDelegate removeCallback;
    private GameObject imgOnline;
    private GameObject imgOffline;
    private OnFriendDelegate delegateFriendUserInfo;
    private LFPanelFriends.Type_Tab m_Type;


    public delegate void RemoveItemDelegate(LFItemUserList item, UserInfo info);
    public delegate void OnFriendDelegate();
    #endregion // PROPERTIES

    #region MONOBEHAVIOR
    /// <summary>
    /// Looks up child widgets by fixed hierarchy paths, so the prefab must contain them. Both
    /// online indicators start hidden until a state reply arrives.
    /// </summary>
    void Awake()
    {
        nickName = transform.Find("nickname").GetComponent<UILabel>();
        offLine = transform.Find("img_offline").GetComponent<UISprite>();
        onLine = transform.Find("img_online").GetComponent<UISprite>();
        userPoint = transform.Find("bg_tier/score_tier").GetComponent<UILabel>();
        imgTier = transform.Find("bg_tier/img_tier").GetComponent<UISprite>();
        imgOnline = transform.Find("img_online").gameObject;
        imgOffline = transform.Find("img_offline").gameObject;
        imgIcon = transform.Find("bg_thumb/img_character").GetComponent<UISprite>();
        imgOnline.SetActive(false);
        imgOffline.SetActive(false);
        btnUserIcon = transform.Find("bg_thumb").GetComponent<UIButton>();
    }

    void Start()
    {
        btnUserIcon.onClick.Add(new EventDelegate(OnClickUserIcon));
    }
    #endregion // MONOBEHAVIOR

    #region METHODS
    public void SetRemoveItemDelegate(RemoveItemDelegate callback)
    {
        removeCallback = callback;
    }


    /// <summary>
    /// Set use infomation at Cell ( List Item )
    /// </summary>
    /// <param name="info">FriendRequest Data</param>
    public void Set(LFPanelFriends.Type_Tab type, FriendsRequest info)
    {
        // Fills the row from the request's user first, then keeps the request itself.
        Set(type, info.UserInfo);
        mFriendsRequest = info;
    }

    public void Set(LFPanelFriends.Type_Tab type, UserInfo info)
    {
        m_Type = type;
        mUserInfo = info;
        nickName.text = info.Nickname;
        uuid = info.UserIdx.ToString();
        userIndex = info.UserIdx;
        userPoint.text = info.UserPoint.ToString();

        LFDBPlayertier tierData;
        // The tier sprite changes only when the user has a tier with an entry in the master tier
        // table. Otherwise the sprite already on the row stays.
        if (info.UserTier != null && LFMasterData.Instance.playerTierData.TryGetValue(info.UserTier, out tierData))
        {
            imgTier.spriteName = tierData.img_sprite;
        }

        UpdateUserIcon(info.UserIcon);

        // Only the buttons this tab uses are looked up and wired; the SNS tab wires none.
        switch (type)
        {
            case LFPanelFriends.Type_Tab.Frineds:
                btnDelete = transform.Find("btn_delete").GetComponent<UIButton>();
                btnDelete.onClick.Add(new EventDelegate(OnClickBtnDeleteFriend));
                break;
            case LFPanelFriends.Type_Tab.Recommend:
                btnAdd = transform.Find("btn_add").GetComponent<UIButton>();
                btnAdd.onClick.Add(new EventDelegate(OnClickBtnSendRequestFriend));
                break;
            case LFPanelFriends.Type_Tab.SNS:
                break;
            case LFPanelFriends.Type_Tab.Request_Sent:
                btnCancel = transform.Find("btn_cancel").GetComponent<UIButton>();
                btnCancel.onClick.Add(new EventDelegate(OnClickCancelRequestFriend));
                break;
            case LFPanelFriends.Type_Tab.Request_Received:
                btnAccept = transform.Find("btn_accept").GetComponent<UIButton>();
                btnAccept.onClick.Add(new EventDelegate(OnClickBtnAccept));
                btnRefuse = transform.Find("btn_refuse").GetComponent<UIButton>();
                btnRefuse.onClick.Add(new EventDelegate(OnClickBtnRefuseRequestFriend));
                break;
        }

        // Asks the socket server for this user's state; OnReceiveState handles the reply.
        socket.io.MonoSingleton<LFSocketManager>.Instance.SendGetUsersState(userIndex.ToString(), OnReceiveState);


    }

    public void UpdateUserIcon(int number)
    {
        // number is used as a direct index into LFPopupChangeUserIcon.arrspriteName.
        var spriteName = LFPopupChangeUserIcon.arrspriteName[number];
        Debug.Log(nickName.text + " : " + number + " : "+ spriteName);
        imgIcon.spriteName = spriteName;
    }

    private void OnReceiveState(string msg)
    {
        // Unity's overloaded == reports a destroyed component as null. A reply that arrives after
        // the row was destroyed is therefore dropped.
        if(this == null)
        {
            return;
        }

        Debug.Log(msg);

        // Both indicators are hidden first, so any state other than connected or disconnected
        // shows neither.
        imgOnline.SetActive(false);
        imgOffline.SetActive(false);

        var res = SC_PacketBase.Deserialize<SC_Packet_GetUserState>(msg);
        // The reply's states map is read with uuid, the same user index this row asked about.
        switch (res.payload.states[uuid])
        {
            case "disconnected":
                imgOffline.SetActive(true);
                break;
            case "connected":
                imgOnline.SetActive(true);
                break;
        }
    }

    private void SetIcon(int iconNumber)
    {
    }

    /// <summary>
    /// Runs after the server accepts the friend request. It shows the confirmation with the saved
    /// nickname, removes the row, then notifies the socket server, whose reply goes to
    /// OnReceiveMessage.
    /// </summary>
    private void OnReceiveSendRequestFriend(DefaultResponse res)
    {
        LFPopupManager.Instance.Popup(
            string.Format(LFMasterData.GetString("NotificationPopup_Friend_Request"), requestNickname),
            Popup.Type_Popup.Warning,
            Popup.Type_Select.OK_Popup);
        ReleaseSelfInGrid();

        socket.io.MonoSingleton<LFSocketManager>.Instance.SendInviteFriend(uuid, OnReceiveMessage);
    }

    private void OnErrorSendRequestFriend(string code, string message)
    {
        Debug.Log("OnErrorSendRequestFriend - LFUserListItem");
    }

    private void OnReceiveCancelFriendRequest(DefaultResponse res)
    {
        ReleaseSelfInGrid();
    }

    private void OnErrorCancelFriendRequest(string code, string message)
    {
        Debug.Log("OnErrorCancelFriendRequest - LFUserListItem");
    }

    /// <summary>
    /// Tells the socket server about the deletion, then removes the row.
    /// </summary>
    private void OnReceiveDeleteFriend(DefaultResponse res)
    {
        socket.io.MonoSingleton<LFSocketManager>.Instance.SendDeleteFriend(uuid, OnReceiveMessage);
        ReleaseSelfInGrid();
    }

    private void OnReceiveFriends(IO.Swagger.Model.ResFriends response)
    {
        ReleaseSelfInGrid();
    }

    private void OnErrorDeleteFriend(string code, string message)
    {
        Debug.Log("OnErrorDeleteFriend - LFUserListItem");
    }

    private void OnReceiveRefuseRequestFriend(DefaultResponse res)
    {
        ReleaseSelfInGrid();

        socket.io.MonoSingleton<LFSocketManager>.Instance.SendDenyFriend(uuid, OnReceiveMessage);
    }

    private void OnErrorRefuseRequestFriend(string code, string message)
    {
        Debug.Log("OnErrorRefuseRequestFriend - LFUserListItem");
    }

    /// <summary>
    /// Does nothing until a callback is set through SetRemoveItemDelegate. Otherwise it hands this
    /// row and its user to that callback.
    /// </summary>
    public void ReleaseSelfInGrid()
    {
        if (removeCallback != null)
        {
            removeCallback(this, mUserInfo);
        }
    }

    /// <summary>
    /// Shows the add-success popup only when the formatted text is not empty, removes the row, then
    /// tells the socket server about the acceptance.
    /// </summary>
    public void OnReceiveAcceptFriend(DefaultResponse res)
    {
        // accept popup
        var format = LFMasterData.GetString("Friend_Popup_AddSuccess_Text_Description");
        var msg = string.Format(format, mUserInfo.Nickname);
        if(!string.IsNullOrEmpty(msg))
        { 
            LFPopupManager.Instance.Popup(msg, Popup.Type_Popup.Warning, Popup.Type_Select.OK_Popup);
        }

        ReleaseSelfInGrid();

        socket.io.MonoSingleton<LFSocketManager>.Instance.SendAcceptFriend(uuid, OnReceiveMessage);
    }

    private void OnErrorAcceptFriend(string code, string message)
    {
        Debug.Log("OnErrorAcceptFriend - LFUserListItem");

        // The error code string is parsed as an integer and cast to the result enum. Codes other
        // than the two cases below show nothing.
        LFAPIRESULTDEFINE errorCode = (LFAPIRESULTDEFINE)int.Parse(code);
        switch (errorCode)
        {
            //친구가 너무 많으시군요!
            case LFAPIRESULTDEFINE.REQUEST_FRIEND_SENDER_REQUEST_OVER:
                Debug.Log("OnReceiveError: REQUEST_FRIEND_SENDER_REQUEST_OVER");
                string overMyFriend = LFMasterData.GetString("Friend_Popup_FullMyFriend_Text_Description");
                LFPopupManager.Instance.Popup(overMyFriend, Popup.Type_Popup.Warning, Popup.Type_Select.OK_Popup);
                break;
            //상대방의 059 친구가 너무 많습니다.친구를 교환 할 수 없습니다.
            case LFAPIRESULTDEFINE.REQUEST_FRIEND_RECEIVER_RECEIVE_OVER:
                Debug.Log("OnReceiveError: REQUEST_FRIEND_RECEIVER_RECEIVE_OVER");
                var format = LFMasterData.GetString("Friend_Popup_FullMyFriend_Text_Description");
                var msg = string.Format(format, mUserInfo.Nickname);
                if(!string.IsNullOrEmpty(msg))
                { 
                    LFPopupManager.Instance.Popup(msg, Popup.Type_Popup.Warning, Popup.Type_Select.OK_Popup);
                }
                break;

        }
    }

    /// <summary>
    /// Shared reply handler for socket friend messages: it logs the reply and asks LFUserData to
    /// reload the friend list with no callbacks.
    /// </summary>
    private void OnReceiveMessage(string msg)
    {
        Debug.Log(msg);
        LFUserData.Instance.GetFriends(null, null);
    }

    /// <summary>
    /// Asks for confirmation before cancelling a sent request. The cancel is sent only from the
    /// popup's yes handler.
    /// </summary>
    private void OnClickCancelRequestFriend()
    {
        var cancelText = string.Format(LFMasterData.GetString("Alertpopup_frrq_cancel"), mUserInfo.Nickname);
        LFMainUIScene.instance.mainMenu.panelFriends.popupYesNo.Open();
        LFMainUIScene.instance.mainMenu.panelFriends.popupYesNo.Set(cancelText,
            OnClickYesCancelRequestFriend);
    }
    
    private void OnClickYesCancelRequestFriend(params object[] args)
    {
        // On success the row is removed; this path sends no socket message.
        LFUserData.Instance.DeleteRequstFriend(userIndex, OnReceiveCancelFriendRequest);
    }

    private void OnClickBtnSendRequestFriend()
    {
        Debug.Log("OnClickBtnSendRequestFriend");
        var popupText = LFMasterData.Format("Friend_Popup_FriendRequest_Text_Descirption", mUserInfo.Nickname);
        // Saved now because the success popup is shown later, from the response handler.
        requestNickname = mUserInfo.Nickname;
        LFMainUIScene.instance.mainMenu.panelFriends.popupYesNo.Open();
        LFMainUIScene.instance.mainMenu.panelFriends.popupYesNo.Set(popupText, OnClickYesSendRequest);
    }

    private void OnClickYesSendRequest(params object[] args)
    {
        LFUserData.Instance.RequstFriend(userIndex, OnReceiveSendRequestFriend);
    }

    private void OnClickBtnRefuseRequestFriend()
    {
        var refuseText = string.Format(LFMasterData.GetString("Alertpopup_frrq_refusal"), mUserInfo.Nickname);
        LFMainUIScene.instance.mainMenu.panelFriends.popupYesNo.Open();
        LFMainUIScene.instance.mainMenu.panelFriends.popupYesNo.Set(refuseText, OnClickOKRefuseRequestFriendPopup);
    }

    private void OnClickOKRefuseRequestFriendPopup(params object[] args)
    {
        Debug.Log("OnClickOKRefuseRequestFriendPopup - LFUserListItem");
        // The refusal is sent only after the popup is confirmed. OnReceiveRefuseRequestFriend then
        // removes the row and tells the socket server.
        LFUserData.Instance.RejectRequstFriend(userIndex, OnReceiveRefuseRequestFriend);
    }

    private void OnClickBtnDeleteFriend()
    {
        Debug.Log("OnClickBtnDeleteFriend");
        // Unlike the other popups, this text takes the nickname from the label, which Set filled
        // from the same UserInfo.
        var popupText = string.Format(LFMasterData.GetString("Friend_Popup_DeleteFriend"), nickName.text);
        LFMainUIScene.instance.mainMenu.panelFriends.popupYesNo.Open();
        LFMainUIScene.instance.mainMenu.panelFriends.popupYesNo.Set(popupText,
            OnClickOKDeleteFriendPopup);
    }

    private void OnClickOKDeleteFriendPopup(params object[] args)
    {
        Debug.Log("OnClickOKDeleteFriendPopup - LFUserListItem");
        LFUserData.Instance.DeleteFriend(userIndex, OnReceiveDeleteFriend);
    }

    public void OnClickBtnAccept()
    {
        // Sends the acceptance straight away, with no confirmation popup.
        LFUserData.Instance.AcceptRequstFriend(userIndex, OnReceiveAcceptFriend);
    }


    void OnClickUserIcon()
    {
        // isFriend is true only on the friends tab. The action handed to the user-info panel is
        // delete on the friends tab and send-request on the recommend tab. On other tabs it is
        // whatever delegateFriendUserInfo already held, which starts null.
        bool isFriend = false;
        if (m_Type == LFPanelFriends.Type_Tab.Frineds)
        {
            isFriend = true;
            delegateFriendUserInfo = OnClickBtnDeleteFriend;
        }
        else if (m_Type == LFPanelFriends.Type_Tab.Recommend)
        {
            delegateFriendUserInfo = OnClickBtnSendRequestFriend;
        }
        else
        {

        }

          
        // Blocks input while the user's costumes load. The success callback unblocks it before
        // opening the user-info panel with the costume data.
        LFPanelBlock.setActive(true, true);
        LFUserData.Instance.GetCostumes(
            mUserInfo.UserIdx,
            (res) =>
            {
                LFPanelBlock.setActive(false, true);

                var panelUserInfo = LFMainUIScene.OpenPanel<LFPanelUserInfo>(true);
                panelUserInfo.Init(mUserInfo, res.Data, isFriend, LFPanelUserInfo.FromWhere.FriendPanel, delegateFriendUserInfo);
            }
        );


    }

    #endregion // METHODS
}
