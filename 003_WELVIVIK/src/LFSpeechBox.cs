/*
 * Fills a speech box's title and description from master-data string keys and shows or hides the
 * box. The given colour is applied to the title label only, and ShowBox with no argument hides the
 * box.
 */
using System;
using UnityEngine;

using UnityEngine.UI;
using DG.Tweening;

public class LFSpeechBox : MonoBehaviour
{
    #region VARIABLE_SPEICH_BOX_UI
    public UILabel labelDescription;
    public UILabel labelTitle;
    
    protected String strTitle;
    protected String strDesc;
    protected Color textColor;
    
    #endregion

    public void SetShowInfo(String title,String desc, Color color)
    {
        strTitle = LFMasterData.GetString(title);
        strDesc = LFMasterData.GetString(desc);
        textColor = color;

        labelTitle.text = strTitle;
        labelDescription.text = strDesc;
        labelTitle.color = textColor;
    }

    public void ShowBox(bool isshow = false)
    {
        LFExtensionMethods.GameObjectExtensionMethods.SetActiveSafe(this.gameObject, isshow);
    }
}
