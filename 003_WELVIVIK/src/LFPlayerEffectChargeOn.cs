/*
 * A player status effect that, while active, keeps one charge particle effect following its owner.
 * Starting the effect destroys any earlier instance before spawning a new one, so a restart
 * replaces the old effect instead of stacking a second one. Ending the effect destroys the
 * instance and clears the reference.
 */
using UnityEngine;

public class LFPlayerEffectChargeOn : LFPlayerStatusEffectBase
{
    private LFEffectResourceRoot chargeEffect;

    public override void Awake()
    {
        base.Awake();
        type = PlayerEffect.ChargeOn;
        chargeEffect = null;
    }

    protected override void OnStartEffect(float during)
    {
        base.OnStartEffect(during);

        if (chargeEffect != null)
        {
            LFGameManager.EffectPrefabs.DestoryGameObject(chargeEffect.gameObject, 0.0f);
        }
        chargeEffect = null;

        Transform followTransform = mOwner.transform;

        // The effect follows the shadow view when one exists, so it tracks that transform rather
        // than the actor root.
        if (mOwner.View != null && mOwner.View.shadowView)
            followTransform = mOwner.View.shadowView.transform;

        var goBuf = LFGameManager.EffectPrefabs.CreateGameObject("COMMON/eft_character_common_charge_on", followTransform.position, Vector3.zero, 0f);
        if (goBuf != null)
        {
            chargeEffect = goBuf.GetComponent<LFEffectResourceRoot>();
            if (chargeEffect != null)
            {
                chargeEffect.CheckAndSetEnemyEffect(mOwner);
                chargeEffect.SetFollow(followTransform);
            }
        }
    }

    protected override void OnEndEffect()
    {
        base.OnEndEffect();
        
        if (chargeEffect != null)
        {
            LFGameManager.EffectPrefabs.DestoryGameObject(chargeEffect.gameObject, 0.0f);
        }
        chargeEffect = null;
    }

    public override bool IsNotRemoveEffect()
    {
        return true;
    }
}
