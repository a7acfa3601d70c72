/*
 * Handles a knockdown. On activation, if the owner carries a SelfBomber effect, it is detonated
 * without stiffening and then removed. On wake-up, the owner is forced into the idle view, the
 * owning client broadcasts this, and the state deactivates. When the wake-up counts as an attack,
 * the owning client also grants Immutability for a configured time.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LFPlayerStatusEffectDown : LFPlayerStatusEffectBase
{
    //---------------------------------------------------------------
    //Overrides.
    //---------------------------------------------------------------
    public override void    Regist(LFActor owner, LFPlayerStatusEffectBase.OnFinishEffect onFinish, float during)
    {
        base.Regist(owner, onFinish, during);
    }
    
    //---------------------------------------------------------------
    public override void    ActiveStatusEffect(float duration)
    {
        base.ActiveStatusEffect(duration);

        LFPlayerEffectSelfBomber bomber = mOwner.statusEffectManager.HasEffect<LFPlayerEffectSelfBomber>() as LFPlayerEffectSelfBomber;
        if (bomber != null)
        {
            // Passing false skips the stiffening that OnBomb would otherwise apply on top of the
            // knockdown.
            bomber.OnBomb(false);
            mOwner.statusEffectManager.RemoveEffect(PlayerEffect.SelfBomber);
        }
    }

    public override void    OnWakeUp(bool wakeupAttack)
    {
        base.OnWakeUp(wakeupAttack);

        mOwner.View.ForceIdle();

        if (mOwner.IsProcessIsMine() == true)
        {
            Singleton<LFNetworkManager>.Instance.SendPlayerforceIdle(mOwner.photonView.viewID);
        }

        DeactiveStatusEffect();

        // Immutability is granted only for a wake-up attack and only by the owning process.
        if (wakeupAttack == false)
            return;

        if (mOwner.IsProcessIsMine() == false)
            return;

        mOwner.statusEffectManager.GetEffect(PlayerEffect.Immutability, LFMasterData.Instance.GetConfigDataToFloat("STAND_INVIN_REMAIN_TIME"));
    }
}
