/*
 * Lets the local user pick a profile icon from the toggles in a grid. ShowPopup selects the
 * current UserIcon and marks it as equipped, and each toggle change sets curSelectIndex from the
 * toggle's name. The choose button sends the index through LFUserData and closes. The response
 * writes the index into UserInfoV2, updates the main scene icon and refreshes the marks.
 */
using UnityEngine;
using System.Collections.Generic;
using IO.Swagger.V2.APIs;
using IO.Swagger.V2.Models;

public class LFPopupChangeUserIcon : MonoBehaviour 
{
    static public string[] arrspriteName = { "character_profile_lu", "character_profile_kg", "character_profile_lk", "character_profile_my", "character_profile_pp", "character_profile_pl" };

    public UIButton btnClose;
    public UIButton btnChoice;
    public UIGrid grid;

    protected Animator animOpenClose;
    protected int curSelectIndex;
    protected List<LFPopupChangeUserIconItem> itemLists;

    void Awake()
    {
        animOpenClose = GetComponent<Animator> ();

        btnClose.onClick.Add(new EventDelegate(OnClickClose));
        btnChoice.onClick.Add (new EventDelegate (OnClickChooseIcon));
        curSelectIndex = 0;
        // The order of the children in the grid gives each item's index, which must match the
        // toggle names parsed in OnValueChangedIcon and the stored UserIcon values.
        LFPopupChangeUserIconItem[] items = grid.GetComponentsInChildren<LFPopupChangeUserIconItem> ();
        itemLists = new List<LFPopupChangeUserIconItem> ();
        for (int i = 0; i < items.Length; i++) {
            itemLists.Add (items [i]);
        }
    }
    #region show/close
    public void ShowPopup()
    {
        gameObject.SetActive (true);
        animOpenClose.SetBool ("on", true);

        // UserIcon is used directly as an index into itemLists; a value outside 0 to Count-1
        // leaves every item unmarked.
        curSelectIndex = Singleton<LFUserData>.Instance.UserInfoV2.UserIcon;
        RefreshEquipIcon ();
    }

    private void RefreshEquipIcon()
    {
        for (int i = 0; i < itemLists.Count; i++) {
            itemLists [i].RefreshIcon (curSelectIndex == i);
        }
    }

    void Close()
    {
        animOpenClose.SetBool ("on", false);
    }

    #endregion
    #region event

    void OnClickClose()
    {
        Close ();
    }

    void OnClickChooseIcon()
    {
        // The popup closes at once. The choice is stored only when OnReceiveChangeIcon runs, using
        // curSelectIndex as it is at that time.
        Singleton<LFUserData>.Instance.UpdateUserIcon (curSelectIndex, OnReceiveChangeIcon);
        Close ();
    }

    /// <summary>
    /// Runs when toggles turn off as well; only the toggle turning on changes the selection. The
    /// toggle's GameObject name must be its index: a toggle named 3 selects the fourth item, and
    /// int.Parse throws on any other name.
    /// </summary>
    public void OnValueChangedIcon()
    {
        if (UIToggle.current.value == true) {
            curSelectIndex = int.Parse (UIToggle.current.name);

            RefreshEquipIcon ();

            LFSoundManager.Instance.Play (SoundName.ClickCommon);
        }
    }

    #endregion

    #region network
    private void OnReceiveChangeIcon(DefaultResponse res)
    {
        Debug.Log ("OnReceiveChangeIcon - LFPopupChangeUserIcon");
        Singleton<LFUserData>.Instance.UserInfoV2.UserIcon = curSelectIndex;
        LFMainUIScene.instance.UpdateUserIcon (curSelectIndex);

        RefreshEquipIcon ();

    }
    private void OnErrorChangeIcon(string code, string message)
    {
        Debug.Log ("OnErrorChangeIcon - LFPopupChangeUserIcon");
    }

    #endregion

    void on_complete_anim()
    {
        gameObject.SetActive(false);
    }
}
