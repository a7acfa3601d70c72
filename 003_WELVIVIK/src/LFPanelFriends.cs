/*
 * Shows the player's friend list and friend-request views, and lets the player search a nickname
 * and send a friend request. Awake finds child widgets by hierarchy path and wires the button and
 * input callbacks, and onOpen opens on the friends tab. Show(Type_Tab) hides all five scroll
 * views, turns on the one for the tab, restyles the tab buttons and, for the friends, sent and
 * received tabs, asks LFUserData for friends; its callback, RefreashData, fills whichever view is
 * active from LFUserData's dictionaries. A search runs from input submit to GetFriendByName, then
 * to a yes/no popup whose confirm sends the request with the found user index.
 */
using IO.Swagger.Client;
using IO.Swagger.V2.Models;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 친구 관련 1. 친구 리스트 2. 친구 추가 3. 검색 (검색 된 정보로 바로 친구추가 할수 있도록)
/// </summary>
public class LFPanelFriends : LFPanelBase
{
    public delegate void OnClickOk();

    /// <summary>
    /// Frineds is the top-level friends tab; the other four are sub-tabs under the request tab,
    /// shown inside tabDetail. The value picks the view in Show and is also passed to
    /// LFScrollViewFriend.Set to tell the list which mode it shows.
    /// </summary>
    public enum Type_Tab
    {
        Frineds,
        Recommend,
        SNS,
        Request_Sent,
        Request_Received,
    }

    /// <summary>
    /// These private widgets are resolved in Awake by transform.Find; if a child path is renamed,
    /// Find returns null and the GetComponent call throws during Awake.
    /// </summary>
    UIButton btnClose;
    UIInput inputSearchBox;

    UIButton tabFriend;
    UIButton tabRequest;

    UIButton tabRecommend;
    UIButton tabSNS;
    UIButton tabRequestSent;
    UIButton tabRequestReceived;

    UILabel nameTabFriend;
    UILabel nameTabRequest;

    /// <summary>
    /// Empty-list notices, one per list; RefreashData turns each on when its LFUserData collection
    /// has zero entries.
    /// </summary>
    GameObject noticeFriend;
    GameObject noticeRequestSent;
    GameObject noticeRequestReceived;

    UISprite dotNotification;

    GameObject tabDetail;

    LFScrollViewFriend viewFriends;
    LFScrollViewFriend viewRequestRecommend;
    LFScrollViewFriend viewRequestSNS;
    LFScrollViewFriend viewRequestSent;
    LFScrollViewFriend viewRequestReceived;

    /// <summary>
    /// addFriendPopup is not looked up in Awake, so it must be assigned in the inspector;
    /// popupYesNo is overwritten in Awake by the child named popup_yes_no.
    /// </summary>
    public LFPopupYesNo addFriendPopup;
    public LFPopupYesNo popupYesNo;

    /// <summary>
    /// Set in pairs by Show: the active top-level tab gets the "on" background and a visible check
    /// mark, the other gets "off" and a hidden check.
    /// </summary>
    public UISprite tabFriendsBG;
    public UISprite tabRequestBG;

    public UISprite tabFriendsCheck;
    public UISprite tabRequestCheck;

    /// <summary>
    /// Records the tab last passed to Show; RefreashData does not read it and instead checks which
    /// view GameObject is active.
    /// </summary>
    private Type_Tab viewCurrent;

    private Animator animPanel;

    /// <summary>
    /// searchedNickName holds the last submitted nickname that passed the already-friend check; the
    /// not-found popup and the request-sent popup format it into their text.
    /// </summary>
    private string searchedNickName = string.Empty;
    private string searchedNickname = string.Empty;

    /// <summary>
    /// Latest recommend-friends response, kept after OnRecommendFriends hands its list to the
    /// recommend view.
    /// </summary>
    private ResRecommendFriends mResponseRecommendFriends;

