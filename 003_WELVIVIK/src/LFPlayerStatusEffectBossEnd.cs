/*
 * Works like a timed stun. Activation turns the owner to 180 degrees and shows a tired visual that
 * follows the spine bone, or the root if no spine bone is found. Each update adds elapsed time. At
 * the end, the owner is set idle and forced into the idle view, and the owning client broadcasts
 * the force-idle. Then the state deactivates, which destroys the visual.
 */
using UnityEngine;

/// <summary>
/// 보스와 966이 상호작용을 취할때 나타나는 기절+이펙트.
/// </summary>
public class LFPlayerStatusEffectBossEnd : LFPlayerStatusEffectBase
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
        // Activating again while active does nothing, so the timer and the visual are not
        // restarted.
        if (mActiveStatusEffect == true)
            return;

        // The rotation is set before base activation, so the owner faces 180 degrees when the
        // state begins.
        mOwner.CurrentRotation = 180f;

        base.ActiveStatusEffect(duration);

        Transform spine = Util.FindDeepChild(mOwner.transform, "Bip001 Spine");
        if (spine == null)
        {
            spine = mOwner.transform;
        }

        // The spawn has no network view (-1) and a 4 s lifetime; SetFollow keeps it on the bone.
        exhaustEffect = LFGameManager.EffectPrefabs.CreateEffectRes("BOSS/DV2/eft_boss_kg_condition_stun_tired", spine.position, Vector3.zero, -1, 4f, false);
        if(exhaustEffect)
        {
            exhaustEffect.SetFollow(spine);
        }
    }
    //---------------------------------------------------------------
    public override void    UpdateStatusEffect()
    {
        base.UpdateStatusEffect();
        
        if (mActiveStatusEffect == false || mStatusEffectDuration <= 0f)
            return;


        curStatusEffectDuration += Time.deltaTime;
        // With a duration of 2 s, this branch runs on the first frame where the total reaches 2.
        if (curStatusEffectDuration >= mStatusEffectDuration)
        {
            if (mOwner != null)
            {
                mOwner.statusEffectManager.ApplyStatusIdle();
                mOwner.View.ForceIdle();

                if (mOwner.IsProcessIsMine() == true)
                {
                    // Lets other clients force the same actor into idle.
                    Singleton<LFNetworkManager>.Instance.SendPlayerforceIdle(mOwner.photonView.viewID);
                }
            }
            DeactiveStatusEffect();
            return;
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
