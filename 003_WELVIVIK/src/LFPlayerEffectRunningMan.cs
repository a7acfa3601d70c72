/*
 * While active, this effect forces always-run and gives the owner a yellow glow. On end it removes
 * the glow and cuts the dash through the status manager. It also destroys any move visual or
 * colour coroutine held in its fields.
 */
using UnityEngine;

public class LFPlayerEffectRunningMan : LFPlayerStatusEffectBase
{
    private LFEffectResourceRoot    powerupMoveEffect = null;
    private Transform               effectTransform = null;

    private Coroutine               colorEffectCoroutine = null;

    public LFPlayerEffectRunningMan() : base()
    {
    }

    //---------------------------------------------------------------
    //Overrides.
    //---------------------------------------------------------------
    public override void    Awake()
    {
        base.Awake();
        
        type = PlayerEffect.RunningMan;
        effectData.alwaysRun = true;
    }
    
    protected override void  OnStartEffect(float during)
    {
        base.OnStartEffect(during);

        mOwner.View.StartGlow(Color.yellow, 2.0f);
    }
    protected override void  OnUpdateEffect()
    {
        base.OnUpdateEffect();
        
        // The visual is moved each frame to effectTransform and turned to the owner's rotation,
        // but only when both references are set.
        if (powerupMoveEffect != null && effectTransform != null)
        {
            powerupMoveEffect.ChangePosition(effectTransform.position);
            powerupMoveEffect.ChangeAngle(mOwner.CurrentRotation);
        }
    }
    protected override void  OnEndEffect()
    {
        base.OnEndEffect();
        
        if (powerupMoveEffect != null)
        {
            LFGameManager.EffectPrefabs.DestoryGameObject(powerupMoveEffect.gameObject, 0.0f);
        }
        powerupMoveEffect = null;

        mOwner.View.EndGlow();
        // Cuts the dash so that forced running does not carry past the end of the effect.
        mOwner.statusEffectManager.CutDash();

        if (colorEffectCoroutine != null)
        {
            mOwner.View.StopChangeColor(colorEffectCoroutine);
            colorEffectCoroutine = null;
        }
    }
}