    void Awake()
    {
        // All paths are relative to this panel's transform and must match the prefab exactly,
        // including spellings such as view_request_recieved.
        btnClose = transform.Find("frame/btn_back").GetComponent<UIButton>();
        btnClose.onClick.Add(new EventDelegate(OnClickBtnClose));

        inputSearchBox = transform.Find("frame/box_search/input").GetComponent<UIInput>();
        // Pressing submit in the search box starts the nickname search.
        inputSearchBox.onSubmit.Add(new EventDelegate(SendRequestFindUserFromInput));

        tabFriend = transform.Find("frame/tab_friend").GetComponent<UIButton>();
        tabFriend.onClick.Add(new EventDelegate(OnClickTabFriend));

        tabRequest = transform.Find("frame/tab_request").GetComponent<UIButton>();
        tabRequest.onClick.Add(new EventDelegate(OnClickTabRequest));

        tabRecommend = transform.Find("frame/tab_detail/tab1_off").GetComponent<UIButton>();
        tabSNS = transform.Find("frame/tab_detail/tab2_off").GetComponent<UIButton>();
        tabRequestSent = transform.Find("frame/tab_detail/tab3_off").GetComponent<UIButton>();
        tabRequestReceived = transform.Find("frame/tab_detail/tab4_off").GetComponent<UIButton>();

        tabRecommend.onClick.Add(new EventDelegate(OnClickTabRecommand));
        tabSNS.onClick.Add(new EventDelegate(OnClickTabSNS));
        tabRequestSent.onClick.Add(new EventDelegate(OnClickTabRequestSent));
        tabRequestReceived.onClick.Add(new EventDelegate(OnClickTabRequestReceived));

        nameTabFriend = transform.Find("frame/tab_friend/name").GetComponent<UILabel>();
        nameTabRequest = transform.Find("frame/tab_request/name").GetComponent<UILabel>();

        dotNotification = transform.Find("frame/tab_request/dot_notification").GetComponent<UISprite>();

        tabDetail = transform.Find("frame/tab_detail").gameObject;

        viewFriends = transform.Find("frame/view_friend").GetComponent<LFScrollViewFriend>();
        viewRequestRecommend = transform.Find("frame/view_recommend").GetComponent<LFScrollViewFriend>();
        viewRequestSNS = transform.Find("frame/view_SNS").GetComponent<LFScrollViewFriend>();
        viewRequestSent = transform.Find("frame/view_request_sent").GetComponent<LFScrollViewFriend>();
        viewRequestReceived = transform.Find("frame/view_request_recieved").GetComponent<LFScrollViewFriend>();

        // The search box placeholder comes from the master-data string table and is drawn in
        // white.
        var defaultText = LFMasterData.GetString("Friend_Button_Search");
        inputSearchBox.defaultText = defaultText;
        inputSearchBox.defaultColor = Color.white;

        noticeFriend = transform.Find("frame/view_friend/notice").gameObject;
        noticeRequestSent = transform.Find("frame/view_request_sent/notice").gameObject;
        noticeRequestReceived = transform.Find("frame/view_request_recieved/notice").gameObject;

        popupYesNo = transform.Find("popup_yes_no").GetComponent<LFPopupYesNo>();

        animPanel = GetComponent<Animator>();

        if (btnClose)
            btnClose.onClick.Add(new EventDelegate(this.OnClickBtnClose));
    }
    
    /// <summary>
    /// Opening always lands on the friends tab, which also starts a friends fetch, hides the main
    /// UI panel and drives the animator's "on" flag.
    /// </summary>
    public override void onOpen()
    {
        base.onOpen();
        Show(Type_Tab.Frineds);
        LFMainUIScene.instance.ShowMainUIPanel(false);
        animPanel.SetBool("on", true);
    }

    /// <summary>
    /// Closing only clears the animator flag; deactivating the object is left to on_complete_anim.
    /// </summary>
    public override void onClose()
    {
        base.onClose();
        animPanel.SetBool("on", false);
    }

    /// <summary>
    /// Restores the main UI before asking LFMainUIScene to close this panel, undoing what onOpen
    /// hid.
    /// </summary>
    public void OnClickBtnClose()
    {
        LFMainUIScene.instance.ShowMainUIPanel(true);
        LFMainUIScene.ClosePanel(this);
    }

