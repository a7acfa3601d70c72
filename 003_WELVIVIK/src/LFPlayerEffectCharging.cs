using UnityEngine;

/// <summary>
/// Grants a charging state that keeps a charge effect attached to the owner, or to its shadow view
/// when one exists, for as long as the effect runs.
/// </summary>
public class LFPlayerEffectCharging : LFPlayerStatusEffectBase
{
    #region variable

    /// <summary>
    /// 이펙트 리소스 루트
    /// </summary>
    LFEffectResourceRoot chargeEffect;

    #endregion

    #region Common

    /// <summary>
    /// 생성자
    /// </summary>
    public LFPlayerEffectCharging() { }

    /// <summary>
    /// 초기화(최초에 한번)
    /// </summary>
    public override void      Awake()
    {
        // 상위 클래스 이벤트 실행
        base.Awake();

        // 효과 타입
        type = PlayerEffect.Charging;

        // 이펙트 리소스 루트 초기화
        chargeEffect = null;
    }

    /// <summary>
    /// 효과를 시작한다(Status Effect Manager가 호출)
    /// </summary>
    /// <param name="during"></param>
    protected override void    OnStartEffect(float during)
    {
        // 상위 클래스 이벤트 실행(효과를 하나로 결합)
        base.OnStartEffect(during);

        // 기존에 돌고있는 이펙트가 있을 경우 제거한다.
        if (chargeEffect != null)
        {
            // Restarting the effect while one is alive would otherwise leave the old particle
            // object orphaned in the scene.
            LFGameManager.EffectPrefabs.DestoryGameObject(chargeEffect.gameObject, 0f);
        }
        // Cleared even when nothing was destroyed, so a failed creation below leaves no stale
        // reference.
        chargeEffect = null;

        // 붙일 곳을 찾는다.
        Transform attachObj = mOwner.transform;
        // The shadow view is preferred as the anchor when present; otherwise the effect sits on
        // the owner's own transform.
        if (mOwner.View != null && mOwner.View.shadowView)
        {
            attachObj = mOwner.View.shadowView.transform;
        }

        // 이펙트를 생성한다.
        GameObject obj = LFGameManager.EffectPrefabs.CreateGameObject(
                                                                        "COMMON/eft_character_common_charge",
                                                                      attachObj.position,
                                                                      Vector3.zero,
                                                                      0f
                                                                      );
        if (obj != null)
        {
            // 이펙트 리소스 루트를 얻는다.
            chargeEffect = obj.GetComponent<LFEffectResourceRoot>();
            if (chargeEffect != null)
            {
                chargeEffect.CheckAndSetEnemyEffect(mOwner);

                // 따라다녀라.
                chargeEffect.SetFollow(attachObj);
                // Parenting as well as following keeps the effect with the anchor even if the
                // follow target is cleared.
                chargeEffect.transform.parent = attachObj;
            }
        }
    }

    /// <summary>
    /// 효과를 종료한다.
    /// </summary>
    protected override void    OnEndEffect()
    {
        // 상위 클래스 이벤트 실행(효과를 하나로 결합)
        base.OnEndEffect();

        // 이펙트가 있을 경우 제거한다.
        if (chargeEffect != null)
        {
            LFGameManager.EffectPrefabs.DestoryGameObject(chargeEffect.gameObject, 0f);
        }
        chargeEffect = null;
    }

    /// <summary>
    /// 변신중일때 시간이 만료될 때 해당 버프를 지우지 않는다
    /// </summary>
    /// <returns></returns>
    public override bool      IsNotRemoveEffect()
    {
        // Returning true keeps this buff alive when its time expires during a transformation.
        return true;
    }

    #endregion
}
