/*
 * Plays a death visual at the owner's position when the state activates. The visual is destroyed
 * when the state deactivates, or it deletes itself after 5 s.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LFPlayerStatusEffectDie : LFPlayerStatusEffectBase
{
    private LFEffectResourceRoot    walkEffect = null;

    //---------------------------------------------------------------
    //Overrides.
    //---------------------------------------------------------------
    public override void    InitStatusEffect(LFActor owner)
    {
        base.InitStatusEffect(owner);

        walkEffect = null;
    }
    //---------------------------------------------------------------
    public override void    ActiveStatusEffect(float duration)
    {
        // A repeated activation is ignored, so only one death visual exists at a time.
        if (mActiveStatusEffect == true)
            return;

        base.ActiveStatusEffect(duration);

        GameObject effectObj = LFGameManager.EffectPrefabs.CreateGameObject("COMMON/eft_character_common_death");
        if (effectObj != null)
        {
            walkEffect = effectObj.GetComponent<LFEffectResourceRoot>();
            if (walkEffect != null)
            {
                // The visual is not parented; it stays where the owner was when it died.
                walkEffect.SetSelfDelete(5f);
                walkEffect.ChangePosition(mOwner.transform.position);
                walkEffect.CheckAndSetEnemyEffect(mOwner);
            }
        }
    }
    public override void    DeactiveStatusEffect()
    {
        base.DeactiveStatusEffect();

        if (walkEffect != null)
        {
            LFGameManager.EffectPrefabs.DestoryGameObject(walkEffect.gameObject, 0.0f);
            walkEffect = null;
        }
    }
}