    public void Show(Type_Tab type)
    {
        viewCurrent = type;

        // The click sound plays on every Show, including the one made by onOpen.
        LFSoundManager.Instance.Play(SoundName.ClickCommon);

        // Hiding all five views first leaves exactly one active after the switch, which
        // RefreashData relies on when it picks the active view.
        viewFriends.gameObject.SetActive(false);
        viewRequestRecommend.gameObject.SetActive(false);
        viewRequestSNS.gameObject.SetActive(false);
        viewRequestSent.gameObject.SetActive(false);
        viewRequestReceived.gameObject.SetActive(false);

        switch (type)
        {
            case Type_Tab.Frineds:
            {
                viewFriends.gameObject.SetActive(true);
                tabFriend.GetComponent<UISprite>().spriteName = "common_tab_on";
                tabRequest.GetComponent<UISprite>().spriteName = "common_tab_off";

                // Alpha 150 of 255 dims the label of the tab that is not selected.
                nameTabFriend.color = new Color32(255, 255, 255, 255);
                nameTabRequest.color = new Color32(255, 255, 255, 150);

                tabDetail.SetActive(false);

                // The fetch is asynchronous; OnReceiveFriends calls RefreashData when the data
                // arrives, and errors go to OnErrorFriends.
                LFUserData.Instance.GetFriends(OnReceiveFriends, OnErrorFriends);

                tabRequestBG.spriteName = "common_tab_off";
                tabRequestCheck.gameObject.SetActive(false);

                tabFriendsBG.spriteName = "common_tab_on";
                tabFriendsCheck.gameObject.SetActive(true);
            }
            break;
            // No data is fetched here; the tab handlers call GetRecommandFriends before Show, and
            // OnRecommendFriends fills this view.
            case Type_Tab.Recommend:
            {
                viewRequestRecommend.gameObject.SetActive(true);
                tabFriend.GetComponent<UISprite>().spriteName = "common_tab_on";
                tabRequest.GetComponent<UISprite>().spriteName = "common_tab_off";

                nameTabFriend.color = new Color32(255, 255, 255, 150);
                nameTabRequest.color = new Color32(255, 255, 255, 255);

                tabDetail.SetActive(true);
                // Setting the sub-tab toggle keeps the recommend button highlighted when this case
                // is reached from the top-level request tab.
                tabRecommend.GetComponent<UIToggle>().value = true;

                tabRequestBG.spriteName = "common_tab_on";
                tabRequestCheck.gameObject.SetActive(true);

                tabFriendsBG.spriteName = "common_tab_off";
                tabFriendsCheck.gameObject.SetActive(false);
            }
            break;
            // Only switches the view and top tab styling; OnClickTabSNS does not call Show, so
            // this case is reached through OnClickDetailTabBtn2.
            case Type_Tab.SNS:
            {
                viewRequestSNS.gameObject.SetActive(true);
                
                tabRequestBG.spriteName = "common_tab_on";
                tabRequestCheck.gameObject.SetActive(true);

                tabFriendsBG.spriteName = "common_tab_off";
                tabFriendsCheck.gameObject.SetActive(false);
            }
            break;
            case Type_Tab.Request_Sent:
            {
                viewRequestSent.gameObject.SetActive(true);

                // The same friends fetch refreshes this view, because RefreashData reads
                // RequestFriendsV2 when the sent view is active.
                LFUserData.Instance.GetFriends(OnReceiveFriends, OnErrorFriends);

                tabRequestBG.spriteName = "common_tab_on";
                tabRequestCheck.gameObject.SetActive(true);

                tabFriendsBG.spriteName = "common_tab_off";
                tabFriendsCheck.gameObject.SetActive(false);
            }
            break;
            case Type_Tab.Request_Received:
            {
                viewRequestReceived.gameObject.SetActive(true);

                // Likewise RefreashData reads ReceiveFriendsV2 for the received view once this
                // fetch returns.
                LFUserData.Instance.GetFriends(OnReceiveFriends, OnErrorFriends);

                tabRequestBG.spriteName = "common_tab_on";
                tabRequestCheck.gameObject.SetActive(true);

                tabFriendsBG.spriteName = "common_tab_off";
                tabFriendsCheck.gameObject.SetActive(false);
            }
            break;
        }
    }

