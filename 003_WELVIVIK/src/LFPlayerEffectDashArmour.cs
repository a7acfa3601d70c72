using UnityEngine;

/// <summary>
/// Dash armour: 50 percent more defence plus immunity to air, down, stun and fire states, shown by
/// a repeating yellow tint.
/// </summary>
public class LFPlayerEffectDashArmour : LFPlayerStatusEffectBase
{
    /// <summary>
    /// 컬러 효과 코루틴
    /// </summary>
    Coroutine colorEffectCoroutine = null;

    /// <summary>
    /// 생성자
    /// </summary>
    public LFPlayerEffectDashArmour() { }

    /// <summary>
    /// 초기화(최초에 한번)
    /// </summary>
    public override void      Awake()
    {
        // 상위 클래스 이벤트 실행
        base.Awake();

        // 효과 타입
        type = PlayerEffect.DashArmour;

        // 각종 효과
        effectData.defenceIncreasingPercentage = 50;
        effectData.airImmunization = true;
        effectData.downImmunization = true;
        effectData.stunImmunization = true;
        effectData.fireImmunization = true;
        // The stun flag is set twice; the second assignment changes nothing.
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

        // 기존에 진행중일때
        if (colorEffectCoroutine != null)
        {
            // 기존 색 효과를 종료한다.
            mOwner.View.StopChangeColor(colorEffectCoroutine);
        }

        // 색 효과 실행(무적 효과와 동일하다)
        colorEffectCoroutine = mOwner.View.ChangeColorRepeat(Color.yellow,
                                                             (float)1.0f,
                                                             0.1f);       
    }

    /// <summary>
    /// 효과를 종료한다.
    /// </summary>
    protected override void    OnEndEffect()
    {
        // 상위 클래스 이벤트 실행(효과를 하나로 결합)
        base.OnEndEffect();

        // 색 효과가 동작중일때
        if (colorEffectCoroutine != null)
        {
            // 효과 종료
            mOwner.View.StopChangeColor(colorEffectCoroutine);

            // NULL 처리
            colorEffectCoroutine = null;
        }
    }
}
