/*
 * Visuals for the move joypad that LFChargeControlPanel drives through its controller field,
 * matching the attack pad. When systemInfo.MoveController is on, the pad jumps to the touch. When
 * it is off, the pad stays where it is and knob offsets are measured from its screen position.
 * FinishMove returns the pad and restarts the default controller's tween.
 */
using UnityEngine;

public class LFWelvolinJoypad : LFControllerBase
{

    public GameObject controller;
    public GameObject joypad;
    public GameObject defaultMoveController;
    public TweenScale defaultMoveControllerTweener;

    Vector3 touchPos;
    Vector3 initPos;
    void Start()
    {
        gameObject.SetActive(true);

        // Home position that FinishMove restores.
        initPos = controller.transform.position;
        LFGameManager.Instance.onGameStart -= OnGameStart;
        LFGameManager.Instance.onGameStart += OnGameStart;
        controller.SetActive(false);

        defaultMoveController.SetActive(true);
        defaultMoveControllerTweener.ResetToBeginning();
        defaultMoveControllerTweener.PlayForward();

    }

    public override void StartMove(Vector3 pos)
    {
        base.StartMove(pos);
        if (LFDataManager.systemInfo.MoveController)
        {
            touchPos = pos;
            Vector3 p = UICamera.currentCamera.ScreenToWorldPoint(pos);
            controller.transform.position = p;
            joypad.transform.position = p;
        }
        else
        {
            // The fixed pad's screen position is taken through UICamera.mainCamera, not
            // currentCamera.
            touchPos = UICamera.mainCamera.WorldToScreenPoint(controller.transform.position);
        }
        controller.SetActive(true);        
        defaultMoveController.SetActive(false);
    }

    void OnGameStart()
    {
        isGameStart = true;

    }

    public override void Moving(Vector3 pos)
    {
        base.Moving(pos);
        Vector3 touch = UICamera.currentCamera.ScreenToWorldPoint(pos);
        // Same knob maths as the attack pad: the delta is scaled by 0.15 and its length is
        // min(120, squared length).
        Vector3 diff = (pos - touchPos) * 0.15f;

        float dist = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
        float centerMoveDist = Mathf.Min(120, diff.sqrMagnitude);
        Vector3 centerImgDelta = diff.normalized * centerMoveDist;

        dist = Mathf.Atan2(diff.x, diff.y) * Mathf.Rad2Deg;
        if (dist < 0.0f) dist += 360.0f;
        if (LFDataManager.systemInfo.enableInverse && LFGameManager.Instance.isInverseView)
        {
            dist = (dist + 180) % 360;
        }

        // Only the knob position is used. The inverse-adjusted angle above is not applied
        // anywhere.
        joypad.transform.localPosition = centerImgDelta;
    }

    public override void FinishMove()
    {
        base.FinishMove();
        joypad.transform.localPosition = Vector3.zero;
        controller.transform.position = initPos;
        controller.SetActive(false);
        defaultMoveController.SetActive(true);
        defaultMoveControllerTweener.ResetToBeginning();
        defaultMoveControllerTweener.PlayForward();

    }
}