    public void OnClickDetailTabBtn1()
    {
        Show(Type_Tab.Recommend);
    }

    public void OnClickDetailTabBtn2()
    {
        Show(Type_Tab.SNS);
    }

    public void OnClickDetailTabBtn3()
    {
        Show(Type_Tab.Request_Sent);
    }

    public void OnClickDetailTabBtn4()
    {
        Show(Type_Tab.Request_Received);
    }

    /// <summary>
    /// Order of checks: an existing friend is rejected first, then the nickname is stored and the
    /// box cleared, then an empty value is rejected. Example: submitting an empty box runs
    /// IsFriend(""), sets searchedNickName to "", clears the box and shows the nn_error1 warning.
    /// </summary>
    void SendRequestFindUserFromInput()
    {
        var nickName = string.Empty;
        
        nickName = inputSearchBox.value;

        if (LFUserData.Instance.IsFriend(nickName))
        {
            SingletonMonoBehaviour<LFPopupManager>.Instance.Popup(LFMasterData.GetString("Friend_Popup_AlreadyFriend_Text_Description"), Popup.Type_Popup.Warning, Popup.Type_Select.OK_Popup);
            return;
        }

        searchedNickName = nickName;
        inputSearchBox.value = string.Empty;

        Debug.Log("SendRequestFindUserFromInput- nickName: " + nickName);

        if (string.IsNullOrEmpty(nickName))
        {
            SingletonMonoBehaviour<LFPopupManager>.Instance.Popup(LFMasterData.GetString("Alerttoast_nn_error1"), Popup.Type_Popup.Warning, Popup.Type_Select.OK_Popup);
            return;
        }

        // A result goes to OnReceiveSearchFriend and a server error to OnErrorSearchFriend.
        LFUserData.Instance.GetFriendByName(nickName, OnReceiveSearchFriend, OnErrorSearchFriend);
    }

    /// <summary>
    /// args[0] is the UserIdx that OnReceiveSearchFriend passed to addFriendPopup.Set; the unboxing
    /// cast needs it to be a boxed int exactly.
    /// </summary>
    public void OnClickBtnRequestFriend(object[] args)
    {
        Debug.Log("OnClickBtnRequestFriend- userIndex: " + args[0]);

        var userIndex = (int)args[0];

        // Only a success callback is passed here, so OnReceiveRequestFriend runs on success.
        LFUserData.Instance.RequstFriend(userIndex, OnReceiveRequestFriend);
    }

    /// <summary>
    /// Fills just the first active view among friends, sent and received; the recommend and SNS
    /// views are not touched. The three notices are updated every time, whatever view is shown.
    /// </summary>
    void RefreashData()
    {
        if (viewFriends.gameObject.GetActive())
        {
            // Copies the dictionary values into a new list before handing them to the view.
            var friendsList = new List<UserInfo>(LFUserData.Instance.FriendsV2.Values);
            viewFriends.Set(friendsList, Type_Tab.Frineds);
        }
        else if (viewRequestSent.gameObject.GetActive())
        {
            var friendsList = new List<UserInfo>(LFUserData.Instance.RequestFriendsV2.Values);
            viewRequestSent.Set(friendsList, Type_Tab.Request_Sent);
        }
        else if (viewRequestReceived.gameObject.GetActive())
        {
            var friendsList = new List<UserInfo>(LFUserData.Instance.ReceiveFriendsV2.Values);
            viewRequestReceived.Set(friendsList, Type_Tab.Request_Received);
        }

        if (LFUserData.Instance.FriendsV2.Count == 0)
            noticeFriend.SetActive(true);
        else
            noticeFriend.SetActive(false);

        if (LFUserData.Instance.RequestFriendsV2.Count == 0)
            noticeRequestSent.SetActive(true);
        else
            noticeRequestSent.SetActive(false);

        if (LFUserData.Instance.ReceiveFriendsV2.Count == 0)
            noticeRequestReceived.SetActive(true);
        else
            noticeRequestReceived.SetActive(false);
    }

    void OnReceiveFriends()
    {
        Debug.Log("OnReceiveFriends");
        RefreashData();
    }

