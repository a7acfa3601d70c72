/*
 * Builds the group bar from the socket manager's group data and handles group socket events. Awake
 * subscribes to five socket events and OnDestroy removes them. Start, only after login, connects
 * the socket, builds the buttons and reports the game-end state. Init lays out one button per
 * member, reusing myGroupBtn for the local player, and adds a Plus slot for the leader while the
 * group has fewer than three members; OnGroupChanged destroys the created buttons and rebuilds. An
 * incoming invite opens a yes/no popup, and the accept or reject answer is sent back with the
 * local user's id and nickname.
 */
using UnityEngine;
using System.Collections.Generic;
using IO.Swagger.V2.Models;

public class LFGroupUIPanel : MonoBehaviour
{
    GameObject groupBtnRaw;
    public LFGroupBtn myGroupBtn;

    List<LFGroupBtn> groupBtns;

    public LFPopupYesNo invitePopup;

    Transform transButtons;

    protected InvitationData getInvitationData;

    void Awake()
    {
        groupBtnRaw = Resources.Load("Prefabs/UI/Group/GroupBtn") as GameObject;
        groupBtns = new List<LFGroupBtn>();
        transButtons = transform.Find("buttons");

        LFSocketManager.Instance.onReceiveInvited += OnInvited;
        LFSocketManager.Instance.onReceiveResponseOfInvitation += OnResponseOfInvitation;
        LFSocketManager.Instance.onReceiveJoinedGroup += OnJoinedGroup;
        LFSocketManager.Instance.onReceiveLeavedGroup += OnLeavedGroup;
        LFSocketManager.Instance.onReceiveGroupChanged += OnGroupChanged;

        getInvitationData = null;
    }

    /// <summary>
    /// Unsubscribing keeps the socket manager from calling handlers of a destroyed panel; it is
    /// skipped when no instance exists.
    /// </summary>
    void OnDestroy()
    {
        if (LFSocketManager.Instance == null)
        {
            return;
        }
        LFSocketManager.Instance.onReceiveInvited -= OnInvited;
        LFSocketManager.Instance.onReceiveResponseOfInvitation -= OnResponseOfInvitation;
        LFSocketManager.Instance.onReceiveJoinedGroup -= OnJoinedGroup;
        LFSocketManager.Instance.onReceiveLeavedGroup -= OnLeavedGroup;
        LFSocketManager.Instance.onReceiveGroupChanged -= OnGroupChanged;
    }

    void Start()
    {
        // Without a login, nothing is connected or built, though the event handlers from Awake
        // stay subscribed.
        if (Singleton<LFUserData>.Instance.DidLogin)
        {
            LFSocketManager.Instance.Connect();
            Init();

            LFSocketManager.Instance.SendSetStateForGameEnd(OnReceiveSetStateForGameEnd);
        }
    }

    void OnReceiveSetStateForGameEnd(string msg)
    {
        Debug.Log(msg);
    }

    void Init()
    {
        LFGroupData ld = LFSocketManager.Instance.groupData;
        // With no group data, no buttons are built, not even Plus.
        if (ld == null || ld.groupMembers == null)
        {
            return;
        }
        int currentMemberCount = 0;
        // Group 생성 후, 멤버가 3명이 아니면 Plus 버튼 생성
        // Host(LFGroupBtn.Type.Master) --> 멤버 나열, 멤버가 3명 미만인 경우 Plus 버튼 생성
        // Member(LFGroupBtn.Type.Member) --> 멤버 나열
        for (int i = 0; i < ld.groupMembers.Count; i++)
        {
            LFGroupBtn.Type BtnType;
            if (ld.groupMembers[i].isMaster)
            {
                BtnType = LFGroupBtn.Type.Master;
            }
            else
            {
                BtnType = LFGroupBtn.Type.Member;
            }

            // The local player's slot reuses the fixed myGroupBtn and does not advance the
            // position; every other member gets a new button 90 units to the right of the last.
            // For example, with members leader-me, A and B, A sits at x 0 and B at x 90.
            if (ld.groupMembers[i].isMine && myGroupBtn != null)
            {
                myGroupBtn.Init(BtnType, ld.iAmMaster, ld.groupMembers[i], ld.IsGrouping());
            }
            else
            {
                LFGroupBtn btn = MakeBtn();
                btn.Init(BtnType, ld.iAmMaster, ld.groupMembers[i], ld.IsGrouping());
                btn.transform.localPosition = new Vector3(currentMemberCount * 90, 0, 0);
                ++currentMemberCount;
            }
            
        }

        // The Plus slot goes after the members only when the local player leads and there are
        // fewer than 3 members. For example, with me as leader plus one other member, the member
        // sits at x 0 and Plus at x 90.
        if (ld.groupMembers.Count < 3 && ld.iAmMaster)
        {
            LFGroupBtn btn = MakeBtn();
            btn.Init(LFGroupBtn.Type.Plus);
            btn.transform.localPosition = new Vector3((currentMemberCount++) * 90, 0, 0);
        }
    }

