/*
 * Guide panel with one close button. Awake wires that button to close the panel through the main
 * UI scene, and onClose hides the object after the base close logic.
 */
using UnityEngine;
using G;

public class LFPanelGuidePL : LFPanelBase {
    public UIButton closeBtn;
    public void Awake () {
        closeBtn.onClick.Add (new EventDelegate (onCloseBtn));
    }
    public override void onOpen () {
        base.onOpen ();

    }

    public override void onClose () {
        base.onClose ();
        this.gameObject.SetActive (false);
    }

    public void onCloseBtn () {
        LFMainUIScene.ClosePanel (this);
    }

}
