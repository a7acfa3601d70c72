using UnityEngine;

/// <summary>
/// Paladin variant of immunity: the same immunities plus no potion pickup, and the character's body
/// is re-skinned with a metal material while it lasts.
/// </summary>
public class LFPlayerEffectImmutabilityPALA : LFPlayerStatusEffectBase
{
    #region variable

    /// <summary>
    /// 무적 이펙트
    /// </summary>
    LFEffectResourceRoot immutabilityEffect;

    /// <summary>
    /// 이펙트 트랜스폼
    /// </summary>
    Transform effectTransform;

    /// <summary>
    /// 컬러 효과 코루틴
    /// </summary>
    Coroutine colorEffectCoroutine = null;

    Material toonMetalMat;
    Material orgMat;
    /// <summary>
    /// All skinned meshes under the rotation object; only the first one's material is kept in
    /// orgMat.
    /// </summary>
    SkinnedMeshRenderer[] orgBody;

    #endregion

    #region Common

    /// <summary>
    /// 생성자
    /// </summary>
    public LFPlayerEffectImmutabilityPALA() { }

    /// <summary>
    /// 초기화(최초에 한번)
    /// </summary>
    public override void      Awake()
    {
        // 상위 클래스 이벤트 실행
        base.Awake();

        // 효과 타입
        type = PlayerEffect.ImmutabilityPALA;

        // 각종 효과
        effectData.stiffeningImmunization = true;
        effectData.airImmunization = true;
        effectData.downImmunization = true;
        effectData.fireImmunization = true;
        effectData.ayaImmunization = true;
        effectData.stunImmunization = true;
        effectData.noPotion = true;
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

        // Allies and enemies get different metal materials so each side can be told apart.
        if (LFGameManager.Instance.Rule.IsMyTeam(mOwner))
        {
            toonMetalMat = Resources.Load<Material>("toonMetal");
        }
        else
        {
            toonMetalMat = Resources.Load<Material>("toonMetal_enemy");
        }
        mOwner.GetView<LFActor3DView>().EndGlow();
        // Clears the owner's other effects first, so their ends cannot overwrite the material or
        // tint set below.
        mOwner.statusEffectManager.AllEffectRemove(false);

        orgBody = mOwner.GetView<LFActor3DView>().rotationObj.transform.GetComponentsInChildren<SkinnedMeshRenderer>();
        // Reading .material instantiates a per-renderer copy; the first renderer must exist or
        // this throws.
        orgMat = orgBody[0].material;

        // 기존에 돌고있는 이펙트가 있을 경우 제거한다.
        if (immutabilityEffect != null)
        {
            LFGameManager.EffectPrefabs.DestoryGameObject(immutabilityEffect.gameObject, 0f);
        }
        immutabilityEffect = null;

        GameObject obj = LFGameManager.EffectPrefabs.CreateGameObject(
                                                                      "COMMON/eft_character_pl_invincible",
                                                                      new Vector3(),
                                                                      new Vector3(),
                                                                      0f
                                                                      );
        if (obj != null)
        {
            // 이펙트 리소스 루트를 얻는다.
            immutabilityEffect = obj.GetComponent<LFEffectResourceRoot>();
            if (immutabilityEffect != null)
            {
                // 파괴되는 시간을 설정한다.
                effectTransform = Util.FindDeepChild(mOwner.transform, "Shadow");
                immutabilityEffect.SetSelfDelete(5f);
                immutabilityEffect.ChangePosition(effectTransform.position);

                // 캐릭터의 자식으로 일단 놓는다.
                immutabilityEffect.transform.parent = effectTransform;

                //  현재 맵의 난이도를 적용한다.
                immutabilityEffect.CheckAndSetEnemyEffect(mOwner);
            }
        }
        // Called with null to stop any tint that could paint over the metal material.
        mOwner.GetView<LFActor3DView>().StopChangeColor(null);

        foreach(var body in orgBody)
        {
            body.material = toonMetalMat;
        }
    }

    /// <summary>
    /// 효과를 업데이트시킨다.
    /// </summary>
    protected override void    OnUpdateEffect()
    {
        // 상위 클래스 이벤트 실행(효과를 하나로 결합)
        base.OnUpdateEffect();

        // 무적 이펙트가 돌고 있을경우
        if (immutabilityEffect != null)
        {
            // 그림자 위치로 이동시킨다.
            immutabilityEffect.ChangePosition(effectTransform.position);
        }
        
    }

    /// <summary>
    /// 효과를 종료한다.
    /// </summary>
    protected override void    OnEndEffect()
    {
        Debug.Log("2");
        // 상위 클래스 이벤트 실행(효과를 하나로 결합)
        base.OnEndEffect();
        // The body material is restored through the view, not from orgMat.
        mOwner.GetView<LFActor3DView>().ResetMaterial();

        // 기존에 돌고있는 이펙트가 있을 경우 제거한다.
        if (immutabilityEffect != null)
        {
            LFGameManager.EffectPrefabs.DestoryGameObject(immutabilityEffect.gameObject, 0f);
        }
        immutabilityEffect = null;

        // 무적이펙트
        if (colorEffectCoroutine != null)
        {
            mOwner.View.StopChangeColor(colorEffectCoroutine);
            colorEffectCoroutine = null;
        }
    }

    #endregion
}
