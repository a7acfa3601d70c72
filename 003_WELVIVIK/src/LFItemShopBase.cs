/*
 * Base shop entry. initItem stores the shop row and purchase delegate, wires the purchase button,
 * and fills the name, price and sprite. Clicking purchase hands this item to the delegate.
 * Subclasses override initItem, UpdateItemStatus and RefreshWallet, whose base versions do
 * nothing.
 */
using WELVIVIK;
using UnityEngine;


public class LFItemShopBase : MonoBehaviour 
{

    public UISprite  sprItem;
    public UIButton  btnPurchase;
    public UILabel   labelName;
    public UILabel   labelPrice;
    public UILabel   labelPercentageBonus;
    public GameObject objBonus;

    protected LFDBshopdata mShopData;
    public LFScrollViewShop.OnPanelEventDelegate purchaseDelegate;

    void Awake()
    {
    }

    //초기화
    public virtual void initItem(LFDBshopdata shopdata, LFScrollViewShop.OnPanelEventDelegate del)
    {
        mShopData            = shopdata;
        purchaseDelegate     = del;

        btnPurchase.onClick.Add(new EventDelegate(OnClickPurchase));
        // The name format receives the total amount: count 100 plus bonuscount 20 fills it with
        // 120.
        labelName.text       = string.Format(LFMasterData.GetString( mShopData.productname ), shopdata.count + shopdata.bonuscount);
        labelPrice.text      = mShopData.price.ToString();

        LFDBitemdata itemdata = LFMasterData.Instance.GetItemData(mShopData.producttype);
        initSprite(mShopData.resource_img);
    }

    // 구매하기
    protected void OnClickPurchase()
    {
        Debug.Log("base - OnClickPurcahse");
        if(purchaseDelegate != null)
        {
            // Passes this item so the receiver can read its row through GetShopData.
            purchaseDelegate(this);
        }
    }

    public virtual void UpdateItemStatus()
    {
    }


    private void initSprite(string sprName)
    {
        sprItem.spriteName = sprName;
    }

    public LFDBshopdata GetShopData() {
        return mShopData;
    }

    public virtual void RefreshWallet()
    {
    }
}
