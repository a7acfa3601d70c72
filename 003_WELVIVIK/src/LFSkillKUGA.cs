/*
 * Runs the KUGA active skill. UseSkill empties the charge and starts SkillStartCo, which runs
 * cOnUseSkill, grants a PowerUp effect for a configured time and holds skillCoroutine two more
 * seconds to block reuse. cOnUseSkill applies the skill status and plays the camera animation for
 * the local player. After half a second it places a fire effect at the owner and ends the status.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LFSkillKUGA : LFSkillBase
{
    Coroutine skillCoroutine = null;
    Coroutine useSkillCoroutine = null;

    public LFSkillKUGA()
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
        if (skillCoroutine != null || RemainSkillTime > 0)
        {
            return false;
        }

        base.UseSkill();
        skillCoroutine = StartCoroutine(SkillStartCo());

        return true;
    }

    public override void OnUseSkill(LFActor target)
    {
        // This path neither empties the charge nor grants the PowerUp; it runs only the fire part.
        useSkillCoroutine = StartCoroutine(cOnUseSkill());
    }

    IEnumerator cOnUseSkill()
    {
        mOwner.statusEffectManager.ApplySkill();

        if (mOwner.IsMine)
        {
            LFCameraFollow2D follow2D = Camera.main.GetComponent<LFCameraFollow2D>();
            if (follow2D)
                follow2D.StartSkillAnimation(0.1f, 0.5f, 0.1f);
        }

        yield return new WaitForSeconds(0.5f);

        GameObject skillobj = LFGameManager.EffectPrefabs.CreateGameObject("KUGA/eft_character_kg_active_fire", Vector3.zero, Vector3.zero);
        LFEffectResourceRoot effect = skillobj.GetComponent<LFEffectResourceRoot>();
        effect.SetSelfDelete(2.0f);
        effect.ChangePosition(transform.position);
        effect.CheckAndSetEnemyEffect(mOwner);

        // The damaging attack zone and its collider are added only where IsProcessIsMine is true;
        // other copies show the fire effect alone.
        if (mOwner.IsProcessIsMine())
        {
            LFWideAttackZoneKUGASkill kugaSkill = Util.GetOrAddComponent<LFWideAttackZoneKUGASkill>(skillobj.gameObject);
            if (kugaSkill)
            {
                kugaSkill.StartEffect(mOwner, transform.position, true);
                effect.AddCapsuleCollider(3.0f);
            }
        }

        mOwner.statusEffectManager.OnEndSkill();
        useSkillCoroutine = null;
    }

    IEnumerator SkillStartCo()
    {
        useSkillCoroutine = StartCoroutine(cOnUseSkill());
        yield return useSkillCoroutine;

        mOwner.statusEffectManager.GetEffect(PlayerEffect.PowerUp, LFMasterData.Instance.GetConfigDataToFloat("ACTIVE_KG_REMAIN_TIME"));

        yield return new WaitForSeconds(2.0f);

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
            // Only called for a cut-short cOnUseSkill, which otherwise ends the status itself.
            useSkillCoroutine = null;
            mOwner.statusEffectManager.OnEndSkill();
        }
    }
}
