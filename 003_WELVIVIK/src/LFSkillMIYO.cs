/*
 * Implements three character active skills as coroutine sequences on LFSkillBase. UseSkill refuses
 * while skillCoroutine is still set or RemainSkillTime is above zero, then calls the base and
 * starts SkillStartCo. SkillStartCo runs the cOnUseSkill sequence and clears skillCoroutine only
 * after that sequence, and any later phase, has finished. Each cOnUseSkill brackets its work
 * between statusEffectManager.ApplySkill and OnEndSkill, and plays the camera skill animation only
 * for the local owner. MIYO and PALA also override OnClearSkill, which stops the tracked
 * coroutines so a skill can be cut short.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LFSkillMIYO : LFSkillBase
{
    /// <summary>
    /// Handle of the outer SkillStartCo run; while it is non-null the skill is busy and UseSkill
    /// returns false.
    /// </summary>
    Coroutine skillCoroutine;
    /// <summary>
    /// Handle of the running cOnUseSkill; it is cleared at the end of that run, so OnClearSkill can
    /// tell whether OnEndSkill has not been called yet.
    /// </summary>
    Coroutine useSkillCoroutine;

    public LFSkillMIYO()
    {
    }

    void Awake()
    {
    }

    public override void Start()
    {
        base.Start();
    }

    public override bool UseSkill()
    {
        if (skillCoroutine != null || RemainSkillTime > 0f)
            return false;

        base.UseSkill();

        skillCoroutine = StartCoroutine(SkillStartCo());

        return true;
    }

    /// <summary>
    /// Starts the effect sequence directly. It skips the busy and RemainSkillTime checks of
    /// UseSkill, leaves skillCoroutine untouched and overwrites the handle of any run still in
    /// progress.
    /// </summary>
    public override void OnUseSkill(LFActor target)
    {
        useSkillCoroutine = StartCoroutine(cOnUseSkill());
    }

    IEnumerator cOnUseSkill()
    {
        mOwner.statusEffectManager.ApplySkill();


        // The camera animation depends on IsMine, whereas the damage zone below depends on
        // IsProcessIsMine.
        if (mOwner.IsMine)
        {
            LFCameraFollow2D cameraFollow = Camera.main.GetComponent<LFCameraFollow2D>();

            if (cameraFollow)
                cameraFollow.StartSkillAnimation(0.1f, 0.5f, 0.1f);
        }

        yield return new WaitForSeconds(0.1f);

        // The effect is spawned at the origin, then moved to the owner's position; it removes
        // itself after 5 s.
        GameObject skillobj = LFGameManager.EffectPrefabs.CreateGameObject("MIYO/eft_character_my_active_fire", Vector3.zero, Vector3.zero);
        LFEffectResourceRoot effect = skillobj.GetComponent<LFEffectResourceRoot>();
        effect.SetSelfDelete(5f);
        effect.ChangePosition(mOwner.transform.position);
        effect.CheckAndSetEnemyEffect(mOwner);

        // Only the process for which IsProcessIsMine holds adds the LFWideAttackZoneMIYOSkill
        // zone. The radius 4 capsule is added through the effect root, not through the zone's own
        // AddCapsuleCollider.
        if (mOwner.IsProcessIsMine())
        {
            LFWideAttackZoneMIYOSkill skill2 = skillobj.gameObject.GetOrAddComponent<LFWideAttackZoneMIYOSkill>();
            if (skill2)
            {
                skill2.StartEffect(mOwner, mOwner.transform.position, true);
                effect.AddCapsuleCollider(4f);
            }
        }

        // The skill state ends here, so once useSkillCoroutine is null OnClearSkill does not call
        // OnEndSkill a second time.
        mOwner.statusEffectManager.OnEndSkill();
        useSkillCoroutine = null;
    }

    IEnumerator SkillStartCo()
    {
        // Storing the inner run in useSkillCoroutine lets OnClearSkill stop it; yielding on that
        // handle keeps skillCoroutine set until the run ends.
        useSkillCoroutine = StartCoroutine(cOnUseSkill());
        yield return useSkillCoroutine;

        skillCoroutine = null;
    }

    /// <summary>
    /// Stops both runs, so a skill interrupted during the 0.1 second wait never spawns its effect;
    /// the skill state is ended here instead.
    /// </summary>
    public override void OnClearSkill()
    {
        if (skillCoroutine != null)
        {
            StopCoroutine(skillCoroutine);
            skillCoroutine = null;
        }

        if (useSkillCoroutine != null)
        {        
            StopCoroutine(useSkillCoroutine);
            useSkillCoroutine = null;
            mOwner.statusEffectManager.OnEndSkill();
        }
    }
}

public class LFSkillPALA : LFSkillBase
{
    Coroutine skillCoroutine;
    Coroutine useSkillCoroutine;

    public LFSkillPALA()
    {
    }

    void Awake()
    {
    }

    public override void Start()
    {
        base.Start();
    }

    public override bool UseSkill()
    {
        if (skillCoroutine != null || RemainSkillTime > 0f)
            return false;

        base.UseSkill();

        skillCoroutine = StartCoroutine(SkillStartCo());

        return true;
    }
    public override void OnUseSkill(LFActor target)
    {
        useSkillCoroutine = StartCoroutine(cOnUseSkill());
    }

    IEnumerator cOnUseSkill()
    {
        mOwner.statusEffectManager.ApplySkill();

        if (mOwner.IsMine)
        {
            LFCameraFollow2D cameraFollow = Camera.main.GetComponent<LFCameraFollow2D>();

            if (cameraFollow)
                cameraFollow.StartSkillAnimation(0.1f, 0.3f, 0.1f);
        }

        yield return new WaitForSeconds(0.1f);

        // Visual only: the effect removes itself after 2 s and no damage zone is added, unlike
        // MIYO.
        GameObject skillobj = LFGameManager.EffectPrefabs.CreateGameObject("PALA/eft_character_pl_active_fire", Vector3.zero, Vector3.zero);
        LFEffectResourceRoot effect = skillobj.GetComponent<LFEffectResourceRoot>();
        effect.SetSelfDelete(2f);
        effect.ChangePosition(mOwner.transform.position);
        effect.CheckAndSetEnemyEffect(mOwner);

        mOwner.statusEffectManager.OnEndSkill();
        useSkillCoroutine = null;
    }

    /**
        스킬 사용시 무적 연출대기 2초
    */
    IEnumerator SkillStartCo()
    {
        useSkillCoroutine = StartCoroutine(cOnUseSkill());
        yield return useSkillCoroutine;

        // After the visual sequence, every current status effect is removed before
        // ImmutabilityPALA is granted for the duration read from ACTIVE_PL_REMAIN_TIME.
        mOwner.statusEffectManager.AllEffectRemove(true);
        mOwner.statusEffectManager.GetEffect(PlayerEffect.ImmutabilityPALA, LFMasterData.Instance.GetConfigDataToFloat("ACTIVE_PL_REMAIN_TIME"));

        // 연출이 끝날때 까지 잠시 대기
        yield return new WaitForSeconds(2f);

        // skillCoroutine stays set through the 2 s wait, so UseSkill keeps returning false until
        // then.
        skillCoroutine = null;
    }

    public override void OnClearSkill()
    {
        if (skillCoroutine != null)
        {
            StopCoroutine(skillCoroutine);
            skillCoroutine = null;
        }

        if (useSkillCoroutine != null)
        {
            StopCoroutine(useSkillCoroutine);
            useSkillCoroutine = null;
            // OnEndSkill is still needed only when cOnUseSkill was stopped before it reached its
            // own OnEndSkill call.
            mOwner.statusEffectManager.OnEndSkill();
        }
    }
}

