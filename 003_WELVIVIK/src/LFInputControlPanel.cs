/*
 * Base for the input panels. Outside code registers angle, vector and charge delegates here, and
 * subclasses update the shared drag and move flags and the drag start position. Helpers read touch
 * or mouse positions and turn a screen offset into an angle. OnPress and OnDrag are empty virtuals
 * for subclasses. StopMove reports a release through the angle delegate and closes the assigned
 * controller.
 */
using UnityEngine;

public class LFInputControlPanel : MonoBehaviour
{
    public delegate void InputAngleDelegate(bool bpress, float angle);
    public delegate void InputVectorDelegate(Vector2 vec);
    public delegate void AttackChargeStatusDelegate(bool start, Vector3 pos);
    public delegate void AttackCharageChangePosDelegate(Vector3 pos);

    protected AttackChargeStatusDelegate attackChargeStatus;
    protected AttackCharageChangePosDelegate attackCharageChangePos;

    protected bool isDrag = false;
    protected bool isMove = false;
    protected float curAngle;
    

    protected const float dragDistance = 50f;

    protected InputAngleDelegate inputAngleDelegate = null;
    protected InputVectorDelegate inputVectorDelegate = null;
    protected int curDirection = -1;

    /// <summary>
    /// Screen position that movement offsets are measured from.
    /// </summary>
    protected Vector3 startDragMovePos = Vector3.zero;

    public LFControllerBase controller;

    public void SetAngleDelegate(InputAngleDelegate input, AttackChargeStatusDelegate chargeStatusDel, AttackCharageChangePosDelegate chargeChangeDel)
    {
        inputAngleDelegate = input;
        attackChargeStatus = chargeStatusDel;
        attackCharageChangePos = chargeChangeDel;
    }

    public void SetVectorDelegate(InputVectorDelegate inputVectorDel)
    {
        inputVectorDelegate = inputVectorDel;
    }


    public void UnsetVectorDelegage()
    {
        inputVectorDelegate = null;
    }

    /// <summary>
    /// Input is refused only in watch mode.
    /// </summary>
    protected bool IsEnableInput()
    {
        if (LFGameManager.isWatchMode)
        {
            return false;
        }
        return true;
    }

    protected virtual void Update()
    {

    }

    //get current touch position with panel supporting touches or control
    protected Vector3 GetTouchPos(int index)
    {
        // On touch devices an index past the current touches returns Vector3.zero. Without touch
        // support the mouse position is returned for any index.
        if (Input.touchSupported)
        {
            if (Input.touches.Length > index)
            {
                return Input.GetTouch(index).position;
            }
        }
        else
        {
            return Input.mousePosition;
        }

        return Vector3.zero;
    }

    //!\ get current touch gere correspond to the touch which is currently capture by ngui, those one is the touch which has been pressed to matter index it's not a index from GetTouch() but from Input.touches return by GetCurrentTouchIndex()
    protected int GetCurrentTouchIndex()
    {
        // Only the first two touches are checked, so a third captured finger, or the mouse, maps
        // to index 0.
        if (!Input.touchSupported)
            return 0;

        if (Input.touchCount > 1)
        {
            if (Input.GetTouch(1).fingerId == UICamera.currentTouchID)
            {
                return 1;
            }
        }

        return 0;
    }

    protected int GetCurrentTouchId()
    {
        return UICamera.currentTouchID;
    }

    public virtual void OnPress(bool isPressed)
    {

    }

    public virtual void OnDrag(Vector2 pos)
    {

    }

    /// <summary>
    /// Fires a normal attack from the player toward the world point under the screen position, with
    /// 0° along world +z.
    /// </summary>
    protected void OnFire(Vector3 pos)
    {
        LFPlayer player = LFGameManager.GetCurTestPlayer();
        Vector3 diff = Camera.main.ScreenToWorldPoint(pos) - player.transform.position;
        float angle = Mathf.Atan2(diff.x, diff.z) * Mathf.Rad2Deg;
        player.OnAttack(angle);
    }

    /// <summary>
    /// The angle is measured clockwise from screen up: offset (0, 1) gives 0, (1, 0) gives 90, and
    /// (-1, 0) gives -90, which becomes 270. The vector delegate gets the raw offset.
    /// </summary>
    protected void OnMove(Vector3 offset)
    {
        float dist = Mathf.Atan2(offset.x, offset.y) * Mathf.Rad2Deg;
        if (dist < 0.0f) dist += 360.0f;

        if (inputAngleDelegate != null)
        {
            inputAngleDelegate(true, dist);
        }

        if (inputVectorDelegate != null)
        {
            inputVectorDelegate(offset);
            Debug.Log("offset : " + offset);
        }
    }

    /// <summary>
    /// Only this method updates curAngle. OnMove does not, so StopMove reports the last angle set
    /// here.
    /// </summary>
    protected void SetAngle(float angle)
    {
        this.curAngle = angle;
        if (inputAngleDelegate != null)
        {
            inputAngleDelegate(true, angle);
        }
    }

    /// <summary>
    /// Reports a release with curAngle and closes the move pad, if one is assigned.
    /// </summary>
    protected void StopMove()
    {
        if (inputAngleDelegate != null)
        {
            inputAngleDelegate(false, curAngle);
        }

        if (controller)
        {
            controller.FinishMove();
        }
    }
}
