/*
 * Builds the friend list rows for a friends panel tab. Each Set clones a hidden template row into
 * the grid, one per record, and wires each row's remove delegate to OnDeleteItemCallback. It then
 * resets the scroll position and clip area for the tab. Removing a row updates the list and grid,
 * and on the received-request tab it also updates the main menu's friend badge count.
 */
using UnityEngine;
using System.Collections.Generic;
using IO.Swagger.Model;
using DG.Tweening;

public class LFScrollViewFriend : MonoBehaviour {
    LFItemUserList prefabItem;
    UIGrid grid;
    UIScrollView scrollView;
    LFPanelFriends.Type_Tab tabType;

    List<LFItemUserList> itemList = new List<LFItemUserList>();

    void Awake()
    {
        // The "item_user_list" child is the template that rows are cloned from.
        prefabItem = transform.Find("item_user_list").GetComponent<LFItemUserList>();
        scrollView = transform.Find("scroll_view").GetComponent<UIScrollView>();
        grid = transform.Find("scroll_view/grid").GetComponent<UIGrid>();
    }

    public void Set(List<IO.Swagger.V2.Models.FriendsRequest> listUserInfo, LFPanelFriends.Type_Tab type)
    {
        tabType = type;

        gameObject.SetActive(true);

        // Old rows are destroyed and the list is cleared, so each Set replaces the content rather
        // than adding to it.
        NGUITools.DestroyChildren(grid.transform);
        itemList.Clear();

        if (listUserInfo != null)
        {
            for (int i = 0; i < listUserInfo.Count; ++i)
            {
                GameObject obj = Instantiate(prefabItem.gameObject);
                LFItemUserList item = obj.GetComponent<LFItemUserList>();
                // Parenting under the grid and resetting the scale make the clone lay out as a
                // grid cell.
                item.transform.parent = grid.transform;
                item.transform.localScale = Vector3.one;
                item.gameObject.SetActive(true);
                item.Set(type, listUserInfo[i]);
                item.SetRemoveItemDelegate(OnDeleteItemCallback);

                itemList.Add(item);
            }

            // Flags the grid to lay out the new rows.
            grid.repositionNow = true;
        }

        ReFreshPosition(type);
    }

    /// <summary>
    /// Same flow for user records, except that this overload does not activate the object.
    /// </summary>
    public void Set(List<IO.Swagger.V2.Models.UserInfo> listUserInfo, LFPanelFriends.Type_Tab type)
    {
        tabType = type;

        NGUITools.DestroyChildren(grid.transform);

        itemList.Clear();

        if (listUserInfo != null)
        {
            for (int i = 0; i < listUserInfo.Count; ++i)
            {
                GameObject obj = Instantiate(prefabItem.gameObject);
                LFItemUserList item = obj.GetComponent<LFItemUserList>();
                item.transform.parent = grid.transform;
                item.transform.localScale = Vector3.one;
                item.gameObject.SetActive(true);
                item.Set(type, listUserInfo[i]);
                item.SetRemoveItemDelegate(OnDeleteItemCallback);

                itemList.Add(item);
            }

            grid.repositionNow = true;
        }

        ReFreshPosition(type);
    }

    /// <summary>
    /// Scrolls back to the top and sizes the clip rect per tab: the friends tab, which has no
    /// detail tabs, uses a taller, full-width area.
    /// </summary>
    void ReFreshPosition(LFPanelFriends.Type_Tab type)
    {
        // Position and clip offset are zeroed together so the content and clip area stay aligned
        // at the top.
        scrollView.transform.localPosition = Vector3.zero;
        scrollView.panel.clipOffset = Vector2.zero;

        if (type == LFPanelFriends.Type_Tab.Frineds)
        {
            scrollView.panel.SetRect(0, -107, 1920, 660);
        }
        else
        {
            scrollView.panel.SetRect(0, -182, 1894, 544);
        }
    }

    public void OnDeleteItemCallback(LFItemUserList item, IO.Swagger.V2.Models.UserInfo info)
    {
        // Removes the row from the list, the grid and the scene, then lays out the remaining rows.
        itemList.Remove(item);

        grid.RemoveChild(item.transform);
        Destroy(item.gameObject);

        grid.repositionNow = true;

        //거절, 요청이 일어나는 요청받은 tap에서 request tap과 연동되는 new alarm 처리해줌
        if (tabType == LFPanelFriends.Type_Tab.Request_Received)
        {
            // The remaining row count becomes the new-request badge count.
            int count = itemList.Count;
            LFMainUIScene.instance.mainMenu.refreshFriendNewBadgeByFriendTab(count);
        }
    }
}
