/*
 * Keeps a looping shield visual attached to the owner's "Shadow" child, or to the owner's root if
 * there is none, for the effect's duration. When the effect ends, the loop is replaced with a
 * closing visual that lasts 2 s. IsNotRemoveEffect returns true.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LFPlayerEffectShield : LFPlayerStatusEffectBase
{
    private LFEffectResourceRoot    shieldEffect = null;

    public LFPlayerEffectShield() : base()
    {
    }

    //---------------------------------------------------------------
    //Overrides.
    //---------------------------------------------------------------
    public override void    Awake()
    {
        base.Awake();

        type = PlayerEffect.Shield;
    }

    protected override void  OnStartEffect(float during)
    {
        base.OnStartEffect(during);

        // Removes a visual left from before, which can be the closing visual of an earlier run.
        if (shieldEffect != null)
        {
            LFGameManager.EffectPrefabs.DestoryGameObject(shieldEffect.gameObject, 0.0f);
        }
        shieldEffect = null;
        GameObject obj = LFGameManager.EffectPrefabs.CreateGameObject("MIYO/eft_character_my_active_loop");
        if (obj != null)
        {
            shieldEffect = obj.GetComponent<LFEffectResourceRoot>();
            if (shieldEffect != null)
            {
                // Falls back to the owner's root transform if no "Shadow" child is found.
                Transform shadow = Util.FindDeepChild(mOwner.transform, "Shadow");
                if (shadow == null)
                {
                    shadow = mOwner.transform;
                }
                shieldEffect.ChangePosition(shadow.position);
                // The loop self-deletes after the duration; it is also parented so it moves with
                // the shadow.
                shieldEffect.SetSelfDelete(during);
                shieldEffect.transform.parent = shadow;
            }
        }
    }
    protected override void  OnUpdateEffect()
    {
        base.OnUpdateEffect();
    }
    protected override void  OnEndEffect()
    {
        base.OnEndEffect();

        if (shieldEffect != null)
        {
            LFGameManager.EffectPrefabs.DestoryGameObject(shieldEffect.gameObject, 0.0f);
        }

        GameObject obj = LFGameManager.EffectPrefabs.CreateGameObject("MIYO/eft_character_my_active_over");
        if (obj != null)
        {
            shieldEffect = obj.GetComponent<LFEffectResourceRoot>();
            if (shieldEffect != null)
            {
                Transform shadow = Util.FindDeepChild(mOwner.transform, "Shadow");
                if (shadow == null)
                {
                    shadow = mOwner.transform;
                }
                shieldEffect.ChangePosition(shadow.position);
                shieldEffect.SetSelfDelete(2.0f);
                shieldEffect.transform.parent = shadow;
            }
        }
    }

    public override bool    IsNotRemoveEffect()
    {
        return true;
    }
}
