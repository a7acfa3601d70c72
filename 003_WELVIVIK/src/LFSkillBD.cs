/*
 * Runs the BD active skill as two nested coroutines. UseSkill checks readiness, empties the charge
 * through the base class and starts SkillStartCo. SkillStartCo applies the skill and idle
 * statuses, runs cOnUseSkill, then keeps skillCoroutine set for two more seconds so the skill
 * cannot restart. cOnUseSkill creates the wide attack zone after half a second and ends the skill
 * status one second later. OnClearSkill stops whichever coroutines are still running.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.AI;

public class LFSkillBD : LFSkillBase
{
    /// <summary>
    /// Set for the whole sequence, 0.5 + 1.0 + 2.0 = 3.5 seconds; UseSkill refuses to start while
    /// it is set.
    /// </summary>
    Coroutine skillCoroutine = null;
    Coroutine useSkillCoroutine = null;

    public LFSkillBD()
    {
    }

    public override void Start()
    {
        base.Start();
    }

    public override bool UseSkill()
    {
        if(skillCoroutine != null || RemainSkillTime > 0)
        {
            return false;
        }

        base.UseSkill();
        skillCoroutine = StartCoroutine(SkillStartCo());

        return true;
    }

    public override void OnUseSkill(LFActor target)
    {
        base.OnUseSkill(target);
        // Starts only the attack part; the statuses applied in SkillStartCo are not applied on
        // this path.
        useSkillCoroutine = StartCoroutine(cOnUseSkill());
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
            // Only called when cOnUseSkill was cut short, since otherwise it has already ended the
            // skill status itself.
            mOwner.statusEffectManager.OnEndSkill();
        }
    }
    IEnumerator cOnUseSkill()
    {
        yield return new WaitForSeconds(0.5f);

        GameObject skillobj = LFGameManager.EffectPrefabs.CreateGameObject("BD/BD_Skill", Vector3.zero, Vector3.zero);
        if (skillobj)
        {
            LFEffectResourceRoot root = skillobj.gameObject.GetComponent<LFEffectResourceRoot>();
            if (root)
                root.CheckAndSetEnemyEffect(mOwner);

            // The effect object is created at the origin, but the attack zone is started at the
            // owner's position.
            LFWideAttackZoneBDSkill bdskill = Util.GetOrAddComponent<LFWideAttackZoneBDSkill>(skillobj.gameObject);
            if (bdskill)
            {
                bdskill.StartEffect(mOwner, transform.position, true);
                bdskill.AddCapsuleCollider();
            }
        }

        yield return new WaitForSeconds(1.0f);
        mOwner.statusEffectManager.OnEndSkill();
        useSkillCoroutine = null;
    }
    IEnumerator SkillStartCo()
    {
        mOwner.statusEffectManager.ApplySkill();
        mOwner.statusEffectManager.ApplyStatusIdle();

        useSkillCoroutine = StartCoroutine(cOnUseSkill());
        yield return useSkillCoroutine;

        yield return new WaitForSeconds(2.0f);

        skillCoroutine = null;
    }
}
