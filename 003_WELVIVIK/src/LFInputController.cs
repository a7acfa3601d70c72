using UnityEngine;

/// <summary>
/// The local player's controller: the move pad's angle (through Accel and Stop) moves and turns
/// the player, and the attack pad's press (OnStartCharge to OnEndCharge) times the charge.
/// </summary>
public class LFInputController : LFActorController
{
    private float mPadAngle = 0.0f;
    private bool isMoveInput = false;

    private bool isCharging = false;
    private float chargeStartTime = 0.0f;

    public override void OnInit(LFActor player)
    {
        base.OnInit(player);

        mPadAngle = player.CurrentRotation;
        isMoveInput = false;
        isCharging = false;
        chargeStartTime = 0.0f;
    }

    /// <summary>
    /// The pad angle is on the screen; with the inverse view the camera looks the other way, so
    /// the world angle is half a turn round.
    /// </summary>
    public override void Accel(float angle)
    {
        base.Accel(angle);

        LFPlayer player = actor as LFPlayer;
        if (player == null || player.statusEffectManager.CurrentDie())
            return;

        if (LFDataManager.systemInfo.enableAttackCancel)
        {
            player.OnAttackCancel();
        }

        bool inverse = LFDataManager.systemInfo.enableInverse && player.IsInversePlayer();
        float worldAngle = inverse ? (angle + 180.0f) % 360.0f : angle;

        mPadAngle = worldAngle;
        isMoveInput = true;

        if (!player.statusEffectManager.AbleMove())
            return;

        if (LFDataManager.systemInfo.movingshotTest && player.IsMovingShot() && player.statusEffectManager.IsAttacking())
            return;

        player.statusEffectManager.ApplyStatus(PlayerStatus.Move, 1.0f);

        // The player's rotation getter adds the half turn back in the inverse view.
        player.CurrentRotation = inverse ? worldAngle - 180.0f : worldAngle;
    }

    public override void Stop()
    {
        isMoveInput = false;

        base.Stop();
    }

    protected override void CalculateMoveValue(float delta)
    {
        if (actor.statusEffectManager.CurrentDie() || !isMoveInput)
        {
            StopProcess();
            return;
        }

        if (!actor.statusEffectManager.AbleMove())
        {
            velocityVector = Vector3.zero;
            return;
        }

        // A pad still held after an attack or a hit walks on once the player may move again.
        if (actor.statusEffectManager.IsIdle() && !actor.statusEffectManager.ApplyStatus(PlayerStatus.Move, 1.0f))
        {
            velocityVector = Vector3.zero;
            return;
        }

        if (LFDataManager.systemInfo.attackcancelTest && actor.statusEffectManager.IsAttacking())
        {
            StopProcess();
            return;
        }

        curMoveSpeed = actor.GetSpeed();

        if (LFDataManager.systemInfo.movingshotTest && actor.IsMovingShot() && actor.statusEffectManager.IsAttacking())
        {
            curMoveSpeed = actor.GetSpeed() / 2.0f;
        }

        if (IsAttackCharging())
        {
            curMoveSpeed = actor.GetChargeMoveSpeed();
        }

        velocityVector = GetDirection() * curMoveSpeed;

        base.CalculateMoveValue(delta);
    }

    public override void OnStartCharge()
    {
        if (!actor.statusEffectManager.AbleCharge())
            return;

        isCharging = true;
        chargeStartTime = Time.time;
    }

    public override void OnEndCharge()
    {
        isCharging = false;
        chargeStartTime = 0.0f;
    }

    /// <summary>
    /// Seconds the attack pad has been held; 0 when not charging.
    /// </summary>
    public override float GetChargeTime()
    {
        if (!isCharging)
            return 0.0f;

        return Time.time - chargeStartTime;
    }

    /// <summary>
    /// Held time over the player's full charge time, e.g. 0.5s held of a 2s charge is 0.25; it
    /// passes 1 once the charge is full.
    /// </summary>
    public override float GetChargePercent()
    {
        LFPlayer player = actor as LFPlayer;
        if (player == null || player.chargeTime <= 0.0f)
            return 0.0f;

        return GetChargeTime() / player.chargeTime;
    }

    public override bool IsAttackCharging()
    {
        return isCharging;
    }

    private Vector3 GetDirection()
    {
        // Angle 0 points along +Z and grows clockwise toward +X, as in LFAIController.
        return new Vector3(Mathf.Sin(mPadAngle * Mathf.Deg2Rad), 0.0f, Mathf.Cos(mPadAngle * Mathf.Deg2Rad));
    }
}
