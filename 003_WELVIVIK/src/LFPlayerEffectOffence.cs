using UnityEngine;

/// <summary>
/// Raises attack by a config percentage and shows a red outline while active.
/// </summary>
public class LFPlayerEffectOffence : LFPlayerStatusEffectBase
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
    public LFPlayerEffectOffence() { }

    /// <summary>
    /// 초기화(최초에 한번)
    /// </summary>
    public override void      Awake()
    {
        // 상위 클래스 이벤트 실행
        base.Awake();

        // 효과 타입
        type = PlayerEffect.Offence;

        // 각종 효과
        effectData.attackIncreasingPercentage = Mathf.RoundToInt( LFMasterData.Instance.GetConfigDataToFloat("BF_ATKUP_ATKUPRATIO") );
    }

    /// <summary>
    /// 효과를 등록한다(효과는 최초 한번만 등록한다)
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="onFinish"></param>
    /// <param name="during"></param>
    public override void Regist(LFActor owner, OnFinishEffect onFinish, float during)
    {
        // 상위 클래스 이벤트 실행
        base.Regist(owner, onFinish, during);
    }

    /// <summary>
    /// 효과를 시작한다(Status Effect Manager가 호출)
    /// </summary>
    /// <param name="during"></param>
    protected override void    OnStartEffect(float during)
    {
        // 상위 클래스 이벤트 실행(효과를 하나로 결합)
        base.OnStartEffect(during);

        // 외곽선 표시
        mOwner.View.StartGlow(Color.red, (float)2.0f);
    }

    /// <summary>
    /// 효과를 업데이트시킨다.
    /// </summary>
    protected override void    OnUpdateEffect()
    {
        // 상위 클래스 이벤트 실행(효과를 하나로 결합)
        base.OnUpdateEffect();

        // 이펙트가 있을 경우
        if (powerupMoveEffect != null)
        {
            // 이펙트 위치를 갱신한다.
            powerupMoveEffect.ChangePosition(effectTransform.position);
        }
        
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

        // 외곽선 감추기
        mOwner.View.EndGlow();

        // 색 효과 종료
        if (colorEffectCoroutine != null)
        {
            mOwner.View.StopChangeColor(colorEffectCoroutine);
            colorEffectCoroutine = null;
        }
    }

    #endregion
}
