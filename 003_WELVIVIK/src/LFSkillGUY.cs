/*
 * Runs the GUY active skill. UseSkill empties the charge and starts SkillStartCo, which first runs
 * cOnUseSkill: it applies the skill status, waits 0.3 seconds, places a two-second effect at the
 * owner and ends the status. SkillStartCo then removes the owner's current effects and makes the
 * owner invisible for a configured time. It also plays the camera animation for the local player
 * and holds skillCoroutine for two more seconds to block reuse.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LFSkillGUY : LFSkillBase
{
    Coroutine skillCoroutine = null;
    Coroutine useSkillCoroutine = null;

    public LFSkillGUY()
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
        base.OnUseSkill(target);
        // Runs only the effect part; invisibility and the camera animation come from SkillStartCo
        // alone.
        useSkillCoroutine = StartCoroutine(cOnUseSkill());
    }

    void CreateUseSkillEffect()
    {
        GameObject effect = LFGameManager.EffectPrefabs.CreateGameObject("GUY/eft_character_gi_active", Vector3.zero, Vector3.zero);
        LFEffectResourceRoot root = effect.GetComponent<LFEffectResourceRoot>();
        // The effect is created at the origin and moved onto the owner, and it removes itself
        // after two seconds.
        root.SetSelfDelete(2.0f);
        root.ChangePosition(transform.position);
        root.CheckAndSetEnemyEffect(mOwner);
    }

    public override void OnClearSkill()
    {
        if(skillCoroutine != null)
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
    IEnumerator cOnUseSkill()
    {
        // ApplySkill here is paired with the OnEndSkill call below. Stopping this coroutine
        // through OnClearSkill also calls OnEndSkill.
        mOwner.statusEffectManager.ApplySkill();

        yield return new WaitForSeconds(0.3f);
        CreateUseSkillEffect();

        mOwner.statusEffectManager.OnEndSkill();
        useSkillCoroutine = null;
    }
    IEnumerator SkillStartCo()
    {
        useSkillCoroutine = StartCoroutine(cOnUseSkill());
        yield return useSkillCoroutine;

        //사라지게
        mOwner.statusEffectManager.AllEffectRemove(false);
        //은신
        mOwner.statusEffectManager.GetEffect(PlayerEffect.Invisible, LFMasterData.Instance.GetConfigDataToFloat("ACTIVE_GI_REMAIN_TIME"));

        // Only the local player's camera plays the animation; other copies of this player skip it.
        if (mOwner.IsMine)
        {
            LFCameraFollow2D follow2D = Camera.main.GetComponent<LFCameraFollow2D>();
            if (follow2D)
                follow2D.StartSkillAnimation(0.1f, 0.4f, 0.1f);
        }

        yield return new WaitForSeconds(2.0f);

        skillCoroutine = null;
    }
}
