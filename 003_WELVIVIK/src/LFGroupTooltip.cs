/*
 * A shared popup shown beside a group slot, offering up to two actions. The slot passes whether
 * the local player leads, whether the slot is the local player's own, whether leaving is allowed,
 * and the slot user's id. Init then relabels and rewires both buttons: my-info and, when allowed,
 * exit for the own slot; delegate and kick when the leader views another member; otherwise the
 * tooltip hides itself. Each action sends a socket request whose reply closes the tooltip and
 * shows a toast.
 */
using UnityEngine;
using IO.Swagger.V2.Models;

public class LFGroupTooltip : MonoBehaviour
{
    UIButton btn1;
    UIButton btn2;
    UIButton closeBtn;

    UILabel label1;
    UILabel label2;
    UILabel nicknameLabel;

    bool isMaster;
    bool isMine;
    bool canExit;

    string uuid;

    void Awake()
    {
        nicknameLabel = transform.Find("ID_name").GetComponent<UILabel>();
        btn1 = transform.Find("Btn1").GetComponent<UIButton>();
        btn2 = transform.Find("Btn2").GetComponent<UIButton>();

        label1 = transform.Find("Btn1/Txt").GetComponent<UILabel>();
        label2 = transform.Find("Btn2/Txt").GetComponent<UILabel>();

        // The root's own UIButton serves as the close area, so a tap anywhere on the tooltip's
        // background hides it.
        closeBtn = GetComponent<UIButton>();
        closeBtn.onClick.Add(new EventDelegate(OnClickClose));
    }

    public void Init(bool iamMaster, bool mine, bool exit, string userUuid)
    {
        gameObject.SetActive(true);
        isMaster = iamMaster;
        isMine = mine;
        canExit = exit;
        uuid = userUuid;
        Init();
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }
    void Init()
    {
        // The same tooltip is reused for every slot, so listeners are cleared first; otherwise
        // actions from earlier slots would stack on the buttons.
        btn1.onClick.Clear();
        btn2.onClick.Clear();

        if (isMine)
        {
            label1.text = LFMasterData.GetString("Main_Popup_Group_Mine_MyInfo");
            label2.text = LFMasterData.GetString("Main_Popup_Group_Mine_Exit");
            btn1.onClick.Add(new EventDelegate(OnClickMyInfo));
            if (canExit)
            {
                btn2.onClick.Add(new EventDelegate(OnClickExitGroup));
            }
            // The exit button is shown only when exit was allowed, which LFGroupBtn passes as true
            // only on the own slot while grouping.
            btn2.gameObject.SetActive(canExit);
        }
        else if (isMaster)
        {
            label1.text = LFMasterData.GetString("Main_Popup_Group_Host_Delegate");
            label2.text = LFMasterData.GetString("Main_Popup_Group_Host_Kick");
            btn1.onClick.Add(new EventDelegate(OnClickGroupEntrust));
            btn2.onClick.Add(new EventDelegate(OnClickGroupBan));
            btn2.gameObject.SetActive(true);
        }
        else
        {
            // A non-leader viewing another member gets no actions, so the tooltip hides itself;
            // the nickname below is still set on the hidden object.
            gameObject.SetActive(false);
        }

        if(isMine)
        {
            nicknameLabel.text = Singleton<LFUserData>.Instance.UserInfoV2.Nickname;
        }
        else
        {
            // uuid has to parse as an int, or int.Parse throws. An empty nickname is shown as "-".
            string Nickname = Singleton<LFUserData>.Instance.GetNickname(int.Parse(uuid));
            if (Nickname.Equals(string.Empty))
            {
                nicknameLabel.text = "-";
            }
            else
            {
                nicknameLabel.text = Nickname;
            }
        }
    }

    void OnClickMyInfo()
    {
        UserInfo info = Singleton<LFUserData>.Instance.UserInfoV2;
        gameObject.SetActive(false);
        LFBuilding.showMainBtn = true;
        LFPanelUserInfo popup = LFMainUIScene.OpenPanelExclusive<LFPanelUserInfo>(false);
        popup.Init(info, Singleton<LFUserData>.Instance.CostumesV2, false, LFPanelUserInfo.FromWhere.GroupTooltip);
    }

    void OnClickExitGroup()
    {
        // The reply is only logged: the tooltip closes and the toast shows whatever the reply
        // contains, and the same holds for the delegate and kick replies below.
        LFSocketManager.Instance.SendLeave(OnResponseLeave);
    }

    void OnResponseLeave(string msg)
    {
        Debug.Log(msg);
        gameObject.SetActive(false);
        LFSimpleToast.Show(LFMasterData.GetString("NotificationPopup_Group_Withdraw"));
    }

    void OnClickGroupEntrust()
    {
        LFSocketManager.Instance.SendSetLeader(uuid, OnResponseSetLeader);
    }

    void OnResponseSetLeader(string msg)
    {
        Debug.Log(msg);
        gameObject.SetActive(false);
        LFSimpleToast.Show(LFMasterData.GetString("NotificationPopup_Group_Entrust"));
    }

    void OnClickGroupBan()
    {
        Debug.Log("Ban!!");
        LFSocketManager.Instance.SendBan(uuid, OnResponseBan);
    }

    void OnResponseBan(string msg)
    {
        Debug.Log(string.Format("banned : {0}",msg));

        gameObject.SetActive(false);
        LFSimpleToast.Show(LFMasterData.GetString("NotificationPopup_Group_Kick"));
    }

    void OnClickClose()
    {
        gameObject.SetActive(false);
    }
}
