/*
 * Popup listing every mission of one chain. StartPopup stores the list, shows and animates the
 * popup open, then rebuilds the grid. Rows come from a prefab loaded from Resources once and
 * cached. Closing only clears the Animator flag, and on_complete_anim deactivates the object.
 */
using WELVIVIK;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using IO.Swagger.Api;
using IO.Swagger.Client;
using IO.Swagger.Model;
using IO.Swagger.V2.APIs;
using IO.Swagger.V2.Models;
using System;

public class LFPopupMissionDetail : MonoBehaviour {

    public UIButton btnClose;

    public Animator animOpenClose;
    
    protected GameObject itemPrefab;


    public UIGrid scrollGrid;
    public UIScrollView scrollView;

    private List<EventMission> itemLists;


    void Awake() 
    {
        btnClose.onClick.Add(new EventDelegate(OnClickClose));
    }

    public void StartPopup( List<EventMission> lists )
    {
        itemLists = lists;
        Open();
        RefreshDetailList();
    }

    //미션
    private void RefreshDetailList()
    {
        // A null or empty list hides the popup that Open has just shown.
        if (itemLists == null || itemLists.Count <= 0) {
            this.gameObject.SetActive(false);
            return;
        }

        if (itemPrefab == null)
        {
            itemPrefab = Resources.Load<GameObject>("Prefabs/UI/Popup/MissionItem");
            if (itemPrefab == null) {
                this.gameObject.SetActive(false);
                return;
            }
        }


        // Removes the rows of any earlier call before new ones are added.
        NGUITools.DestroyChildren(scrollGrid.transform);
        scrollGrid.Reposition();

        int progressingIdx = -1;
        for(int i = 0; i < itemLists.Count; ++i)
        {
            // Only the first entry with Status 1 or 2 goes on top with alreadyprogress false, so
            // only that row can show imageProgress. For example, Statuses [3, 2, 0] give rows in
            // the order 2, 0, 3.
            if (itemLists[i].Status == 1 || itemLists[i].Status == 2)
            {
                AddMissionItem(itemLists[i], false);
                progressingIdx = i;
                break;
            }
        }

        // 미완료 상태인 미션 리스트 추가
        for (int i = 0; i < itemLists.Count; ++i)
        {
            if (itemLists[i].Status != 3)
            {
                if(progressingIdx == i)
                    continue;
                
                AddMissionItem(itemLists[i], true);
            }
        }

        // 완료된 미션은 뒤에
        for (int i = 0; i < itemLists.Count; ++i)
        {
            if (itemLists[i].Status == 3) {
                if(progressingIdx == i)
                    continue;
                
                AddMissionItem(itemLists[i], true);
            }
        }

        scrollGrid.repositionNow = true;
        scrollView.ResetPosition();
        // Resets the scroll position again one frame later, so the reset sees the repositioned
        // rows.
        StartCoroutine(scrollPosition());
    }

    private void AddMissionItem(EventMission mission, bool alreadyprogress = false )
    {
        GameObject item = ( GameObject ) Instantiate(itemPrefab, scrollGrid.transform);
        if (item == null) return;

        LFPopupMissionDetailItem comp = item.GetComponent<LFPopupMissionDetailItem>();

        if (comp == null) return;

        comp.Init(mission, alreadyprogress);
    }

    private IEnumerator scrollPosition()
    {
        yield return null;
        scrollView.ResetPosition();
    }

    void Open() 
    {
        gameObject.SetActive(true);
        animOpenClose.SetBool("on", true);
    }

    void Close() 
    {
        animOpenClose.SetBool("on", false);
    }

    void OnClickClose() 
    {
        Close();
    }

    void on_complete_anim()
    {
        gameObject.SetActive(false);
    }

}
