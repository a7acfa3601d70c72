using UnityEngine;

/// <summary>
/// Flat 50 percent bonus to dodge rate, with no visual of its own.
/// </summary>
public class LFPlayerEffectDodging : LFPlayerStatusEffectBase
{
    /// <summary>
    /// 생성자
    /// </summary>
    public LFPlayerEffectDodging() { }

    /// <summary>
    /// 초기화(최초에 한번)
    /// </summary>
    public override void      Awake()
    {
        // 상위 클래스 이벤트 실행
        base.Awake();

        // 효과 타입
        type = PlayerEffect.Dodging;

        // 각종 효고
        effectData.dodgingRateIncreasingPercentage = 50;
    }
}
