using UnityEngine;

/// <summary>
/// Controller of an actor another client owns: that client's synced transform places it and its
/// status changes arrive as network events, so this copy adds no movement or status of its own.
/// </summary>
public class LFNetworkPlayerController : LFActorController
{
    public override void OnInit(LFActor player)
    {
        base.OnInit(player);

        // The synced transform moves the object, so physics must not push it as well.
        Rigidbody body = GetComponent<Rigidbody>();
        if (body != null)
        {
            body.isKinematic = true;
        }
    }

    protected override void CalculateMoveValue(float delta)
    {
        velocityVector = Vector3.zero;
        dashVector = Vector3.zero;
    }

    /// <summary>
    /// Only the local speed is cleared; the owner sends the status that follows a stop.
    /// </summary>
    protected override void StopProcess()
    {
        curMoveSpeed = 0;
        velocityVector = Vector3.zero;
    }
}
