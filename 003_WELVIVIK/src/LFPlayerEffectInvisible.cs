using UnityEngine;
using System.Collections;

/// <summary>
/// Invisibility forces running and blocks potion pickup; it ends early when a charge attack is held
/// past 0.2 seconds.
/// </summary>
public class LFPlayerEffectInvisible : LFPlayerStatusEffectBase
{
    #region variable

    /// <summary>
    /// 이펙트 리소스 루트
    /// </summary>
    LFEffectResourceRoot powerupMoveEffect;
    Transform effectTransform;

    bool isPauseInvisible;            // 공격에 의해 인비지블 풀렸다가 다시 켜지는 것을 딜레이 주기 위함
    /// <summary>
    /// Counts down while paused; when it reaches zero the owner turns invisible again.
    /// </summary>
    float pauseElapsed;               // 경과 시간
    #endregion

    #region Common

    /// <summary>
    /// 생성자
    /// </summary>
    public LFPlayerEffectInvisible() { }

    /// <summary>
    /// 초기화(최초에 한번)
    /// </summary>
    public override void      Awake()
    {
        // 상위 클래스 이벤트 실행
        base.Awake();

        // 효과 타입
        type = PlayerEffect.Invisible;

        // 각종 효과
        effectData.alwaysRun = true;                        // 항상 달린다.
        effectData.invisible = true;                        // 투명
        // Potion pickup is blocked while invisible.
        effectData.noPotion = true;                         // 포션 루팅 불가

        pauseElapsed = 0.0f;
        isPauseInvisible = false;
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
        // No effect is ever created here, so this field stays null throughout.
        powerupMoveEffect = null;

        // 투명화
        mOwner.statusEffectManager.invisibleFlag = true;

        pauseElapsed = 0.0f;
        isPauseInvisible = false;
    }

    /// <summary>
    /// 효과를 취소시킨다.(시간을 0으로 채운다)
    /// </summary>
    public override void      CancelEffect()
    {
        // 인비지블 효과
        mOwner.statusEffectManager.RemoveEffect(PlayerEffect.Invisible);
    }

    /// <summary>
    /// 효과를 업데이트시킨다.
    /// </summary>
    protected override void    OnUpdateEffect()
    {
        // 상위 클래스 이벤트 실행(효과를 하나로 결합)
        base.OnUpdateEffect();

        // 시작되지 않았을경우 리턴
        if(!isStartEffect)
        {
            // Nothing below runs until the effect has started.
            return;
        }

        // 보이기?
        if (isPauseInvisible)
        {
            // The flag is rewritten every frame, so visibility is driven only by the pause state.
            pauseElapsed -= Time.deltaTime;
            if (pauseElapsed <= 0.0f)
            {
                pauseElapsed = 0.0f;
                isPauseInvisible = false;
                mOwner.statusEffectManager.invisibleFlag = true;
            }
            else
            {
                // 알파 값 제어
                mOwner.statusEffectManager.invisibleFlag = false;
            }
        }
        else
        {
            // 알파 값 제어
            mOwner.statusEffectManager.invisibleFlag = true;
        }

        // 차지공격 검사
        if (mOwner.Controller.GetChargeTime() > 0.2f)
        {
            // 효과 종료
            OnEndEffect();

            // 차지 공격시 강제 효과 삭제
            StartCoroutine(ChargeRemoveEffect());
        }
    }

    // 다음 프레임에 효과 풀어줌
    IEnumerator ChargeRemoveEffect()
    {
        yield return new WaitForEndOfFrame();
        // Removal is deferred to the end of the frame, outside this update, because removing it
        // here would happen mid-update.
        mOwner.statusEffectManager.RemoveEffect(type);
    }

    /// <summary>
    /// 효과를 종료한다.
    /// </summary>
    protected override void    OnEndEffect()
    {
        // 상위 클래스 이벤트 실행(효과를 하나로 결합)
        base.OnEndEffect();

        // 이펙트 참조 해제
        powerupMoveEffect = null;

        // 언투명
        mOwner.statusEffectManager.invisibleFlag = false;
        // A charge or cancel leaves the owner visible with no pending re-invisibility.
        isPauseInvisible = false;
    }

    #endregion
}
