/*
 * Popup opened with a costume code. It shows itself, plays the open animation, and looks up the
 * user's costumes of the same race along with the one equipped for that race. The close button
 * only clears the animator flag. The object is deactivated later, in on_complete_anim.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using IO.Swagger.V2.Models;

public class LFPopupCostumeStat : MonoBehaviour
{

    #region Ref
    UIButton btnClose;
    Animator animOpenClose;
    #endregion

    void Awake()
    {
        // The close button and animator are found at runtime, so the child path frame/btn_ok must
        // exist in the prefab.
        btnClose = transform.Find("frame/btn_ok").GetComponent<UIButton>();
        animOpenClose = GetComponent<Animator>();
    }

    // Use this for initialization
    void Start()
    {
        btnClose.onClick.Add(new EventDelegate(OnClickClose));
    }

    void Close()
    {
        animOpenClose.SetBool("on", false);
    }

    #region Button

    void OnClickClose()
    {
        Close();
    }

    #endregion

    #region animator event

    void on_complete_anim()
    {
        gameObject.SetActive(false);
    }

    #endregion

    public void Open(string costumeCode)
    {
        gameObject.SetActive(true);
        animOpenClose.SetBool("on", true);

        List<CostumeInfo> costumeList = Singleton<LFUserData>.Instance.GetCostumeListByRaceCode(GetRaceCode(costumeCode));
        // Find returns null when the user has no costume with this exact code.
        CostumeInfo item = costumeList.Find((CostumeInfo s) => { return s.CostumeCode.Equals(costumeCode); });
        CostumeInfo equipItem = Singleton<LFUserData>.Instance.GetEquipCostumeByRaceCode(GetRaceCode(costumeCode));
    }

    string GetRaceCode(string costumeCode)
    {
        // The race code is the first two characters, e.g. "XY01" gives "XY". A code shorter than
        // two characters makes Substring throw.
        return costumeCode.Substring(0, 2);
    }
}
