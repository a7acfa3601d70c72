/*
 * Halves walk and run speed through the effect data and keeps a slow visual parented to the owner.
 * Regist reads a config time into mDuring before base registration. The visual is destroyed on
 * end, or one second after the nominal duration at the latest.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LFPlayerEffectSlow : LFPlayerStatusEffectBase
{
    private LFEffectResourceRoot    slowEffect = null;
    private float                   mDuring = 0.0f;

    public LFPlayerEffectSlow() : base()
    {
    }

    //---------------------------------------------------------------
    //Overrides.
    //---------------------------------------------------------------
    public override void    Regist(LFActor owner, LFPlayerStatusEffectBase.OnFinishEffect onFinish, float during)
    {
        // Read before base.Regist, so the value is set by the time the base registration runs.
        mDuring = LFMasterData.Instance.GetConfigDataToFloat("BF_SLOW_REMAIN_TIME");

        base.Regist(owner, onFinish, during);
    }

    public override void    Awake()
    {
        base.Awake();
        
        type = PlayerEffect.Slow;

        // Both speeds drop by 50 percent, so a walk speed of 6 becomes 3.
        effectData.moveSpeedDecreasingPercentage = 50;
        effectData.runSpeedDecreasingPercentage = 50;
        slowEffect = null;
    }
    
    protected override void  OnStartEffect(float during)
    {
        base.OnStartEffect(during);
        
        if (slowEffect != null)
        {
            LFGameManager.EffectPrefabs.DestoryGameObject(slowEffect.gameObject, 0.0f);
        }
        slowEffect = null;

        GameObject obj = LFGameManager.EffectPrefabs.CreateGameObject("COMMON/eft_character_common_slow");
        if (obj != null)
        {
            slowEffect = obj.GetComponent<LFEffectResourceRoot>();
            if (slowEffect != null)
            {
                // Lives one second past the duration; for example, 3 s gives 4 s, unless
                // OnEndEffect destroys it first.
                slowEffect.SetSelfDelete(during + 1.0f);
                slowEffect.ChangePosition(mOwner.transform.position);
                slowEffect.CheckAndSetEnemyEffect(mOwner);

                slowEffect.transform.parent = mOwner.transform;
            }
        }
    }
    protected override void  OnEndEffect()
    {
        base.OnEndEffect();
        
        if (slowEffect != null)
            LFGameManager.EffectPrefabs.DestoryGameObject(slowEffect.gameObject, 0.0f);
        slowEffect = null;
    }
}
