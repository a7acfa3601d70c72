/*
 * Shows a tired visual that follows the owner's spine bone while active. A repeated activation is
 * ignored, and deactivation destroys the visual.
 */
using UnityEngine;

/// <summary>
/// 보스가 지쳤을때 이펙트.
/// </summary>
public class LFPlayerStatusEffectExhaust : LFPlayerStatusEffectBase
{
    private LFEffectResourceRoot    exhaustEffect = null;

    //---------------------------------------------------------------
    //Overrides.
    //---------------------------------------------------------------
    public override void    InitStatusEffect(LFActor owner)
    {
        base.InitStatusEffect(owner);

        exhaustEffect = null;
    }
    
    //---------------------------------------------------------------
    public override void    ActiveStatusEffect(float duration)
    {
        if (mActiveStatusEffect == true)
            return;

        base.ActiveStatusEffect(duration);

        Transform spine = Util.FindDeepChild(mOwner.transform, "Bip001 Spine");

        // The spawn has no network view (-1) and a 4 s lifetime; SetFollow keeps it attached to
        // the spine bone.
        exhaustEffect = LFGameManager.EffectPrefabs.CreateEffectRes("BOSS/DV2/eft_boss_kg_condition_stun_tired", spine.position, Vector3.zero, -1, 4f, false);
        if(exhaustEffect)
        {
            exhaustEffect.SetFollow(spine);
        }
    }

    public override void    DeactiveStatusEffect()
    {
        base.DeactiveStatusEffect();

        if (exhaustEffect != null)
        {
            LFGameManager.EffectPrefabs.DestoryGameObject(exhaustEffect.gameObject, 0.0f);
            exhaustEffect = null;
        }
    }
}
