/*
 * Wide attack zone that keeps dealing damage for 5 s, using the caller's damage and cc for both
 * tiles and actors. For each struck actor it may send a push along the owner's rotation and spawns
 * a network hit effect.
 */
using UnityEngine;

public class LFWideAttackZoneALL : LFWideAttackZone
{
    public int comboValue;

    public override void StartEffect(LFActor actor, Vector3 pos, bool selfdelete = false, PlayerStatus cc = PlayerStatus.None, float ccduration = 0f, int damage = 0)
    {
        // Resetting isStart makes every call restart the zone and clear its target list, even
        // while it is running.
        isStart = false;

        lifeTime = 5f;
        logicDuration = 5f;

        ccStatus = cc;
        ccDuration = ccduration;
        blockDamage = damage;
        actorDamage = damage;

        base.StartEffect(actor, pos, selfdelete);


        // The Y rotation is the owner's rotation minus 90 degrees; for example, a rotation of 180
        // gives 90.
        transform.eulerAngles = (mOwner.CurrentRotation - 90) * Vector3.up;
    }

    protected override void OnHitBlock(LFTileSet target)
    {
        base.OnHitBlock(target);

        LFEffectResourceRoot res = LFGameManager.EffectPrefabs.CreateEffectRes(
            "COMMON/eft_character_common_behit",
            target.transform.position,
            Vector3.zero,
            mOwner.photonView.viewID,
            2f);
    }

    protected override void OnHitActor(LFActor target)
    {
        base.OnHitActor(target);

        // The push is sent only from the owning process, and only if the target may in turn attack
        // the owner, since the arguments are reversed.
        if (mOwner.IsProcessIsMine())
        {
            if (LFGameManager.Instance.Rule.IsAttackableTarget(target, mOwner))
            {
                Singleton<LFNetworkManager>.Instance.SendPlayerPush(mOwner.photonView.viewID, target.photonView.viewID, mOwner.CurrentRotation);
            }
        }


        // The hit effect is spawned through Photon with the same Y rotation and is removed after 2
        // s.
        GameObject effectobj = LFGameManager.EffectPrefabs.CreateGameObjectWithPhoton(
            "NPC/eft_character_ab_large_attack_behit",
            target.transform.position,
            (mOwner.CurrentRotation - 90) * Vector3.up);

        if (effectobj != null)
        {
            LFEffectResourceRoot effres = effectobj.GetComponent<LFEffectResourceRoot>();

            if (effres != null)
            {
                effres.SetSelfDelete(2f);
            }
        }
    }
}
