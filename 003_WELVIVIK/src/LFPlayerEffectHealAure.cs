using UnityEngine;

/// <summary>
/// Healing aura: halves the owner's move and run speed, shows a floor effect and a weapon effect,
/// and on the owning process adds a healing zone.
/// </summary>
public class LFPlayerEffectHealAure : LFPlayerStatusEffectBase
{
    /// <summary>
    /// 아우라 이펙트
    /// </summary>
    LFEffectResourceRoot aureEffect;

    /// <summary>
    /// 아우라 무기 이펙트
    /// </summary>
    LFEffectResourceRoot aureWeaponEffect;

    /// <summary>
    /// 생성자
    /// </summary>
    public LFPlayerEffectHealAure()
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
        type = PlayerEffect.HealAure;

        // 각종 효고
        effectData.moveSpeedDecreasingPercentage = 50;
        // The run speed is cut by the same 50 percent as walking.
        effectData.runSpeedDecreasingPercentage = 50;
        aureEffect = null;
        aureWeaponEffect = null;
    }

    /// <summary>
    /// 효과를 시작한다(Status Effect Manager가 호출)
    /// </summary>
    /// <param name="during"></param>
    protected override void OnStartEffect(float during)
    {
        // 상위 클래스 이벤트 실행(효과를 하나로 결합)
        base.OnStartEffect(during);

        // 기존에 돌고있는 이펙트가 있을 경우 제거한다.
        if (aureEffect != null)
        {
            LFGameManager.EffectPrefabs.DestoryGameObject(aureEffect.gameObject, 0f);
        }
        if (aureWeaponEffect != null)
        {
            LFGameManager.EffectPrefabs.DestoryGameObject(aureWeaponEffect.gameObject, 0f);
        }
        aureWeaponEffect = null;
        // Both references are cleared together so a failed creation below never leaves a destroyed
        // object referenced.
        aureEffect = null;

        // 아우라 상태 이펙트 생성
        GameObject obj = LFGameManager.EffectPrefabs.CreateGameObject(
                                                                      "PALA/eft_character_pl_paladance_floor",
                                                                      new Vector3(),
                                                                      new Vector3(),
                                                                      0f
                                                                      );
        if(obj)
        { 
            // 이펙트 리소스 루트를 얻는다.
            aureEffect = obj.GetComponent<LFEffectResourceRoot>();
            if(aureEffect != null)
            {
                aureEffect.CheckFollow(mOwner);
                aureEffect.CheckAndSetEnemyEffect(mOwner);

                // 따라다녀라.
                aureEffect.transform.parent = mOwner.transform;
            }

            // Only the owning process adds the heal zone, so healing is applied once and not once
            // per client.
            if(mOwner.IsProcessIsMine())
            {
                LFWideAttackZoneHealAure comp = Util.GetOrAddComponent<LFWideAttackZoneHealAure>(obj);
                if(comp)
                { 
                    comp.StartEffect(mOwner, mOwner.transform.position, true, PlayerStatus.None, 0.0f, 0);
                    // The zone's capsule has a radius of 3.5 and is centred on the floor effect.
                    comp.AddCapsuleCollider((float)3.5, Vector3.zero);
                }
            }
        }

        obj = LFGameManager.EffectPrefabs.CreateGameObject(
                                                                "PALA/eft_character_pl_paladance_weapone",
                                                                      new Vector3(),
                                                                      new Vector3(),
                                                                      0f
                                                                      );
        if (obj)
        {
            aureWeaponEffect = obj.GetComponent<LFEffectResourceRoot>();
            if(aureWeaponEffect)
            {
                // Expects a 3D view; the weapon bone lookup below needs its rotationObj.
                LFActor3DView view = mOwner.GetView<LFActor3DView>();

                // 주무기 본을 구한다.
                Transform weaponBone = Util.FindDeepChild(view.rotationObj.transform, "Bip001 Prop1");

                // Follows the main weapon bone by name; if the rig has no such bone the follow
                // target is null.
                aureWeaponEffect.SetFollow(weaponBone);
                aureWeaponEffect.CheckAndSetEnemyEffect(mOwner);
            }
        }
    }

    /// <summary>
    /// 효과를 종료한다.
    /// </summary>
    protected override void OnEndEffect()
    {
        // 상위 클래스 이벤트 실행(효과를 하나로 결합)
        base.OnEndEffect();

        // 아우라 이펙트
        if (aureEffect != null)
        {
            LFGameManager.EffectPrefabs.DestoryGameObject(aureEffect.gameObject, 0f);
        }
        aureEffect = null;

        // 아우라 무기 이펙트
        if (aureWeaponEffect != null)
        {
            LFGameManager.EffectPrefabs.DestoryGameObject(aureWeaponEffect.gameObject, 0f);
        }
        aureWeaponEffect = null;
    }

    /// <summary>
    /// 변신중일때 시간이 만료될 때 해당 버프를 지우지 않는다
    /// </summary>
    /// <returns></returns>
    public override bool IsNotRemoveEffect()
    {
        // Returning true keeps the aura alive when its time expires during a transformation.
        return true;
    }

}
