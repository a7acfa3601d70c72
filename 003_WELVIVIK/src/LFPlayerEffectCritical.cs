using UnityEngine;

/// <summary>
/// Flat 25 percent bonus to critical rate, with no visual of its own.
/// </summary>
public class LFPlayerEffectCritical : LFPlayerStatusEffectBase
{
    /// <summary>
    /// 생성자
    /// </summary>
    public LFPlayerEffectCritical() { }

    /// <summary>
    /// 초기화(최초에 한번)
    /// </summary>
    public override void      Awake()
    {
        // 상위 클래스 이벤트 실행
        base.Awake();

        // 효과 타입
        type = PlayerEffect.Critical;

        // 각종 효고
        effectData.criticalRateIncreasingPercentage = 25;
    }
}
