/*
 * Ticket shop item that, after the base setup, shows the bonus as a whole percentage of the base
 * count, and hides the bonus badge when the result is 0.
 */
using WELVIVIK;
using UnityEngine;

public class LFItemShopTicket : LFItemShopBase
{

    public LFItemShopTicket()
    {

    }

    public override void initItem(LFDBshopdata shopdata, LFScrollViewShop.OnPanelEventDelegate del)
    {
        base.initItem(shopdata, del);
        initPercentageDiscount(shopdata);
    }

    public void initPercentageDiscount(LFDBshopdata data)
    {
        float totalCount   = data.bonuscount;
        float originCount  = data.count;
        // Truncated toward zero: bonuscount 50 over count 200 shows "25", and 1 over 300 shows
        // nothing because it becomes 0.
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