    /// <summary>
    /// int.Parse throws on a non-numeric code, and codes other than the two cases are only logged.
    /// </summary>
    private void OnErrorFriends(string code, string message)
    {
        Debug.Log(string.Format("{0} : {1}", code, message));
        switch ((LFAPIRESULTDEFINE)int.Parse(code))
        {
            case LFAPIRESULTDEFINE.ALREADY_FRIEND:
                {
                    Debug.Log("OnReceiveError: ALREADY_FRIEND");
                    // The popup key is built from the code, as "servererror_" followed by the code
                    // text.
                    string translation = LFMasterData.GetString(string.Format("servererror_{0}", code));
                    SingletonMonoBehaviour<LFPopupManager>.Instance.Popup(translation, Popup.Type_Popup.Popup_Error, Popup.Type_Select.OK_Popup);
                }
                break;
            case LFAPIRESULTDEFINE.REQUEST_FRIEND_ALREADY_SENDED:
                {
                    Debug.Log("OnReceiveError: REQUEST_FRIEND_ALREADY_SENDED");
                    string translation = LFMasterData.GetString(string.Format("servererror_{0}", code));
                    SingletonMonoBehaviour<LFPopupManager>.Instance.Popup(translation, Popup.Type_Popup.Popup_Error, Popup.Type_Select.OK_Popup);
                }
                break;
        }
    }

    /// <summary>
    /// When response.Data.User is null nothing happens, so no popup appears.
    /// </summary>
    public void OnReceiveSearchFriend(ResUserInfo response)
    {
        var friend = response.Data.User;
        if (friend != null)
        {
            var info = LFMasterData.Format("Friend_Popup_FriendRequest_Text_Descirption", friend.Nickname);
            addFriendPopup.Open();
            // The popup's confirm calls OnClickBtnRequestFriend with the found user's UserIdx as
            // its argument.
            addFriendPopup.Set(info, OnClickBtnRequestFriend, null, friend.UserIdx);
            searchedNickname = friend.Nickname;
        }
    }

    /// <summary>
    /// Maps search errors to popups; for an empty result the stored searchedNickName is formatted
    /// into the not-exist message.
    /// </summary>
    private void OnErrorSearchFriend(string code, string message)
    {
        Debug.Log("OnErrorSearchFriend - frined panel");

        Debug.Log(string.Format("{0} : {1}", code, message));

        switch ((LFAPIRESULTDEFINE)int.Parse(code))
        {
            case LFAPIRESULTDEFINE.ALREADY_FRIEND:
                {
                    Debug.Log("OnReceiveError: ALREADY_FRIEND");
                    string translation = LFMasterData.GetString("Friend_Popup_AlreadyFriend_Text_Description");
                    SingletonMonoBehaviour<LFPopupManager>.Instance.Popup(translation, Popup.Type_Popup.Popup_Error, Popup.Type_Select.OK_Popup);
                }
                break;
            case LFAPIRESULTDEFINE.SYSTEM_ERROR_EMPTY_RESULT:
                {
                    Debug.Log("OnReceiveError: SYSTEM_ERROR_EMPTY_RESULT");

                    var info = LFMasterData.GetString("Friend_Popup_NotExist_Text_Description");
                    string translation = string.Format(info, searchedNickName);
                    SingletonMonoBehaviour<LFPopupManager>.Instance.Popup(translation, Popup.Type_Popup.Popup_Error, Popup.Type_Select.OK_Popup);
                }
                break;
        }
    }

    /// <summary>
    /// The success message uses searchedNickName, the text the player typed, not the nickname
    /// returned by the server.
    /// </summary>
    void OnReceiveRequestFriend(DefaultResponse res)
    {
        SingletonMonoBehaviour<LFPopupManager>.Instance.Popup(string.Format(LFMasterData.GetString("NotificationPopup_Friend_Request"), searchedNickName), Popup.Type_Popup.Warning, Popup.Type_Select.OK_Popup);
    }

