using UnityEngine;

/// <summary>
/// Power-up grants immunity to stiffening, air, down and fire, forces running, blocks potions, and
/// shows an effect tracking the character's centre.
/// </summary>
public class LFPlayerEffectPowerUp : LFPlayerStatusEffectBase
{
    #region variable

    /// <summary>
    /// 파워업 이펙트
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
    public LFPlayerEffectPowerUp() { }

    /// <summary>
    /// 초기화(최초에 한번)
    /// </summary>
    public override void      Awake()
    {
        // 상위 클래스 이벤트 실행
        base.Awake();

        // 효과 타입
        type = PlayerEffect.PowerUp;

        // 각종 효고
        effectData.stiffeningImmunization = true;
        effectData.airImmunization = true;
        effectData.downImmunization = true;
        effectData.fireImmunization = true;
        effectData.alwaysRun = true;
        effectData.noPotion = true;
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
        powerupMoveEffect = null;

        // 파워업 이펙트 생성
        GameObject obj = LFGameManager.EffectPrefabs.CreateGameObject(
                                                                      "COMMON/eft_character_common_berserk",
                                                                      new Vector3(),
                                                                      new Vector3(),
                                                                      0f
                                                                      );
        if (obj != null)
        {
            // 이펙트 리소스 루트를 얻는다.
            powerupMoveEffect = obj.GetComponent<LFEffectResourceRoot>();
            if (powerupMoveEffect != null)
            {
                // 파괴되는 시간을 설정한다.
                effectTransform = mOwner.GetCenterTransform();
                // The visual self-deletes after a fixed 5 seconds, whatever the buff's duration.
                powerupMoveEffect.SetSelfDelete(5f);
                powerupMoveEffect.ChangePosition(effectTransform.position);

                //  현재 맵의 난이도를 적용한다.
                powerupMoveEffect.CheckAndSetEnemyEffect(mOwner);

                // 캐릭터의 자식으로 일단 놓는다.
                powerupMoveEffect.transform.parent = mOwner.transform;
            }
        }
    }

    /// <summary>
    /// 효과를 업데이트시킨다.
    /// </summary>
    protected override void    OnUpdateEffect()
    {
        // 상위 클래스 이벤트 실행(효과를 하나로 결합)
        base.OnUpdateEffect();

        // 파워드 무브 이펙트가 돌고 있을경우
        if(powerupMoveEffect != null)
        {
            // 캐릭터 중심 위치로 이동시킨다.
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

        // 색 효과 종료
        if (colorEffectCoroutine != null)
        {
            mOwner.View.StopChangeColor(colorEffectCoroutine);
            colorEffectCoroutine = null;
        }
    }

    #endregion
}
