/*
 * Hit zone for the BlackHand snatch, following the same flow as the stomp zone. StartEffect copies
 * the weapon's CC and damage, sets a 1 s life and a 0.1 s logic window, and turns the zone to the
 * owner's facing. Hits spawn impact effects, and actors also get a push sent by the owning client.
 */
using UnityEngine;

public class LFWideAttackZoneBlackHandAttack3 : LFWideAttackZone
{
    public int comboValue;

    public override void StartEffect(LFActor actor, Vector3 pos, bool selfdelete = false, PlayerStatus cc = PlayerStatus.None, float ccduration = 0, int damage = 0)
    {
        // Repeated StartEffect calls on a zone that has already started do nothing.
        if (isStart)
            return;

        lifeTime = 1.0f;
        logicDuration = 0.1f;

        ccStatus = cc;
        ccDuration = ccduration;
        blockDamage = damage;
        // One damage value serves both blocks and actors.
        actorDamage = damage;

        base.StartEffect(actor, pos, selfdelete);

        // The yaw is the owner's rotation minus 90, so 270 gives 180; it is set after the base
        // start.
        transform.eulerAngles = (mOwner.CurrentRotation - 90.0f) * Vector3.up;
    }

    protected override void OnHitBlock(LFTileSet target)
    {
        base.OnHitBlock(target);
        LFEffectResourceRoot effectRoot = LFGameManager.EffectPrefabs.CreateEffectRes("COMMON/eft_character_common_behit", target.transform.position, Vector3.zero, mOwner.photonView.viewID, 2.0f, true);
    }


    protected override void OnHitActor(LFActor target)
    {
        base.OnHitActor(target);

        // The push comes only from the owning client and only for attackable targets, and it acts
        // along the owner's rotation.
        if (mOwner.IsProcessIsMine() && LFGameManager.Instance.Rule.IsAttackableTarget(target, mOwner))
            Singleton<LFNetworkManager>.Instance.SendPlayerPush(mOwner.photonView.viewID, target.photonView.viewID, mOwner.CurrentRotation);

        // The impact effect comes from CreateGameObjectWithPhoton, deletes itself after 2 s and
        // sits at the target.
        GameObject damageImpactEffect = LFGameManager.EffectPrefabs.CreateGameObjectWithPhoton("COMMON/eft_character_common_behit", target.transform.position);
        if (damageImpactEffect != null)
        {
            LFEffectResourceRoot resRoot = damageImpactEffect.GetComponent<LFEffectResourceRoot>();
            if (resRoot != null)
            {
                resRoot.SetSelfDelete(2.0f);
                resRoot.ChangePosition(target.transform.position);
            }
        }
    }
}
