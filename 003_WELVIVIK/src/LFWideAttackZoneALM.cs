/*
 * Quick-hit wide attack: the zone counts hits for only 0.1 s but lives for 2 s, and it applies the
 * caller's damage and cc to tiles and actors. On each actor hit it may send a push from the owning
 * process, and it spawns a network hit effect at the target.
 */
using UnityEngine;

public class LFWideAttackZoneALM : LFWideAttackZone
{
    public int comboValue;

    public override void StartEffect(LFActor actor, Vector3 pos, bool selfdelete = false, PlayerStatus cc = PlayerStatus.None, float ccduration = 0f, int damage = 0)
    {
        // Unlike ALL, a running zone is not restarted.
        if (isStart)
            return;

        lifeTime = 2f;
        logicDuration = 0.1f;

        ccStatus = cc;
        ccDuration = ccduration;
        blockDamage = damage;
        actorDamage = damage;

        base.StartEffect(actor, pos, selfdelete, cc, ccduration, damage);


        // The zone faces the owner's rotation minus 90 degrees about Y.
        transform.eulerAngles = (mOwner.CurrentRotation - 90) * Vector3.up;

    }

    protected override void OnHitBlock(LFTileSet target)
    {
        base.OnHitBlock(target);

        LFEffectResourceRoot res = LFGameManager.EffectPrefabs.CreateEffectRes(
           "NPC/eft_character_ab_medium_attack_behit",
            target.transform.position,
            Vector3.zero,
            mOwner.photonView.viewID,
            2f);
    }

    protected override void OnHitActor(LFActor target)
    {
        base.OnHitActor(target);

        if (mOwner.IsProcessIsMine())
        {
            // Reversed argument order: this checks whether the target may attack the owner.
            if (LFGameManager.Instance.Rule.IsAttackableTarget(target, mOwner))
            {
                Singleton<LFNetworkManager>.Instance.SendPlayerPush(mOwner.photonView.viewID, target.photonView.viewID, mOwner.CurrentRotation);
            }
        }

        // The effect is spawned with zero rotation and then moved to the target through its effect
        // root.
        GameObject effectobj = LFGameManager.EffectPrefabs.CreateGameObjectWithPhoton(
            "NPC/eft_character_ab_medium_attack_behit",
            target.transform.position,
            new Vector3());

        if (effectobj != null)
        {
            LFEffectResourceRoot effres = effectobj.GetComponent<LFEffectResourceRoot>();

            if (effres != null)
            {
                effres.SetSelfDelete(2f);

                effres.ChangePosition(target.transform.position);
            }
        }
    }
}
