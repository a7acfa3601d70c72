/*
 * Single-panel scheme where dragging moves and releasing fires. A press records the start
 * position, and a drag past a small threshold starts movement. A release fires an attack at a
 * touch position unless the single remaining touch was moving. systemInfo.movingshotTest changes
 * where and whether movement is stopped on release.
 */
using UnityEngine;

public class LFOrgInputControlPanel : LFInputControlPanel
{
    public override void OnPress(bool isPressed)
    {
        if (!IsEnableInput())
        {
            return;
        }

        if (isPressed)
        {
            isDrag = true;
            if (Input.touchCount == 1 || !Input.touchSupported)
                startDragMovePos = GetTouchPos(0);
          
        }
        else
        {
            // With more than two touches the release is ignored entirely.
            if (Input.touchCount > 2)
                return;

            // With two fingers down, the attack fires at the position of the finger NGUI reports.
            if (Input.touchCount == 2)
            {
                OnFire(GetTouchPos(GetCurrentTouchIndex()));
            }
            else
            {
                if (!isMove)
                {
                    OnFire(GetTouchPos(0));
                    if (LFDataManager.systemInfo.movingshotTest)
                    {
                        StopMove();
                        isMove = false;
                    }

                }
                else
                {
                    if (LFDataManager.systemInfo.movingshotTest)
                    {
                        StopMove();
                        isMove = false;
                    }
                }
            }
            if (!LFDataManager.systemInfo.movingshotTest)
            {
                StopMove();
                isMove = false;
            }

            // If another finger is still down, the drag baseline moves to the other touch index,
            // so further drags measure from there.
            if (Input.touchCount <= 1)
            {
                isDrag = false;
            }
            else
            {
                if (GetCurrentTouchIndex() == 0)
                {
                    startDragMovePos = GetTouchPos(1);
                }
                else
                {
                    if (!LFDataManager.systemInfo.movingshotTest)
                        startDragMovePos = GetTouchPos(0);
                }
            }


        }
    }

    public override void OnDrag(Vector2 pos)
    {
        if (!IsEnableInput())
        {
            return;
        }

        if (!isDrag)
        {
            return;
        }
        Vector3 diff = GetTouchPos(0) - startDragMovePos;
        if (!isMove)
        {
            float sqrMagnitude = diff.sqrMagnitude;
            // The threshold is in squared pixels, about 7.07 px. An offset of (5, 5) has a squared
            // length of exactly 50 and already starts movement.
            if (sqrMagnitude < 50)
            {
                return;
            }
            isMove = true;
        }

        // With controlTest on, the offset is measured from the player's screen position instead of
        // the drag start.
        if (isMove && LFDataManager.systemInfo.controlTest)
        {
            LFPlayer player = LFGameManager.Instance.ActorManager.GetMyPlayer();
            diff = GetTouchPos(0) - Camera.main.WorldToScreenPoint(player.transform.position);
        }
        OnMove(diff);
    }

    protected override void Update()
    {
        base.Update();
        // Stops movement when no finger remains on a touch device.
        if (Input.touchSupported && Input.touchCount <= 0)
        {
            if (isDrag || isMove)
            {
                StopMove();
                isDrag = false;
                isMove = false;
            }
        }
    }
}
