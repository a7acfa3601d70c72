using UnityEngine;

/// <summary>
/// Where the time trap bursts: no damage, but everyone caught in it is stopped (stunned).
/// </summary>
public class LFWideAttackZonePOPOTimeTrapHit : LFWideAttackZone
{
    public override void StartEffect(LFActor actor, Vector3 pos, bool selfdelete = false, PlayerStatus cc = PlayerStatus.None, float ccduration = 0f, int damage = 0)
    {
        if (isStart)
            return;

        lifeTime = 1f;
        logicDuration = 1f;

        ccStatus = PlayerStatus.Stun;
        ccDuration = 1f;
        blockDamage = 0;
        actorDamage = 0;

        base.StartEffect(actor, pos, selfdelete);
    }
}
