/*
 * Combo hit zone whose damage comes from the attacking player's GetDamage(0) and which applies no
 * crowd control. It counts hits for 0.5 s, ends at 1 s and gets a radius 0.75 capsule. Each actor
 * hit on the owning process calls SkillIncByHit(1.0f) on the owner's skill.
 */
using UnityEngine;


public class LFWideAttackZoneBDCombo : LFWideAttackZone
{
    public LFWideAttackZoneBDCombo()
    {
    }

    public override void StartEffect(LFActor actor, Vector3 pos, bool selfdelete = false, PlayerStatus cc = PlayerStatus.None, float ccduration = 0f, int damage = 0)
    {
        if (isStart)
            return;

        lifeTime = 1f;
        logicDuration = 0.5f;

        ccStatus = PlayerStatus.None;
        ccDuration = 0f;


        LFPlayer player = (LFPlayer)actor;
        if (player != null)
        {
            blockDamage = player.GetDamage(0);
            actorDamage = player.GetDamage(0);
        }
        else
        {
            // A null actor takes the fixed damage of 50.
            blockDamage = 50;
            actorDamage = 50;
        }

        base.StartEffect(actor, pos, selfdelete);

        // The collider is added after base.StartEffect has activated the object.
        AddCapsuleCollider(0.75f, Vector3.zero);
    }

    protected override void OnHitActor(LFActor target)
    {
        base.OnHitActor(target);

        if (mOwner && mOwner.IsProcessIsMine() && mOwner.skill)
        {
            mOwner.skill.SkillIncByHit(1.0f);
        }
    }
}
