using UnityEngine;

/// <summary>
/// Zombie fighter melee zone: the weapon's damage and crowd control, hits counting for 0.1
/// seconds in front of the owner.
/// </summary>
public class LFWideAttackZonePUZ : LFWideAttackZone
{
    public override void StartEffect(LFActor actor, Vector3 pos, bool selfdelete = false, PlayerStatus cc = PlayerStatus.None, float ccduration = 0f, int damage = 0)
    {
        if (isStart)
            return;

        lifeTime = 2f;
        logicDuration = 0.1f;

        ccStatus = cc;
        ccDuration = ccduration;
        blockDamage = damage;
        actorDamage = damage;

        base.StartEffect(actor, pos, selfdelete, cc, ccduration, damage);

        // The box is offset along the local x axis, so the zone is turned to face the owner's
        // rotation.
        transform.eulerAngles = (mOwner.CurrentRotation - 90) * Vector3.up;
    }
}
