/*
 * A mine trap: Init places it at pos with a 0.3-radius capsule collider and sets a self-delete
 * timer. The first eligible locally controlled player who enters is put in Coma for 2 seconds. The
 * trap then disables itself, spawns a hit effect and asks LFTrapManager to remove it.
 */
using UnityEngine;

public class LFTrapMIYO : LFTrapBase
{
    protected bool enableTrap = true;

    public override void Init(LFPlayer owner, Vector3 pos)
    {
        base.Init(owner, pos);

        SetSelfDelete(100000f);

        ChangePosition(pos);
        AddCapsuleCollider(0.3f);

        enableTrap = true;
    }

    protected override void OnUpdate()
    {
        base.OnUpdate();
    }

    protected virtual void OnTriggerEnter(Collider other)
    {
        if (!this.enableTrap)
            return;

        LFPlayer hitPlayer = other.GetComponent<LFPlayer>();
        
        // Only the hit player's own client applies the effect, so one entry is handled once across
        // all clients.
        if (hitPlayer == null || !hitPlayer.IsProcessIsMine())
            return;
        
        // An immune player does not set off the trap, and it stays armed.
        if (hitPlayer.statusEffectManager.totalEffectData.ayaImmunization)
            return;

        hitPlayer.OnHit(hitPlayer, 0, PlayerStatus.Coma, 2.0f);
        // Disabling here ignores further entries until the removal request destroys the object.
        enableTrap = false;

        var go = LFGameManager.EffectPrefabs.CreateEffectRes("COMMON/eft_character_common_aya", transform.position, Vector3.zero, mOwner.photonView.viewID, 2f);

        LFTrapManager.instance.RemoveTrap(viewID);
    }
}
