using UnityEngine;

/// <summary>
/// Doctor turret blast where its shell lands: the weapon's damage and crowd control around the
/// point, counting for 0.1 seconds.
/// </summary>
public class LFWideAttackZonePUD : LFWideAttackZone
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
    }
}
