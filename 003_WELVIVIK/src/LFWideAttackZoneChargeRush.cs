/*
 * Charge rush zone that stiffens hit actors for a duration read from config and deals the
 * attacker's damage scaled by a config percentage. Hits count for 0.3 s of a 2 s life, only on
 * entering colliders and only against attackable actors. Tiles are never hit, because only actors
 * are checked.
 */
using UnityEngine;

public class LFWideAttackZoneChargeRush : LFWideAttackZone
{
    public LFWideAttackZoneChargeRush()
    {
    }

    public override void StartEffect(LFActor actor, Vector3 pos, bool selfdelete = false, PlayerStatus cc = PlayerStatus.None, float ccduration = 0f, int damage = 0)
    {
        if (isStart)
            return;

        lifeTime = 2f;
        logicDuration = 0.3f;

        ccStatus = PlayerStatus.Stiffening;
        // The stiffening time comes from config, not from the cc arguments.
        ccDuration = LFMasterData.Instance.GetConfigDataToFloat("CHARGE_KUGARUSH_RIGID_BEHITTED");


        // The as-cast yields null for a non-player actor, so such an actor, or a null one, takes
        // the fixed damage of 50.
        LFPlayer player = actor as LFPlayer;
        if (player != null)
        {
            // Example: GetDamage 200 with CHARGE_KUGARUSH_ATKRATIO_DMG 150 gives round(200 × 150 ×
            // 0.01) = 300.
            blockDamage = Mathf.RoundToInt(player.GetDamage() * LFMasterData.Instance.GetConfigDataToFloat("CHARGE_KUGARUSH_ATKRATIO_DMG") * 0.01f);
            actorDamage = Mathf.RoundToInt(player.GetDamage() * LFMasterData.Instance.GetConfigDataToFloat("CHARGE_KUGARUSH_ATKRATIO_DMG") * 0.01f);
        }
        else
        {
            blockDamage = 50;
            actorDamage = 50;
        }

        base.StartEffect(actor, pos, selfdelete);
    }

    protected override void OnTriggerEnter(Collider other)
    {
        if (curDuration >= logicDuration)
            return;

        LFActor actor = other.GetComponent<LFActor>();

        if (actor)
        {

            bool bAttackTeam = LFGameManager.Instance.Rule.IsAttackableTarget(mOwner, actor);

            if (bAttackTeam)
            {
                OnAttackActor(actor);
            }
        }
    }

    /// <summary>
    /// Empty, so actors already inside when the zone starts are not hit.
    /// </summary>
    protected override void OnTriggerStay(Collider other)
    {
    }

    protected override void OnHitActor(LFActor target)
    {
        // A null target or owner skips both the damage and the effect.
        if (target == null || mOwner == null)
            return;

        base.OnHitActor(target);

        LFEffectResourceRoot res = LFGameManager.EffectPrefabs.CreateEffectRes(
        "COMMON/eft_character_common_behit",
         target.transform.position,
         Vector3.zero,
         mOwner.photonView.viewID,
         2f);
    }
}
