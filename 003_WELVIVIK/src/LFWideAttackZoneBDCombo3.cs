/*
 * Third combo hit zone that damages tiles and actors with the caller's damage and cc for 1.5 s and
 * spawns hit effects at each struck target.
 */
using UnityEngine;

public class LFWideAttackZoneBDCombo3 : LFWideAttackZone
{
    public int comboValue;

    public override void StartEffect(LFActor actor, Vector3 pos, bool selfdelete = false, PlayerStatus cc = PlayerStatus.None, float ccduration = 0f, int damage = 0)
    {
        // These fields are set before base.StartEffect, which reads lifeTime for the self-delete
        // time: 1.5 + 1 = 2.5 s.
        lifeTime = 1.5f;
        logicDuration = 1.5f;

        ccStatus = cc;
        ccDuration = ccduration;
        blockDamage = damage;
        actorDamage = damage;


        base.StartEffect(actor, pos, selfdelete);
    }

    protected override void OnHitActor(LFActor target)
    {
        base.OnHitActor(target);

        // Each actor hit creates two effects, the combo-specific one and the common one, each
        // placed at the target and removed after 2 s.
        LFEffectResourceRoot res = LFGameManager.EffectPrefabs.CreateEffectRes(
            "BD/BD_Combo3Hit",
            target.transform.position);

        if (res != null)
        {
            res.SetSelfDelete(2f);

            res.ChangePosition(target.transform.position);
        }

        {
            LFEffectResourceRoot res2 = LFGameManager.EffectPrefabs.CreateEffectRes(
                    "COMMON/eft_character_common_behit",
                    target.transform.position);

            if (res2 != null)
            {
                res2.SetSelfDelete(2f);

                res2.ChangePosition(target.transform.position);
            }
        }
    }

    protected override void OnHitBlock(LFTileSet target)
    {
        base.OnHitBlock(target);

        // Block hits use the overload that takes the owner's view ID and a 2 s lifetime.
        LFEffectResourceRoot res = LFGameManager.EffectPrefabs.CreateEffectRes(
            "COMMON/eft_character_common_behit",
            target.transform.position,
            Vector3.zero,
            mOwner.photonView.viewID,
            2f);
    }
}
