/*
 * A popup that lists friends or recent opponents who can be invited to a group. A toggle change,
 * the refresh button or the opener's OnEnableManual clears the old rows and asks the socket
 * manager for user states of the selected list. The reply is matched against the locally cached
 * users: one LFGroupInviteItem row is instantiated per cached user, and then the table is
 * repositioned. Rows are tracked in friendsObject and destroyed before each refresh and when the
 * popup is disabled.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using IO.Swagger.V2.Models;

public class LFGroupInvitePopup : LFPanelBase
{
    UITable table;
    GameObject groupInviteRawItem;

    UIButton closeBtn;
    UIButton refreshBtn;

    public UIToggle friendToggle;
    public UIToggle recentToggle;

    public UILabel friendLabel;
    public UILabel recentLabel;

    public GameObject friendCheckObj;
    public GameObject recentCheckObj;

    List<GameObject> friendsObject;

    void Awake()
    {
        // The row prefab is loaded once here and cloned for each user in GetUsersStateAck.
        groupInviteRawItem = Resources.Load("Prefabs/UI/Group/GroupInviteItem") as GameObject;
        table = transform.Find("List/Grid").GetComponent<UITable>();
        closeBtn = transform.Find("BtnClose").GetComponent<UIButton>();
        closeBtn.onClick.Add(new EventDelegate(OnClickClose));
        refreshBtn = transform.Find("BtnRefresh").GetComponent<UIButton>();
        refreshBtn.onClick.Add(new EventDelegate(OnClickRefresh));

        friendToggle.onChange.Add(new EventDelegate(SendUsersState));
        recentToggle.onChange.Add(new EventDelegate(SendUsersState));
    }

    IEnumerator Start()
    {
        // After a 0.1 second wait, the friends tab is selected with notification on, which runs
        // SendUsersState through the toggle's onChange.
        yield return new WaitForSeconds(0.1f);
        friendToggle.Set(true, true);
    }

    public override void onOpen()
    {
        base.onOpen();
    }
    public override void onClose()
    {
        base.onClose();
        // Deactivating the object after closing triggers OnDisable, which destroys the listed
        // rows.
        this.gameObject.SetActive(false);
    }

    public void OnEnableManual()
    {
        SendUsersState();
    }

    void OnClickRefresh()
    {
        SendUsersState();
    }

    void SendUsersState()
    {
        // 전에 있던 오브젝트들 청소
        ClearObjects();

        // 친구 or 최근 상대 불러오기
        if (friendToggle.value)
        {
            // The callback checks friendToggle again, so a reply that arrives after the user
            // switched to the recent tab is dropped instead of filling the wrong list.
            LFSocketManager.Instance.SendGetUsersState(json => { if (friendToggle.value) GetUsersStateAck(json); });
            friendLabel.color = LFColorDefine.YELLOW;
            recentLabel.color = Color.white;
            friendCheckObj.SetActive(true);
            recentCheckObj.SetActive(false);
        }
        else if (recentToggle.value)
        {
            // In the same way, a recent-users reply is dropped if the friends tab was selected
            // before it arrived.
            LFSocketManager.Instance.SendGetRecentUsersState(json => { if (!friendToggle.value) GetUsersStateAck(json); });
            recentLabel.color = LFColorDefine.YELLOW;
            friendLabel.color = Color.white;
            friendCheckObj.SetActive(false);
            recentCheckObj.SetActive(true);
        }



    }

    void GetUsersStateAck(string json)
    {
        Debug.Log(json);

        SC_Packet_GetUserState extra_data = SC_PacketBase.Deserialize<SC_Packet_GetUserState>(json);

        // The list is rebuilt for each reply; ClearObjects later destroys exactly the rows added
        // here.
        friendsObject = new List<GameObject>();
        // Users come from the locally cached friend or recent list, while only their states come
        // from this reply; a cached user without a key in states is shown as Offline.
        List<UserInfo> group = GetUsers();

        for (int i = 0; i < group.Count; i++)
        {
            GameObject groupInviteItem = Instantiate(groupInviteRawItem);
            groupInviteItem.transform.SetParent(table.transform, false);

            LFGroupInviteItem itemInfo = groupInviteItem.GetComponent<LFGroupInviteItem>();
            LFGroupInviteItem.Status status;
            string state;
            // States are keyed by the user index as text; for example, UserIdx 42 is looked up as
            // "42".
            if (!extra_data.payload.states.TryGetValue(group[i].UserIdx.ToString(), out state))
            {
                state = null;
            }
            // State strings that are not known also fall back to Offline. "grouped" maps to
            // Grouped, which the row draws with no indicator.
            switch (state)
            {
                case "disconnected":
                    status = LFGroupInviteItem.Status.Offline;
                    break;
                case "connected":
                    status = LFGroupInviteItem.Status.Online;
                    break;
                case "grouped":
                    status = LFGroupInviteItem.Status.Grouped;
                    break;
                case "ingame":
                    status = LFGroupInviteItem.Status.InGame;
                    break;
                default:
                    status = LFGroupInviteItem.Status.Offline;
                    break;
            }

            itemInfo.Set(status, group[i].UserIdx.ToString(), group[i].Nickname, group[i].UserPoint);
            friendsObject.Add(groupInviteItem);
        }

        // Reposition runs after all rows are parented, so the table lays out the complete set.
        table.Reposition();
    }

    private List<UserInfo> GetUsers()
    {
        List<UserInfo> users = new List<UserInfo>();

        // The choice rests on the friend toggle alone, so any state other than friends reads the
        // recent-users cache.
        if (friendToggle.value)
        {
            foreach (UserInfo u in Singleton<LFUserData>.Instance.FriendsV2.Values)
            {
                users.Add(u);
            }
        }
        else
        {
            foreach (UserInfo u in Singleton<LFUserData>.Instance.recentUsers.Values)
            {
                users.Add(u);
            }
        }
        

        return users;
    }

    void OnDisable()
    {
        ClearObjects();
    }

    private void ClearObjects()
    {
        // The list is null until the first reply arrives, so a clear before then does nothing.
        if(friendsObject == null)
        {
            return;
        }
        foreach (GameObject tmp in friendsObject)
        {
            Destroy(tmp);
        }
        friendsObject.Clear();
    }

    void OnClickClose()
    {
        LFMainUIScene.ClosePanel(this);
    }

    void OnChangedToggle()
    {
        if (friendToggle.value)
        {
            
        }
    }

}
