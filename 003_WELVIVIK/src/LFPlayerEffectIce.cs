using UnityEngine;

/// <summary>
/// Ice makes the owner invincible and, on the owning process, heals a share of max HP on a fixed
/// tick while it lasts.
/// </summary>
public class LFPlayerEffectIce : LFPlayerStatusEffectBase
{
    /// <summary>
    /// 이펙트 리소스 루트
    /// </summary>
    LFEffectResourceRoot iceEffect;

    protected float curHealDuration;
    protected float healDuration = 1.0f;
    /// <summary>
    /// These defaults are replaced from config in both Awake and OnStartEffect.
    /// </summary>
    protected float healRadio = 100.0f;

    /// <summary>
    /// 생성자
    /// </summary>
    public LFPlayerEffectIce()
    {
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
    /// 초기화(최초에 한번)
    /// </summary>
    public override void Awake()
    {
        // 상위 클래스 이벤트 실행
        base.Awake();

        // 효과 타입
        type = PlayerEffect.Ice;

        // 각종 효과
        effectData.invinclible = true;

        curHealDuration = 0.0f;
        healDuration = LFMasterData.Instance.GetConfigDataToFloat("ACTIVE_PP_TICK_INTERVAL");
        // Config holds a percentage; scaling by 0.01 turns 5 into 0.05 of max HP per tick.
        healRadio = LFMasterData.Instance.GetConfigDataToFloat("ACTIVE_PP_HPRATIO_HEAL") * 0.01f;

        // 이펙트 리소스 루트 초기화
        iceEffect = null;
    }

    /// <summary>
    /// 효과를 시작한다(Status Effect Manager가 호출)
    /// </summary>
    /// <param name="during"></param>
    protected override void OnStartEffect(float during)
    {
        // 상위 클래스 이벤트 실행(효과를 하나로 결합)
        base.OnStartEffect(during);

        // 정체중인 이펙트가 있을 경우 제거한다.
        if(iceEffect != null)
        {
            LFGameManager.EffectPrefabs.DestoryGameObject(iceEffect.gameObject, 0f);
        }
        iceEffect = null;

        // 이펙트 생성
        GameObject obj = LFGameManager.EffectPrefabs.CreateGameObject(
                                                                      "POPO/eft_character_pp_active",
                                                                      new Vector3(),
                                                                      new Vector3(),
                                                                      0f
                                                                      );
        if (obj != null)
        {
            // 이펙트 리소스 루트를 얻는다.
            iceEffect = obj.GetComponent<LFEffectResourceRoot>();
            if (iceEffect != null)
            {
                // 시작 위치에 배치한다.
                iceEffect.SetSelfDelete(during + 1f);
                iceEffect.ChangePosition(mOwner.transform.position);

                //  현재 맵의 난이도를 적용한다.
                iceEffect.CheckAndSetEnemyEffect(mOwner);

                // 따라다녀라.
                iceEffect.transform.parent = mOwner.transform;
            }
        }

        // Reset on each start so a reapplied effect begins a fresh tick cycle instead of carrying
        // old elapsed time.
        curHealDuration = 0.0f;
        healDuration = LFMasterData.Instance.GetConfigDataToFloat("ACTIVE_PP_TICK_INTERVAL");
        healRadio = LFMasterData.Instance.GetConfigDataToFloat("ACTIVE_PP_HPRATIO_HEAL") * 0.01f;
    }

    /// <summary>
    /// 효과를 업데이트시킨다.
    /// </summary>
    protected override void    OnUpdateEffect()
    {
        // Checked before the base update, so nothing runs at all until the effect has started.
        if(!isStartEffect)
        {
            // 업데이트 하지 않는다
            return;
        }

        // 상위 클래스 이벤트 실행(효과를 하나로 결합)
        base.OnUpdateEffect();

        // 자신의 클라이언트에서만 업데이트를 시킨다.
        if (!mOwner.IsProcessIsMine())
        {
            // Healing runs only on the owning process so each tick is applied once.
            return;
        }

        // 힐 타임 초기화
        curHealDuration += Time.deltaTime;
        if(curHealDuration >= healDuration)
        {
            // Subtracting instead of zeroing keeps leftover time, so ticks do not drift when
            // frames overshoot the interval.
            curHealDuration -= healDuration;
            // Truncated to an int; with 1000 max HP and a ratio of 0.05 each tick heals 50.
            int curHealValue = (int)(mOwner.MaxHp * healRadio);

            mOwner.OnHeal(mOwner, curHealValue);
        }
    }

    /// <summary>
    /// 효과를 종료한다.
    /// </summary>
    protected override void    OnEndEffect()
    {
        // 상위 클래스 이벤트 실행(효과를 하나로 결합)
        base.OnEndEffect();

        // 이펙트가 있을 경우 제거한다.
        if(iceEffect != null)
        {
            LFGameManager.EffectPrefabs.DestoryGameObject(iceEffect.gameObject, 0f);
        }
        iceEffect = null;
    }
}
