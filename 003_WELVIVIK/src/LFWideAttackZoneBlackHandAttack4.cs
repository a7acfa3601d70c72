/*
 * Hit zone for the BlackHand seize, following the same steps as the stomp and snatch zones. A
 * guarded StartEffect sets a 1 s life, a 0.1 s logic window and the weapon's CC and damage. Hits
 * then spawn impact effects, and actors also get a push sent by the owning client.
 */
using UnityEngine;

public class LFWideAttackZoneBlackHandAttack4 : LFWideAttackZone
{
    public int comboValue;

    public override void StartEffect(LFActor actor, Vector3 pos, bool selfdelete = false, PlayerStatus cc = PlayerStatus.None, float ccduration = 0, int damage = 0)
    {
        // Once the zone has started, further StartEffect calls return.
        if (isStart)
            return;

        lifeTime = 1.0f;
        logicDuration = 0.1f;

        ccStatus = cc;
        ccDuration = ccduration;
        blockDamage = damage;
        actorDamage = damage;

        // The timing and damage fields are filled before base.StartEffect runs.
        base.StartEffect(actor, pos, selfdelete);

        // LFWeaponBossBlackHandAttack4 resets localRotation after this call, so for that weapon
        // this yaw does not last.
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

        // Only the owning client sends a push, and only when the rule lets the target be attacked.
        if (mOwner.IsProcessIsMine() && LFGameManager.Instance.Rule.IsAttackableTarget(target, mOwner))
            Singleton<LFNetworkManager>.Instance.SendPlayerPush(mOwner.photonView.viewID, target.photonView.viewID, mOwner.CurrentRotation);

        // The impact effect is set to delete itself after 2 s and moved onto the target.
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
