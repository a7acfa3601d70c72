/*
 * Drives one in-game item button: its animation reflects whether the item can be used, and a click
 * that passes the same check is reported to the callback.
 */
using UnityEngine;

public class LFInGameItemControlButton : MonoBehaviour{

    public string itemCode;

    public Animator btnAnimator;

    public delegate void OnInGameItemUsedDelegate(string itemcode);
    protected OnInGameItemUsedDelegate itemUseCallback;

    public void Init(OnInGameItemUsedDelegate callback = null)
    {
        // The callback may be null; a click then only refreshes the animation.
        itemUseCallback = callback;
        RefreshAnimation();
    }

    public void RefreshAnimation()
    {
        // 기본 상태.
        btnAnimator.ResetTrigger("equip");

        if(!Singleton<LFUserData>.Instance.IsUseableInGameItem(itemCode))
        {
            // The "push" trigger marks the button as unusable and is cleared again when the item
            // becomes usable.
            btnAnimator.SetTrigger("push");
        }
        else
        {
            btnAnimator.ResetTrigger("push");
        }
    }

    public void OnClickUseItem()
    {
        // 아이템 사용.
        if(!Singleton<LFUserData>.Instance.IsUseableInGameItem(itemCode))
        {
            return;
        }

        if (itemUseCallback != null)
            itemUseCallback(itemCode);

        // Refreshes after the callback so the button reflects any change the use made.
        RefreshAnimation();
    }
}
