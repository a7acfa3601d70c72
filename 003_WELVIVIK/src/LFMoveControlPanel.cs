/*
 * Standalone joystick panel. A press or drag measures touch 0 (or the mouse) from the widget's
 * screen centre, slides centerImg up to 20 units toward it, and reports a clockwise-from-up angle
 * through the registered delegate. A release re-centres the image and reports a stop with the last
 * angle.
 */
using UnityEngine;

/// <summary>
/// クラス：パネル入力
/// </summary>
public class LFMoveControlPanel : MonoBehaviour
{
    public delegate void InputAngleDelegate(bool bpress, float angle);
    public delegate void InputDelegate(bool bpress, int direction);

    InputAngleDelegate inputAngleDelegate = null;

    public GameObject centerImg;

    bool isDrag = false;
    float curAngle;

    private int curDirection = -1;

    void Awake()
    {
    }

    public void SetAngleDelegate(InputAngleDelegate input)
    {
        inputAngleDelegate = input;
    }

    Vector3 GetTouchPos(int index)
    {
        if (Input.touchSupported)
        {
            // Always reads touch 0, which must exist on touch devices.
            return Input.GetTouch(index).position;
        }
        else
        {
            return Input.mousePosition;
        }
    }

    public void OnPress(bool isPressed)
    {
        if (isPressed)
        {
            isDrag = true;
            Vector3 touchPos = GetTouchPos(0);
            OnPressInput(touchPos);
        }
        else
        {
            isDrag = false;
            centerImg.transform.localPosition = Vector3.zero;
            Stop();
        }
    }

    /// <summary>
    /// OnDrag of Widget 
    /// </summary>
    /// <param name="pos">pointed position</param>
    public void OnDrag(Vector2 pos)
    {
        if (!isDrag)
        {
            return;
        }

        OnPressInput(GetTouchPos(0));
    }

    private void OnPressInput(Vector3 touchPos)
    {
        Vector3 diff = touchPos - UICamera.currentCamera.WorldToScreenPoint(transform.position);

        float dist = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
        // For example, a difference of (30, 40) has length 50, so the knob moves 20 along (0.6,
        // 0.8), to (12, 16).
        float centerMoveDist = Mathf.Min(20, diff.magnitude);
        Vector3 centerImgDelta = diff.normalized * centerMoveDist;
        centerImg.transform.localPosition = centerImgDelta;
        // Clockwise from up: (0, 1) gives 0 and (1, 0) gives 90.
        dist = Mathf.Atan2(diff.x, diff.y) * Mathf.Rad2Deg;
        if (dist < 0.0f) dist += 360.0f;

        SetAngle(dist);
    }

    //angle
    private void SetAngle(float angle)
    {
        this.curAngle = angle;
        if (inputAngleDelegate != null)
        {
            inputAngleDelegate(true, angle);
        }
    }

    /// <summary>
    /// Requires SetAngleDelegate to have been called before any release.
    /// </summary>
    private void Stop()
    {
        inputAngleDelegate(false, curAngle);
    }
}
