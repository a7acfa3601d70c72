/*
 * Lets mouse and keyboard input zoom, move and turn one target transform. LateUpdate applies
 * scroll-wheel zoom every frame and, while LeftControl is held, pans with the Horizontal and
 * Vertical axes. OnPress stores the press state in bEnableRotation, and OnDrag acts only while
 * that flag is set. targetTransform must be assigned before the first frame.
 */
using UnityEngine;

public class CaptureToolCameraControl : MonoBehaviour 
{ 
    public Transform targetTransform = null;

    /// <summary>
    /// Written by OnPress and read by OnDrag, so drag events outside a press change nothing.
    /// </summary>
    bool bEnableRotation = false;

    void Start()
    {
        bEnableRotation = false;
    }

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }

    void LateUpdate()
    {
        float scroll = Input.GetAxis(@"Mouse ScrollWheel");
        // Scale is read from x alone and written back uniformly, so a non-uniform scale becomes
        // uniform on the first scroll.
        float curScale = targetTransform.localScale.x;
        if (scroll < 0f)
        {
            // Each scroll tick moves the scale by 0.1, clamped to the range 0.5 to 5. For example,
            // scrolling down from 0.55 gives max(0.5, 0.45) = 0.5.
            curScale = Mathf.Max(0.5f, curScale - 0.1f);
            targetTransform.localScale = Vector3.one * curScale;
        }
        else if (scroll > 0f)
        {
            curScale = Mathf.Min(5f, curScale + 0.1f);
            targetTransform.localScale = Vector3.one * curScale;
        }

        if (Input.GetKey(KeyCode.LeftControl))
        {
            float x = Input.GetAxis(@"Horizontal");
            float y = Input.GetAxis(@"Vertical");
            Vector3 pos = targetTransform.localPosition;

            pos.x += x * 0.05f;
            pos.y += y * 0.05f;

            targetTransform.localPosition = pos;
        }
    }

    void OnPress(bool isPressed)
    {
        bEnableRotation = isPressed;

        Debug.Log("Pressed " + isPressed);
    }

    void OnDrag(Vector2 delta)
    {
        if (bEnableRotation == true)
        {
            float x = Input.GetAxis(@"Mouse X");
            float y = Input.GetAxis(@"Mouse Y");

            Debug.Log(@"drag " + x + @":" + y);

            if (Input.GetKey(KeyCode.LeftControl))
            {
                Vector3 pos = targetTransform.localPosition;
                // Only the larger mouse delta is used, so each drag event moves or turns along a
                // single axis.
                if (Mathf.Abs(x) > Mathf.Abs(y))
                {
                    pos.x += x;
                    targetTransform.localPosition = pos;
                }
                else
                {
                    pos.y += y;
                    targetTransform.localPosition = pos;
                }
            }
            else
            {
                if (Mathf.Abs(x) > Mathf.Abs(y))
                {
                    // Horizontal motion yaws around local up and vertical motion pitches around
                    // local right, at 10 degrees per axis unit.
                    targetTransform.Rotate(Vector3.up * 10f * x);
                }
                else
                {
                    targetTransform.Rotate(Vector3.right * 10f * y);
                }
            }
        }
    }

    void OnSelect(bool isSelected)
    {
    }
}