public class LFSkillPOPO : LFSkillBase
{
    /// <summary>
    /// Only one handle exists because SkillStartCo awaits the effect sequence directly and does not
    /// store it.
    /// </summary>
    Coroutine skillCoroutine;

    public LFSkillPOPO()
    {
    }

    void Awake()
    {
    }

    public override void Start()
    {
        base.Start();
    }

    public override bool UseSkill()
    {
        if (skillCoroutine != null || RemainSkillTime > 0f)
            return false;

        base.UseSkill();

        skillCoroutine = StartCoroutine(SkillStartCo());

        return true;
    }

    /// <summary>
    /// Empty: POPO does all its work from UseSkill through SkillStartCo.
    /// </summary>
    public override void OnUseSkill(LFActor target)
    {
    }

    IEnumerator cOnUseSkill()
    {
        // Length of the Ice effect, read from config; SkillStartCo reads the same key again for
        // its loop.
        float skillduration = LFMasterData.Instance.GetConfigDataToFloat("ACTIVE_PP_REMAIN_TIME");

        mOwner.statusEffectManager.ApplySkill();

        if (mOwner.IsProcessIsMine())
        {
            // Ice is applied only on the owning process.
            mOwner.statusEffectManager.GetEffect(PlayerEffect.Ice, skillduration);
        }

        if (mOwner.IsMine)
        {
            LFCameraFollow2D cameraFollow = Camera.main.GetComponent<LFCameraFollow2D>();

            if (cameraFollow)
                cameraFollow.StartSkillAnimation(0.1f, 0.4f, 0.1f);
        }

        yield return new WaitForSeconds(1f);

        mOwner.statusEffectManager.OnEndSkill();


    }


    /*
        스킬 1초 사용 대기 상태 - 이펙트는 무조건 

        1. 시간 초과
        2. 움직임
        3. 공격
        4. 대쉬

        스킬 버튼 누르고 1초 후에 무적 및 효과 + 스킬 사용 시간 중간에 아동, 틱,  공격 하면 효과 무효로
    */
    IEnumerator SkillStartCo()
    {
        yield return StartCoroutine(cOnUseSkill());

        float skillduration = LFMasterData.Instance.GetConfigDataToFloat("ACTIVE_PP_REMAIN_TIME");
        float curtime = 0f;

        // The first 1 s of the duration was spent inside cOnUseSkill, so the loop covers the rest.
        // With a duration of 5 it runs about 4 s; with 1 or less it exits at once and Ice is
        // removed immediately.
        while (curtime < skillduration - 1f)
        {
            curtime += Time.deltaTime;

            // Moving or running cancels the skill: Ice is removed, the owner is forced idle
            // locally and a force-idle message is sent with the owner's photon view ID.
            if( mOwner.statusEffectManager.IsMoveOrRun() == true )
            {            
                mOwner.statusEffectManager.RemoveEffect(PlayerEffect.Ice);

                mOwner.ForceIdle();

                Singleton<LFNetworkManager>.Instance.SendPlayerforceIdle(mOwner.photonView.viewID);

                skillCoroutine = null;

                yield break;
            }

            // Attacking also removes Ice, but it neither forces idle nor sends a message.
            if( mOwner.statusEffectManager.IsAttacking() == true )
            {
                mOwner.statusEffectManager.RemoveEffect(PlayerEffect.Ice);

                skillCoroutine = null;

                yield break;
            }

            yield return null;
        }

        // Normal end after the full duration: the owner is forced idle locally, and no network
        // message is sent here.
        mOwner.statusEffectManager.RemoveEffect(PlayerEffect.Ice);

        mOwner.ForceIdle();

        skillCoroutine = null;
    }
}
