/*
 * Shows one transient icon-and-count notice at a time: Show spawns the prefab under the first UI
 * root and fills it in, and OnCompleteMove removes it two seconds later.
 */
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class LFIconToast : MonoBehaviour
{
    public UISprite icon;
    public UILabel count;
    /// <summary>
    /// Non-null while a toast exists. Show returns early on it and OnCompleteMove resets it, so
    /// later toasts are dropped, not queued.
    /// </summary>
    static GameObject toastObj = null;

    public static void Show(string spriteName, int count)
    {
        // 중복 안됨.
        if (toastObj != null)
            return;

        toastObj = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/UI/Popup/IconToast"));

        toastObj.transform.SetParent(UIRoot.list[0].transform);
        toastObj.transform.localPosition = Vector3.zero;
        toastObj.transform.localScale = Vector3.one;
        LFIconToast lFSimpleToast = toastObj.GetComponent<LFIconToast>();
        lFSimpleToast.icon.spriteName = spriteName;
        lFSimpleToast.count.text = String.Format("+{0}", count);
        toastObj.GetComponent<LFIconToast>().Invoke("OnCompleteMove", 2f);
    }

    public void OnCompleteMove()
    {
        if (toastObj != null)
            toastObj = null;
		GameObject.Destroy(gameObject);
    }
}
