using UnityEngine;
using LFExtensionMethods;

/// <summary>
/// Hacking locks attack, skill and active item input, slows movement and running by a config
/// amount, and on the owner's own client also shows a screen effect kept at the camera centre.
/// </summary>
public class LFPlayerEffectHacking : LFPlayerStatusEffectBase
{
    /// <summary>
    /// 이펙트 리소스 루트
    /// </summary>
    LFEffectResourceRoot hackingEffect;
    
    // 이펙트 GO (내 캐릭만 생성)
    GameObject hackingEffectMine;
    
    /// <summary>
    /// 생성자
    /// </summary>
    public LFPlayerEffectHacking()
    {
    }

    /// <summary>
    /// 초기화(최초에 한번)
    /// </summary>
    public override void Awake()
    {
        // 상위 클래스 이벤트 실행
        base.Awake();

        // 효과 타입
        type = PlayerEffect.Hacking;

        // 각종 효과
        effectData.noAttackInput = true;
        // All three input locks apply together, leaving only movement available.
        effectData.noSkillInput = true;
        effectData.noActiveItemInput = true;

        // 이동 속도 감소량
        effectData.moveSpeedDecreasingPercentage = 100 - (int)LFMasterData.Instance.GetConfigDataToFloat("BF_HACK_SPD");

        // 달리는 속도 감소량
        effectData.runSpeedDecreasingPercentage = 100 - (int)LFMasterData.Instance.GetConfigDataToFloat("BF_HACK_SPD");

        // 이펙트 리소스 루트 초기화
        hackingEffect = null;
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
        if (hackingEffect != null)
        {
            LFGameManager.EffectPrefabs.DestoryGameObject(hackingEffect.gameObject, 0f);
        }
        hackingEffect = null;
        // Only the reference to the screen effect is dropped here; the object itself is destroyed
        // only in OnEndEffect.
        hackingEffectMine = null;

        // 이펙트 생성
        GameObject obj = LFGameManager.EffectPrefabs.CreateGameObject(
                                                                      "MIYO/eft_character_my_active_behit",
                                                                      new Vector3(),
                                                                      new Vector3(),
                                                                      0f
                                                                      );
        if (obj != null)
        {
            // 이펙트 리소스 루트를 얻는다.
            hackingEffect = obj.GetComponent<LFEffectResourceRoot>();
            if (hackingEffect != null)
            {
                // 시작 위치에 배치한다.
                hackingEffect.SetSelfDelete(during + 1f);
                hackingEffect.ChangePosition(mOwner.transform.position);

                //  현재 맵의 난이도를 적용한다.
                hackingEffect.CheckAndSetEnemyEffect(mOwner);

                // 따라다녀라.
                hackingEffect.transform.parent = mOwner.transform;
            }
        }

        // 내 캐릭일경우
        if (mOwner.IsMine)
        {
            // UI 이펙트 생성
            GameObject uiEffect = LFGameManager.EffectPrefabs.CreateGameObject(
                                                                      "MIYO/eft_character_my_active_behit_ui",
                                                                      new Vector3(),
                                                                      new Vector3(),
                                                                      0f
                                                                      );
            if (uiEffect != null)
            {
                hackingEffectMine = uiEffect;
                hackingEffectMine.ResetTransformation();
                // The screen effect only exists for the local player, so other clients never pay
                // for it.
                hackingEffectMine.transform.position = GetCameraCenterPos();
            }
        }
    }

    /// <summary>
    /// 카메라 센터 포지션 계산
    /// </summary>
    /// <returns></returns>
    private Vector3 GetCameraCenterPos()
    {
        // Uses the main camera, so this throws if no camera is tagged MainCamera.
        Vector3 pos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width / 2.0f, Screen.height / 2.0f, 0f));
        // The height is fixed relative to effectMaxDistance instead of taken from the camera, so
        // the effect sits at one constant layer in the world.
        pos.y = LFSYSTEMCONST.effectMaxDistance - 990f;
        return pos;
    }

    /// <summary>
    /// 효과를 업데이트시킨다.
    /// </summary>
    protected override void OnUpdateEffect()
    {
        // 상위 클래스 이벤트 실행(효과를 하나로 결합)
        base.OnUpdateEffect();

        // 정체중인 이펙트가 있을 경우 업데이트를 시킨다.
        if (hackingEffectMine != null)
        {
            // Re-centred every frame so the screen effect stays put while the camera moves.
            hackingEffectMine.transform.position = GetCameraCenterPos();
        }
    }

    /// <summary>
    /// 효과를 종료한다.
    /// </summary>
    protected override void     OnEndEffect()
    {
        // 상위 클래스 이벤트 실행(효과를 하나로 결합)
        base.OnEndEffect();

        // 정체중인 이펙트가 있을 경우 제거한다.
        if (hackingEffect != null)
        {
            LFGameManager.EffectPrefabs.DestoryGameObject(hackingEffect.gameObject, 0f);
        }
        hackingEffect = null;

        if (hackingEffectMine != null)
        {
            // The screen effect is a plain GameObject, not a resource root, so it is destroyed
            // directly.
            LFGameManager.EffectPrefabs.DestoryGameObject(hackingEffectMine, 0f);
        }
        hackingEffectMine = null;
    }
}
