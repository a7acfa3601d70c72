/*
 * Item-use guide panel closed through the main UI scene; opening it also completes the
 * my_itemguide tutorial step once.
 */
using UnityEngine;

public class LFItemUseGuide : LFPanelBase
{

    public UIButton closeBtn;

    void Awake()
    {
        closeBtn.onClick.Add(new EventDelegate(onCloseBtn));
    }
    public override void onOpen()
    {
        base.onOpen();

        // Only an open while the step is unfinished removes the guide object and records the step.
        if (LFTutorialManager.Instance.CheckStep(LFTutorialManager.TutorialStep.my_itemguide) == false)
        {
            LFTutorialManager.Instance.DestoryGuideObj();
            LFTutorialManager.Instance.DoneStep(LFTutorialManager.TutorialStep.my_itemguide);
        }
    }

    public override void onClose()
    {
        base.onClose();
        gameObject.SetActive(false);
    }

    public void onCloseBtn()
    {
        LFMainUIScene.ClosePanel(this);
    }
}
