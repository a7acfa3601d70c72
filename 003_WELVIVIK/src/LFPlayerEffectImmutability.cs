using UnityEngine;

/// <summary>
/// Immunity to stiffening, air, down, fire, stun and the aya state, shown by a yellow tint for the
/// full duration and an effect held at the owner's shadow.
/// </summary>
public class LFPlayerEffectImmutability : LFPlayerStatusEffectBase
{
    #region variable

    /// <summary>
    /// 무적 이펙트
    /// </summary>
    LFEffectResourceRoot immutabilityEffect;

    /// <summary>
    /// 이펙트 트랜스폼
    /// </summary>
    Transform effectTransform;

    /// <summary>
    /// 컬러 효과 코루틴
    /// </summary>
    Coroutine colorEffectCoroutine = null;

    #endregion

    #region Common

    /// <summary>
    /// 생성자
    /// </summary>
    public LFPlayerEffectImmutability() { }

    /// <summary>
    /// 초기화(최초에 한번)
    /// </summary>
    public override void      Awake()
    {
        // 상위 클래스 이벤트 실행
        base.Awake();

        // 효과 타입
        type = PlayerEffect.Immutability;

        // 각종 효과
        effectData.stiffeningImmunization = true;
        effectData.airImmunization = true;
        effectData.downImmunization = true;
        effectData.fireImmunization = true;
        effectData.ayaImmunization = true;
        effectData.stunImmunization = true;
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
        if (immutabilityEffect != null)
        {
            LFGameManager.EffectPrefabs.DestoryGameObject(immutabilityEffect.gameObject, 0f);
        }
        immutabilityEffect = null;

        GameObject obj = LFGameManager.EffectPrefabs.CreateGameObject(
                                                                      "COMMON/eft_character_common_invincible",
                                                                      new Vector3(),
                                                                      new Vector3(),
                                                                      0f
                                                                      );
        if (obj != null)
        {
            // 이펙트 리소스 루트를 얻는다.
            immutabilityEffect = obj.GetComponent<LFEffectResourceRoot>();
            if (immutabilityEffect != null)
            {
                // 파괴되는 시간을 설정한다.
                effectTransform = Util.FindDeepChild(mOwner.transform, "Shadow");
                // The visual self-deletes after a fixed 5 seconds, whatever the buff's duration.
                immutabilityEffect.SetSelfDelete(5f);
                // Assumes the owner has a child named Shadow; without one this line throws.
                immutabilityEffect.ChangePosition(effectTransform.position);

                // 캐릭터의 자식으로 일단 놓는다.
                immutabilityEffect.transform.parent = effectTransform;
            }
        }

        // 무적이펙트
        colorEffectCoroutine = mOwner.View.ChangeColorRepeat(Color.yellow,
                                                             during,
                                                             0.1f);
    }

    /// <summary>
    /// 효과를 업데이트시킨다.
    /// </summary>
    protected override void    OnUpdateEffect()
    {
        // 상위 클래스 이벤트 실행(효과를 하나로 결합)
        base.OnUpdateEffect();

        // 무적 이펙트가 돌고 있을경우
        if(immutabilityEffect != null)
        {
            // 그림자 위치로 이동시킨다.
            immutabilityEffect.ChangePosition(effectTransform.position);
        }
        
    }

    /// <summary>
    /// 효과를 종료한다.
    /// </summary>
    protected override void    OnEndEffect()
    {
        // 상위 클래스 이벤트 실행(효과를 하나로 결합)
        base.OnEndEffect();

        // 기존에 돌고있는 이펙트가 있을 경우 제거한다.
        if (immutabilityEffect != null)
        {
            LFGameManager.EffectPrefabs.DestoryGameObject(immutabilityEffect.gameObject, 0f);
        }
        immutabilityEffect = null;

        // 무적이펙트
        if (colorEffectCoroutine != null)
        {
            mOwner.View.StopChangeColor(colorEffectCoroutine);
            colorEffectCoroutine = null;
        }
    }

    #endregion
}
