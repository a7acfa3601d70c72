/*
 * Shop item that, after the base setup, shows bonuscount as a whole percentage of count in the
 * bonus badge, and hides the badge when that percentage is 0.
 */
using WELVIVIK;
using UnityEngine;

public class LFItemShopBadge : LFItemShopBase
{

    public LFItemShopBadge()
    {

    }

    //초기화
    public override void initItem(LFDBshopdata shopdata, LFScrollViewShop.OnPanelEventDelegate del)
    {
        base.initItem(shopdata, del);
        initPercentageDiscount(shopdata);
    }

    public void initPercentageDiscount(LFDBshopdata data)
    {
        float totalCount   = data.bonuscount;
        float originCount  = data.count;
        // The cast truncates: bonuscount 20 over count 100 shows "20", while 5 over 300 gives 1.66
        // and shows "1".
        int percentage     = (int) ( (totalCount / originCount) * 100 );

        if(0 < percentage) {
            objBonus.gameObject.SetActive(true);
            labelPercentageBonus.text = percentage.ToString();
        }
        else {
            objBonus.gameObject.SetActive(false);
        }
    }

    public override void UpdateItemStatus()
    {

    }
}
