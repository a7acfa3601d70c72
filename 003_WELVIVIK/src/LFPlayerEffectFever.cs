using UnityEngine;

/// <summary>
/// Fever forces running and raises attack by a percentage read from config, shown by an effect
/// parented above the owner.
/// </summary>
public class LFPlayerEffectFever : LFPlayerStatusEffectBase
{
    #region variable
    LFEffectResourceRoot feverEffect;
    #endregion

    #region Regist, Start, End

    /// <summary>
    /// 생성자
    /// </summary>
    public LFPlayerEffectFever()
    {
    }

    /// <summary>
    /// 초기화(최초에 한번)
    /// </summary>
    public override void      Awake()
    {
        // 상위 클래스 이벤트 실행
        base.Awake();

        // 효과 타입
        type = PlayerEffect.Fever;

        // 각종 효과
        effectData.alwaysRun = true;
        // The config value is a float and is rounded to a whole percent, so 12.5 becomes 12
        // (banker's rounding) and 12.6 becomes 13.
        effectData.attackIncreasingPercentage = Mathf.RoundToInt(LFMasterData.Instance.GetConfigDataToFloat("BF_FEVER_ATKUPRATIOLAY_ATKRATIO_DMG"));
    }

    /// <summary>
    /// 효과를 시작한다(Status Effect Manager가 호출)
    /// </summary>
    /// <param name="during"></param>
    protected override void    OnStartEffect(float during)
    {
        // 상위 클래스 이벤트 실행(효과를 하나로 결합)
        base.OnStartEffect(during);

        // 이펙트 생성
        GameObject obj = LFGameManager.EffectPrefabs.CreateGameObject(
                                                                      "COMMON/eft_character_common_fever",
                                                                      new Vector3(),
                                                                      new Vector3(),
                                                                      0f
                                                                      );
        // Without a spawned object the stat bonus still applies; only the visual is skipped.
        if (obj == null)
        {
            return;
        }

        // 이펙트 리소스 루트를 얻는다.
        feverEffect = obj.GetComponent<LFEffectResourceRoot>();
        if (feverEffect != null)
        {
            // 시간 만료와 함께 파괴
            feverEffect.SetSelfDelete(during);
            // A previous fever effect is not destroyed here, so a restart leans on SetSelfDelete
            // and the end handler to remove it.
            feverEffect.CheckFollow(mOwner);
            feverEffect.CheckAndSetEnemyEffect(mOwner);
            
            // 플레이어의 자식으로 설정한다.
            feverEffect.transform.SetParent(mOwner.transform);
            // Placed 10 units above the owner in its local space, after the parent is set, so the
            // offset stays relative to the character.
            feverEffect.transform.localPosition = Vector3.up * 10.0f;
        }
    }

    /// <summary>
    /// 효과를 종료한다.
    /// </summary>
    protected override void     OnEndEffect()
    {
        // 상위 클래스 이벤트 실행(효과를 하나로 결합)
        base.OnEndEffect();

        // 이펙트가 있을 경우 제거한다.
        if (feverEffect != null)
        {
            LFGameManager.EffectPrefabs.DestoryGameObject(feverEffect.gameObject, 0f);
        }
        feverEffect = null;
    }

    #endregion 
}
