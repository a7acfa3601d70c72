/*
 * Builds one shop list. InitView makes a copy of prefabItem for each matching, active product row,
 * places it under the grid and gives it the purchase callback. RefreshWallet asks every built item
 * to update its wallet state.
 */
using UnityEngine;
using System.Collections.Generic;

public class LFScrollViewShop : MonoBehaviour 
{
    public LFItemShopBase prefabItem;
    public UIGrid grid;

    public delegate void OnPanelEventDelegate(LFItemShopBase item);
    protected OnPanelEventDelegate panelCallback;

    protected List<LFItemShopBase> itemLists;

	public void InitView<T>(List<LFDBshopdata> list, string producttype, OnPanelEventDelegate panelDelegate)
        where T : LFItemShopBase
    {
        // LFPanelShop calls this once per view, guarded by isLoadShopData; items from an earlier
        // call are not removed from the grid.
        itemLists = new List<LFItemShopBase>();

        for (int i = 0; i < list.Count; i++) {
            if (list [i].producttype != producttype)
                continue;

            if (list [i].activate != 1) // activate 값이 1인 것만 보여줌
                continue;
			
			if (list [i].productid == "ibt_materiongacha_01") // 튜토리얼에서 사용 되는 가챠는 숨긴다.
				continue;
            
            GameObject itemObject = Instantiate(prefabItem.gameObject) as GameObject;
            T v = itemObject.GetComponent<T>();

            // Setting the parent keeps the world scale, so localScale is reset to one under the
            // grid.
            v.transform.parent = grid.transform;
            v.transform.localScale = Vector3.one;
            v.gameObject.SetActive(true);
			v.initItem(list[i], panelDelegate);

            itemLists.Add(v);
        }

        // Asks the grid to lay out the new children.
        grid.repositionNow = true;
    }

    /// <summary>
    /// Only valid after InitView, because itemLists is null until then.
    /// </summary>
    public void RefreshWallet()
    {
        for (int i = 0; i < itemLists.Count; i++) {
            itemLists [i].RefreshWallet ();
        }
    }
}