    /// <summary>
    /// Only buttons made by MakeBtn are destroyed; myGroupBtn stays and is initialised again by the
    /// next Init.
    /// </summary>
    void ClearBtns()
    {
        foreach (LFGroupBtn btn in groupBtns)
        {
            Destroy(btn.gameObject);
        }
        groupBtns.Clear();
    }

    LFGroupBtn MakeBtn()
    {
        GameObject btnobj = Instantiate(groupBtnRaw);
        btnobj.transform.SetParent(transButtons, false);
        LFGroupBtn btn = btnobj.GetComponent<LFGroupBtn>();
        groupBtns.Add(btn);
        return btn;
    }

    void OnInvited(string msg)
    {
        // Invites that arrive before the tutorial reaches the battle step are ignored without any
        // popup.
        if (LFTutorialManager.Instance.CheckStep(LFTutorialManager.TutorialStep.TutoBattle))
        {
            SC_Packet_Invited data = SC_PacketBaseListener.Deserialize<SC_Packet_Invited>(msg);
            Debug.Log(string.Format("OnInvited : {0}", data.extra_data.user_nickname));

            SC_Packet_Invited jtoken = SC_PacketBaseListener.Deserialize<SC_Packet_Invited>(msg);
            getInvitationData = jtoken.extra_data;
            invitePopup.Open();
            // The invitation id is passed as args[0], which the accept and reject handlers send
            // back to the server.
            invitePopup.Set(string.Format(LFMasterData.GetString("Alertpopup_grrq"), jtoken.extra_data.user_nickname), new Popup.OnClickOk(OnClickInviteAccept), new Popup.OnClickNo(OnClickInviteReject), new object[] { jtoken.invitation_id });
        }
        else
        {

        }
    }

    void OnResponseOfInvitation(string msg)
    {
        Debug.Log(string.Format("OnResponseOfInvitation : {0}", msg));

        SC_Packet_ResponseOfInvitation data = SC_PacketBaseListener.Deserialize<SC_Packet_ResponseOfInvitation>(msg);
        switch (data.result)
        {
            // Result values other than accept and reject are ignored.
            case "accept":
                InvitationData result = data.extra_data;
                SingletonMonoBehaviour<LFPopupManager>.Instance.Popup(
                    string.Format(LFMasterData.GetString("NotificationPopup_Group_Join"), result.user_nickname),
                    Popup.Type_Popup.Warning,
                    Popup.Type_Select.OK_Popup);
                break;
            case "reject":
                InvitationData result2 = data.extra_data;

                // 거절한 친구들 데이터 추가
                LFSocketManager.Instance.RejectedFriend(result2.user_id);

                SingletonMonoBehaviour<LFPopupManager>.Instance.Popup(
                    string.Format(LFMasterData.GetString("NotificationPopup_Group_Refuse"), result2.user_nickname),
                    Popup.Type_Popup.Warning,
                    Popup.Type_Select.OK_Popup);
                break;
        }
    }

    void OnJoinedGroup(string msg)
    {
        Debug.Log(string.Format("OnJoinedGroup : {0}", msg));
    }

    void OnLeavedGroup(string msg)
    {
        Debug.Log(string.Format("OnLeavedGroup : {0}", msg));
    }

    void OnGroupChanged(string msg)
    {
        Debug.Log(string.Format("OnGroupChanged : {0}", msg));
        // Every group change triggers a full rebuild rather than an in-place update.
        ClearBtns();
        Init();
    }

    void OnClickInviteAccept(object[] args)
    {
        // The answer carries the invitation id together with the local user's index and nickname.
        LFSocketManager.Instance.SendAcceptInvitation(args[0].ToString(), Singleton<LFUserData>.Instance.UserInfoV2.UserIdx.ToString(), Singleton<LFUserData>.Instance.UserInfoV2.Nickname, OnReceiveAcceptInvitation);

        Debug.LogError(getInvitationData.user_icon);
        // The inviter is added to the local group data from the stored invitation right away,
        // without waiting for the server's reply.
        if (getInvitationData != null && LFSocketManager.Instance.groupData != null)
        {
            LFSocketManager.Instance.groupData.AddMember(getInvitationData.user_id, getInvitationData.user_nickname, getInvitationData.user_score, getInvitationData.user_icon, false);
        }
    }

    void OnReceiveAcceptInvitation(string msg)
    {
        Debug.Log(msg);
        SC_Packet_AcceptInvitation data = SC_PacketBase.Deserialize<SC_Packet_AcceptInvitation>(msg);
    }

    void OnClickInviteReject(object[] args)
    {
        LFSocketManager.Instance.SendRejectInvitation(args[0].ToString(), Singleton<LFUserData>.Instance.UserInfoV2.UserIdx.ToString(), Singleton<LFUserData>.Instance.UserInfoV2.Nickname, OnReceiveRejectInvitation);
    }

    void OnReceiveRejectInvitation(string msg)
    {
        Debug.Log(msg);
        SC_Packet_RejectInvitation data = SC_PacketBase.Deserialize<SC_Packet_RejectInvitation>(msg);
    }


}
