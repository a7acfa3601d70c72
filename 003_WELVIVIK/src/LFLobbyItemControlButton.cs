/*
 * Lobby toggle button for one in-game item named by itemCode. Init reads the user's item info and
 * its master data. The button is usable only when the item count is above zero; otherwise it is
 * grayed and shows the empty label. Clicking a usable button flips the equip flag, reports the
 * change through the callback, and updates the equip animation. Clicking an unusable one only
 * plays the deactivated sound. Both sounds have a potion variant chosen from the item type.
 */
using UnityEngine;

public class LFLobbyItemControlButton : MonoBehaviour
{
    public string itemCode;
    protected LFInGameItemInfo itemInfo;
    protected bool isActivedItem = false;
    public Animator btnAnimator;
    public GameObject labelEmpty;

    private LFDBitemdata itemData;

    public delegate void OnLobbyItemEquipedDelegate(string itemcode, bool isequip);
    protected OnLobbyItemEquipedDelegate equipCallback;

    public void Init(OnLobbyItemEquipedDelegate callback = null)
    {
        equipCallback = callback;

        itemInfo = Singleton<LFUserData>.Instance.GetInGameItemInfo(itemCode);
        if (itemInfo != null)
        {
            // itemData stays null when the user has no info for this item or the lookup fails; the
            // click sounds then fall back to the non-potion ones.
            LFMasterData.Instance.itemData.TryGetValue(itemInfo.code, out itemData);
        }

        // Zero or missing stock makes the button inactive for the whole session until Init runs
        // again.
        isActivedItem = (itemInfo != null) && (itemInfo.count > 0);

        if (!isActivedItem)
        {
            G.LFGUtil.SetGray(gameObject);
            
            labelEmpty.SetActive(!isActivedItem);
            // The label is ungrayed after the whole button has been grayed, so these two calls
            // must keep this order.
            G.LFGUtil.UnsetGray(labelEmpty);
        }
        else
        {
            G.LFGUtil.UnsetGray(gameObject);
            
            labelEmpty.SetActive(!isActivedItem);
        }

        // Both triggers are cleared first so a stale equip trigger cannot fire; RefreshItem then
        // sets it again only for an equipped, usable item.
        ResetAnimation();
        RefreshItem();
    }

    protected void ResetAnimation()
    {
        btnAnimator.ResetTrigger("equip");
        btnAnimator.ResetTrigger("push");
    }

    private void RefreshItem()
    {
        if (itemInfo == null)
            return;

        if (!isActivedItem)
            return;

        SetAnimationToggle(itemInfo.isequip);
    }

    protected void SetAnimationToggle(bool itemon)
    {
        if (itemon)
            btnAnimator.SetTrigger("equip");
        else
            btnAnimator.ResetTrigger("equip");
    }

    public void OnClickItemBtn()
    {
        if(!isActivedItem)
        {
            if(itemData != null && itemData.itemtype == "potion")
            {
                LFSoundManager.Instance.Play(SoundName.Click_Item_P_Deac);
            }
            else
            {
                LFSoundManager.Instance.Play(SoundName.Click_Item_Deac);
            }

            return;
        }
        // Equip state is flipped on the stored info object and then passed to the callback, which
        // receives the new value.
        itemInfo.isequip = !itemInfo.isequip;

        if (equipCallback != null)
        {
            equipCallback(itemInfo.code, itemInfo.isequip);
        }

        RefreshItem();
        
        if(itemData != null && itemData.itemtype == "potion")
        {
            LFSoundManager.Instance.Play(SoundName.Click_Item_P);
        }
        else
        {
            LFSoundManager.Instance.Play(SoundName.Click_Item);
        }
    }
}
