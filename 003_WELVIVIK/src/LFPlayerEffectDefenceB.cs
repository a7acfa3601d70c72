using UnityEngine;

/// <summary>
/// Defence buff of 70 percent, the stronger of the two defence tiers.
/// </summary>
public class LFPlayerEffectDefenceB : LFPlayerStatusEffectBase
{
    /// <summary>
    /// 생성자
    /// </summary>
    public LFPlayerEffectDefenceB() { }

    /// <summary>
    /// 초기화(최초에 한번)
    /// </summary>
    public override void      Awake()
    {
        // 상위 클래스 이벤트 실행
        base.Awake();

        // 효과 타입
        type = PlayerEffect.DefenceB;

        // 각종 효과
        effectData.defenceIncreasingPercentage = 70;
    }
}
