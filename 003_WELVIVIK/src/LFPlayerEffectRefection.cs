using UnityEngine;

/// <summary>
/// Bundles revive, 10 percent HP regained per second, 20 percent more move, run and attack, and 30
/// percent more defence; it has no visual.
/// </summary>
public class LFPlayerEffectRefection : LFPlayerStatusEffectBase
{
    #region variable

    /// <summary>
    /// 이펙트 리소스 루트
    /// </summary>
    LFEffectResourceRoot powerupMoveEffect;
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
    public LFPlayerEffectRefection() { }

    /// <summary>
    /// 초기화(최초에 한번)
    /// </summary>
    public override void      Awake()
    {
        // 상위 클래스 이벤트 실행
        base.Awake();

        // 효과 타입
        type = PlayerEffect.Refection;

        // 각종 효고
        effectData.revive = true;          
        // The regeneration rate is read as a percent per second.
        effectData.recoveryHpPercentagePerSecond = 10;
        effectData.runSpeedIncreasingPercentage = 20;
        effectData.moveSpeedIncreasingPercentage = 20;

        effectData.attackIncreasingPercentage = 20;
        effectData.defenceIncreasingPercentage = 30;
        powerupMoveEffect = null;
    }

    /// <summary>
    /// 효과를 시작한다(Status Effect Manager가 호출)
    /// </summary>
    /// <param name="during"></param>
    protected override void    OnStartEffect(float during)
    {
        // 상위 클래스 이벤트 실행(효과를 하나로 결합)
        base.OnStartEffect(during);

        // 기존 이펙트가 있을 경우
        if (powerupMoveEffect != null)
        {
            // 기존 이펙트를 제거한다.
            LFGameManager.EffectPrefabs.DestoryGameObject(powerupMoveEffect.gameObject, 0f);
        }
        // No effect is ever created, so this only clears a reference that is always null.
        powerupMoveEffect = null;
    }

    /// <summary>
    /// 효과를 업데이트시킨다.
    /// </summary>
    protected override void    OnUpdateEffect()
    {
        // 상위 클래스 이벤트 실행(효과를 하나로 결합)
        base.OnUpdateEffect();
    }

    /// <summary>
    /// 효과를 종료한다.
    /// </summary>
    protected override void    OnEndEffect()
    {
        // 상위 클래스 이벤트 실행(효과를 하나로 결합)
        base.OnEndEffect();

        // 기존 이펙트가 있을 경우
        if (powerupMoveEffect != null)
        {
            // 기존 이펙트를 제거한다.
            LFGameManager.EffectPrefabs.DestoryGameObject(powerupMoveEffect.gameObject, 0f);
        }
        powerupMoveEffect = null;

        // 색 효과 종료
        if (colorEffectCoroutine != null)
        {
            mOwner.View.StopChangeColor(colorEffectCoroutine);
            colorEffectCoroutine = null;
        }
    }

    #endregion
}
