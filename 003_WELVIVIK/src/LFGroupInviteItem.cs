/*
 * One row of the invite list: it shows a user's nickname, tier points and a status indicator, and
 * it sends a group invite when clicked. Set stores the status and user id, then refreshes the
 * labels and wires the button. Only Online rows send an invite. On success, the reply records the
 * user as invited and redraws the indicator; on any error, it shows a popup saying the invite is
 * impossible.
 */
using UnityEngine;
using IO.Swagger.V2.Models;

public class LFGroupInviteItem : MonoBehaviour
{
    public enum Status
    {
        Offline = 0, Inviting, InGame, Online, Grouped
    }

    public UILabel nickNameLabel;
    public UILabel tierPointLabel;

    Status currentStatus;
    string userUuid;
    string userNickname;

    // 상태표시 게임오브젝트
    public GameObject inviting;
    public GameObject connected;
    public GameObject disconnected;
    public GameObject inGame;

    public UIButton inviteBtn;

    /// <summary>
    /// Each call adds another OnClickInvite listener through SetButton, so every Set call on the
    /// same row adds one more handler per click.
    /// </summary>
    public void Set(Status status, string uuid, string nickname, int tierPoint)
    {
        currentStatus = status;
        userUuid = uuid;
        userNickname = nickname;

        SetStatusLabel();
        SetNickname();
        SetTierPoint(tierPoint);
        SetButton();
    }

    void SetStatusLabel()
    {
        // All four indicators are cleared first, so at most one is active. Grouped has no case, so
        // a Grouped row shows none.
        inviting.SetActive(false);
        connected.SetActive(false);
        disconnected.SetActive(false);
        inGame.SetActive(false);

        switch (currentStatus)
        {
            case Status.InGame:
                inGame.SetActive(true);
                break;

            case Status.Inviting:
                inviting.SetActive(true);
                break;

            case Status.Online:
                // An online user that the socket manager reports as not invitable shows the
                // inviting indicator instead of connected.
                if (LFSocketManager.Instance.AbleInvite(userUuid))
                {
                    connected.SetActive(true);
                }
                else
                {
                    inviting.SetActive(true);
                }
                break;

            case Status.Offline:
                disconnected.SetActive(true);
                break;
        }
    }

    void SetNickname()
    {
        nickNameLabel.text = userNickname;
    }

    void SetTierPoint(int tierPoint)
    {
        tierPointLabel.text = tierPoint.ToString();
    }

    void SetButton()
    {
        inviteBtn.onClick.Add(new EventDelegate(OnClickInvite));
    }

    void OnClickInvite()
    {
        switch (currentStatus)
        {
            // currentStatus is not changed after a successful invite; only the shown indicator is
            // redrawn later.
            case Status.Online:
                LFSocketManager.Instance.SendInvite(userUuid, OnReceiveInvite);
                LFSoundManager.Instance.Play(SoundName.ClickCommon);
                Debug.Log("초대!!");
                break;
            default:
                LFSoundManager.Instance.Play(SoundName.ClickCharacterDeac);
                break;
        }
    }

    void OnReceiveInvite(string ack)
    {
        Debug.Log(ack);
        SC_Packet_Invite jtoken = SC_PacketBase.Deserialize<SC_Packet_Invite>(ack);
        // An error of "0" counts as success; any other value, including a different code, shows
        // the failure popup.
        switch (jtoken.error)
        {
            case "0":
                SingletonMonoBehaviour<LFPopupManager>.Instance.Popup(string.Format(LFMasterData.GetString("NotificationPopup_Group_Invite"), userNickname), Popup.Type_Popup.Warning, Popup.Type_Select.OK_Popup);
                // The user is recorded before SetStatusLabel runs, so the redraw happens after the
                // socket manager knows of the invite.
                LFSocketManager.Instance.InvitedFriend(userUuid);
                SetStatusLabel();
                break;
            default:
                SingletonMonoBehaviour<LFPopupManager>.Instance.Popup(string.Format(LFMasterData.GetString("NotificationPopup_Group_Impossible"), userNickname), Popup.Type_Popup.Warning, Popup.Type_Select.OK_Popup);
                break;
        }
    }
}
