/*
 * Hit zone for the BlackHand stomp. StartEffect fixes its timing and damage, starts the base zone
 * and turns it to the owner's facing. The hit callbacks add impact effects and, for actors, a push
 * sent by the owning client.
 */
using UnityEngine;

public class LFWideAttackZoneBlackHandAttack1 : LFWideAttackZone
{
    public int comboValue;

    public override void StartEffect(LFActor actor, Vector3 pos, bool selfdelete = false, PlayerStatus cc = PlayerStatus.None, float ccduration = 0, int damage = 0)
    {
        // A zone that has already started ignores later calls.
        if (isStart) 
            return;

        // Set before base.StartEffect runs, giving a 1 s life and a 0.1 s logic window.
        lifeTime = 1.0f;
        logicDuration = 0.1f;

        ccStatus = cc;
        ccDuration = ccduration;
        blockDamage = damage;
        // Blocks and actors take the same damage value.
        actorDamage = damage;

        base.StartEffect(actor, pos, selfdelete);

        // Applied after the base start: an owner rotation of 90 gives yaw 0, and 180 gives yaw 90.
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

        // Only the owning client sends the push, and only for targets the rule allows; the push
        // direction is the owner's rotation.
        if (mOwner.IsProcessIsMine() && LFGameManager.Instance.Rule.IsAttackableTarget(target, mOwner))
            Singleton<LFNetworkManager>.Instance.SendPlayerPush(mOwner.photonView.viewID, target.photonView.viewID, mOwner.CurrentRotation);

        // The impact effect is made with CreateGameObjectWithPhoton, then set to delete itself
        // after 2 s and placed on the target.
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