    /// <summary>
    /// Maps friend-request error codes to warning popups; codes outside the four cases are only
    /// logged.
    /// </summary>
    private void OnErrorRequestFriend(string code, string message)
    {
        Debug.Log("OnErrorRequestFriend - frined panel");

        Debug.Log(string.Format("{0} : {1}", code, message));

        switch ((LFAPIRESULTDEFINE)int.Parse(code))
        {
            case LFAPIRESULTDEFINE.REQUEST_FRIEND_ALREADY_SENDED:
                {
                    string translation = LFMasterData.GetString("Friend_Popup_AlreadyRequest_Text_Descirption");
                    SingletonMonoBehaviour<LFPopupManager>.Instance.Popup(translation, Popup.Type_Popup.Warning, Popup.Type_Select.OK_Popup);
                }
                break;
            case LFAPIRESULTDEFINE.REQUEST_FRIEND_RECEIVER_RECEIVE_OVER:
                {
                    string translation = LFMasterData.GetString("Friend_Popup_FullReceiveList_Text_Description");
                    SingletonMonoBehaviour<LFPopupManager>.Instance.Popup(translation, Popup.Type_Popup.Warning, Popup.Type_Select.OK_Popup);
                }
                break;
            case LFAPIRESULTDEFINE.REQUEST_FRIEND_SENDER_REQUEST_OVER:
                {
                    string translation = LFMasterData.GetString("Friend_Popup_FullSendList_Text_Description");
                    SingletonMonoBehaviour<LFPopupManager>.Instance.Popup(translation, Popup.Type_Popup.Warning, Popup.Type_Select.OK_Popup);   
                }
                break;
            case LFAPIRESULTDEFINE.ALREADY_FRIEND:
                {
                    string translation = LFMasterData.GetString("Friend_Popup_AlreadyFriend_Text_Description");
                    SingletonMonoBehaviour<LFPopupManager>.Instance.Popup(translation, Popup.Type_Popup.Warning, Popup.Type_Select.OK_Popup);
                }
                break;
        }
    }
    
    /// <summary>
    /// When response.Data.Friends is null the recommend view keeps whatever it showed before.
    /// </summary>
    private void OnRecommendFriends(ResRecommendFriends response)
    {
        Debug.Log("OnRecommendFriends");

        Debug.Log(response.ToJson());

        mResponseRecommendFriends = response;

        if (response.Data.Friends != null)
        {
            viewRequestRecommend.Set(response.Data.Friends, Type_Tab.Recommend);
        }
    }
    
    public void OnClickTabFriend()
    {
        Show(Type_Tab.Frineds);
    }
    
    public void OnClickTabRequest()
    {
        // The fetch starts before Show, so its reply can arrive after the view is visible and fill
        // it then.
        LFUserData.Instance.GetRecommandFriends(0, OnRecommendFriends);
        Show(Type_Tab.Recommend);
    }
    
    public void OnClickTabRecommand()
    {
        LFUserData.Instance.GetRecommandFriends(0, OnRecommendFriends);
        Show(Type_Tab.Recommend);
    }
    
    public void OnClickTabSNS()
    {
        // The SNS tab shows a toast and a different sound and does not switch views.
        LFSimpleToast.Show(LFMasterData.GetString("NotificationPopup_WillbeUpdate"), 0f);
        LFSoundManager.Instance.Play(SoundName.ClickCommonSimpleDeac);
    }

    public void OnClickTabRequestSent()
    {
        // Show starts a friends fetch; the list is then filled at once from the cached dictionary,
        // and filled again by RefreashData when the fetch returns.
        Show(Type_Tab.Request_Sent);

        var friendsList = new List<UserInfo>(LFUserData.Instance.RequestFriendsV2.Values);
        viewRequestSent.Set(friendsList, Type_Tab.Request_Sent);
    }

    public void OnClickTabRequestReceived()
    {
        // Same pattern as the sent tab, using ReceiveFriendsV2 for the immediate fill.
        Show(Type_Tab.Request_Received);

         var friendsList = new List<UserInfo>(LFUserData.Instance.ReceiveFriendsV2.Values);
        viewRequestReceived.Set(friendsList, Type_Tab.Request_Received);
    }
    
    /// <summary>
    /// Deactivates the whole panel object, hiding it until it is activated again.
    /// </summary>
    void on_complete_anim()
    {
        gameObject.SetActive(false);
    }
}
