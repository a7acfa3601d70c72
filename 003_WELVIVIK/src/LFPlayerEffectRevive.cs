/*
 * Sets the revive flag in the effect data and plays a spawn visual at the owner's position when
 * the effect starts. The visual is destroyed when the effect ends or deletes itself after 3 s,
 * whichever comes first.
 */
using UnityEngine;

public class LFPlayerEffectRevive : LFPlayerStatusEffectBase
{
    private LFEffectResourceRoot    reviveEffect = null;

    public LFPlayerEffectRevive() : base()
    {
    }

    //---------------------------------------------------------------
    //Overrides.
    //---------------------------------------------------------------
    public override void    Awake()
    {
        base.Awake();
        
        type = PlayerEffect.Revive;
        effectData.revive = true;
    }
    protected override void  OnStartEffect(float during)
    {
        base.OnStartEffect(during);

        // A restart removes the visual from the earlier run before making a new one.
        if (reviveEffect != null)
        {
            LFGameManager.EffectPrefabs.DestoryGameObject(reviveEffect.gameObject, 0.0f);
        }
        reviveEffect = null;

        GameObject obj = LFGameManager.EffectPrefabs.CreateGameObject("COMMON/eft_character_common_born", mOwner.transform.position);
        if (obj != null)
        {
            reviveEffect = obj.GetComponent<LFEffectResourceRoot>();
            if (reviveEffect != null)
            {
                // The visual can delete itself before the effect ends; Unity's null comparison on
                // destroyed objects lets OnEndEffect's check skip it.
                reviveEffect.SetSelfDelete(3.0f);
                reviveEffect.ChangePosition(mOwner.transform.position);
            }
        }

    }
    protected override void  OnEndEffect()
    {
        base.OnEndEffect();
        
        if (reviveEffect != null)
        {
            LFGameManager.EffectPrefabs.DestoryGameObject(reviveEffect.gameObject, 0.0f);
        }
        reviveEffect = null;
    }
}
