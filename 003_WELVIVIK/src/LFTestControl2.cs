/*
 * Touch control for the local player. A press released without a drag uses skill 0; a drag that
 * starts at least 0.1 seconds after the press steers the player. The drag offset from the press
 * point sets the z angle of rotateRoot and the player's speed, and both press and release set the
 * speed to zero.
 */
using UnityEngine;
using IO.Swagger.V2.Models;

public class LFTestControl2 : MonoBehaviour
{
    float lastPressTime = 0.0f;
    float dragDuration = 0.1f;

    bool isDrag = false;
    Vector3  startDragPosition;
    GameObject charRotateRoot = null;

    void OnPress(bool isPressed)
    {
        if (isPressed)
        {
            lastPressTime = Time.time;
            isDrag = false;
            startDragPosition = Input.mousePosition;
            // rotateRoot is looked up again on each press, so OnMoveChar always turns the current
            // player.
            LFActorController ac = LFGameManager.Instance.ActorManager.GetMyPlayer().Controller;
            charRotateRoot = ac.transform.Find("rotateRoot").gameObject;
            LFGameManager.Instance.ActorManager.GetMyPlayer().Speed = 0.0f;
        }
        else
        {
            if (!isDrag)
            {
                OnClick();
            }
            isDrag = false;
            lastPressTime = 0.0f;

            LFGameManager.Instance.ActorManager.GetMyPlayer().Speed = 0.0f;
        }
    }

    void OnDrag(Vector2 pos)
    {
        if (!isDrag)
        {
            // Drag events in the first 0.1 seconds after a press are ignored, so a quick tap still
            // counts as a click.
            if (Time.time - lastPressTime < dragDuration)
            {
                return;
            }
            isDrag = true;
            lastPressTime = 0.0f;
        }
        OnMoveChar(Input.mousePosition - startDragPosition);
    }

    void OnMoveChar(Vector3 offset)
    {
        // The offset angle is mapped to 0 to 360 and then shifted by 90, so straight up is 0. For
        // example, offset (0,50) gives 90, then 0; offset (50,0) gives 0, then -90.
        float angle = Mathf.Atan2(offset.y, offset.x) * Mathf.Rad2Deg;
        float length = offset.magnitude;

        LFPlayer player = LFGameManager.Instance.ActorManager.GetMyPlayer();

        if (angle < 0) angle += 360;

        angle = angle - 90;

        Vector3 euler = charRotateRoot.transform.localEulerAngles;
        euler.z = angle;
        charRotateRoot.transform.localEulerAngles = euler;
        // Speed is the offset length divided by 10, clamped to 1 to 20. For example, 50 px gives
        // 5, 5 px gives 1, and 300 px gives 20.
        player.Speed = Mathf.Min(20, Mathf.Max(1, length / 10));
        player.testRotateVec = offset.normalized;
    }

    void OnClick()
    {
        // Skill 0 is used only when the player has a controller.
        LFActorController ac = LFGameManager.Instance.ActorManager.GetMyPlayer().Controller;
        if (ac != null)
            ac.SkillUse(0);
    }
}
