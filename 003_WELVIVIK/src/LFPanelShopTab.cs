/*
 * Drives the shop tab bar. Each button in tabOff calls OnClickTab1 to OnClickTab4 by name, and
 * OnSelectTab stores the type, swaps the on and off visuals and passes the type to the callback
 * given in Init.
 */
using UnityEngine;

public class LFPanelShopTab : MonoBehaviour 
{
    public GameObject[] tabOn;
    public UIButton[] tabOff;

    private LFPanelShop.TYPE curType;

    public delegate void OnSelectTabDelegate(LFPanelShop.TYPE type);
    protected OnSelectTabDelegate selectTabCallback;

    public void Init(OnSelectTabDelegate callback)
    {
        this.selectTabCallback = callback;
        curType = LFPanelShop.TYPE.GACHA;
        // Button i is bound to OnClickTab(i+1) by name, so tabOff must follow the TYPE order
        // GACHA, TICKET, MATERION, BADGE, with one method per entry.
        for (int i = 0; i < tabOff.Length; i++)
            tabOff [i].onClick.Add (new EventDelegate (this, "OnClickTab"+(i+1)));                                                               
    }

    private void RefreshTab()
    {
        // Loops over tabOn but also indexes tabOff, so tabOff needs at least as many entries as
        // tabOn.
        for (int i = 0; i < tabOn.Length; i++) {
            tabOn [i].SetActive (i == (int)curType);
            tabOff [i].gameObject.SetActive (!(i == (int)curType));
        }
    }

    public void OnSelectTab(LFPanelShop.TYPE type)
    {
        this.curType = type;

        // MATERION skips RefreshTab, so the highlighted tab stays as it was even though curType
        // already holds MATERION.
        if (type == LFPanelShop.TYPE.MATERION) {
			if(this.selectTabCallback != null) this.selectTabCallback(type);
            return;
        } else {
            RefreshTab();
            if(this.selectTabCallback != null) this.selectTabCallback(type);
        }
    }

	public void OnClickTab1() { OnSelectTab (LFPanelShop.TYPE.GACHA); }
	public void OnClickTab2() { OnSelectTab (LFPanelShop.TYPE.TICKET); }
	public void OnClickTab3() { OnSelectTab (LFPanelShop.TYPE.MATERION); }
	public void OnClickTab4() { OnSelectTab (LFPanelShop.TYPE.BADGE); }
}
