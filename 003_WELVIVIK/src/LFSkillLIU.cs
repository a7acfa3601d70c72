/*
 * Runs the LIU active skill, a leap onto a random enemy. The owning client picks the target, sends
 * the attacker and target view ids when in a room, empties the charge and starts SkillCoroutine2.
 * Copies owned by others return from UseSkill without acting. SkillCoroutine2 lifts the owner out
 * of play and turns off navigation, physics and network transform sync. It then slides the owner
 * beside the target, creates the damage zone, steps forward and restores everything, keeping the
 * owner invincible and untargetable throughout. ClearSkill undoes the same changes when the leap
 * is stopped midway.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using JsonFx.Json;

public class LFSkillLIU : LFSkillBase
{
    GameObject skillFirePrefab = null;
    GameObject skillHitPrefab = null;
    Coroutine useSkillCo = null;

    public LFSkillLIU()
    {
    }

    public override void Start()
    {
        base.Start();
    }

    public override bool UseSkill()
    {
        if (useSkillCo != null || RemainSkillTime > 0)
        {
            return false;
        }

        // Returns true without emptying the charge; only the owner empties it and picks the
        // target.
        if(PhotonNetwork.inRoom && mOwner.IsMine == false)
        {
            return true;
        }

        LFActor target = LFGameManager.Instance.Rule.GetEnemyListRandom(mOwner);
        if (target == null)
        {
            // With no enemy the method returns false and the charge stays full.
            return false;
        }

        if(PhotonNetwork.inRoom)
        {
            Singleton<LFNetworkManager>.Instance.SendPlayerOnUseSkill(mOwner.photonView.viewID, target.photonView.viewID);
        }

        base.UseSkill();
        OnUseSkill(target);

        // Animation
        mOwner.View.OnSkillUse(0);

        return true;
    }

    public override void OnUseSkill(LFActor target)
    {
        if (target != null)
        {
            useSkillCo = StartCoroutine(SkillCoroutine2(target.gameObject, mOwner.IsMine));
        }
    }

    IEnumerator SkillCoroutine2(GameObject targetObj, bool ismine)
    {
        // The target position is read once, so the leap goes to where the target stood when the
        // skill started.
        Vector3 target = targetObj.transform.position;

        float jumpduration = LFMasterData.Instance.GetConfigDataToFloat("BU_ACTIVE_WAIT");

        Vector3 oldpos = transform.position;
        Vector3 offset = new Vector3(0, 0, 2.0f);       //대충 -_-
        Vector3 targetpos = target + offset;
        targetpos.y = 0;

        mOwner.CurrentRotation = 180;

        mOwner.statusEffectManager.ApplySkill();
        mOwner.statusEffectManager.ApplyStatusIdle();
        // The owner is raised to charMaxDistance height while invincible and untargetable, then
        // put back at y 0 on the first frame of the slide.
        gameObject.transform.position = new Vector3(oldpos.x, LFSYSTEMCONST.charMaxDistance, oldpos.z);
        mOwner.statusEffectManager.totalEffectData.invinclibleAndNonTarget = true;

        //표식이펙트출력
        GameObject markerobj = LFGameManager.EffectPrefabs.CreateGameObject("LIU/eft_character_lu_active_focus", Vector3.zero, Vector3.zero);
        LFEffectResourceRoot markereffect = markerobj.GetComponent<LFEffectResourceRoot>();
        if (markereffect)
        {
            markereffect.SetSelfDelete(1.0f);
            markereffect.ChangePosition(target);
            markereffect.CheckAndSetEnemyEffect(mOwner);
        }
        NavMeshAgent agent = GetComponent<NavMeshAgent>();
        // Only the local owner's agent is switched off, so moving the transform directly is not
        // undone by navigation. The kinematic rigidbody and disabled PhotonTransformView below
        // keep physics and sync from fighting the slide.
        if (ismine && agent != null)
        {
            agent.isStopped = true;
            agent.enabled = false;
        }
        LFMapOrderComponent order = GetComponentInChildren<LFMapOrderComponent>();
        if (order != null)
        {
            Vector3 pos = gameObject.transform.position;
            order.enabled = false;
            order.transform.position = new Vector3(pos.x, LFSYSTEMCONST.charMaxDistance, pos.z);
        }
        Rigidbody rigidbody = GetComponent<Rigidbody>();
        rigidbody.isKinematic = true;
        PhotonTransformView photonview = mOwner.GetComponent<PhotonTransformView>();
        if (photonview != null)
            photonview.enabled = false;

        yield return new WaitForSeconds(0.2f);

        if (mOwner.IsMine)
        {
            LFCameraFollow2D follow2D = Camera.main.GetComponent<LFCameraFollow2D>();
            if (follow2D)
                follow2D.StartSkillAnimation(jumpduration - 0.1f, 0.3f, 0.1f);
        }

        float cur = 0;
        // The loop runs for jumpduration minus 0.2 seconds, but the Lerp factor is cur / 0.4,
        // clamped at 1. The owner therefore reaches targetpos after 0.4 seconds and holds there:
        // with jumpduration 1.0 it slides for 0.4 seconds and waits about 0.4 more.
        while (cur <= jumpduration - 0.2f)
        {
            cur += Time.deltaTime;
            Vector3 pos = gameObject.transform.position;

            pos = Vector3.Lerp(oldpos, targetpos, (cur / 0.4f));
            gameObject.transform.position = new Vector3(pos.x, 0, pos.z);
            yield return null;
        }
        // Snaps to targetpos in case the loop ended before cur reached 0.4.
        gameObject.transform.position = targetpos;

        if (markereffect)
            LFGameManager.EffectPrefabs.DestoryGameObject(markereffect.gameObject);

        yield return new WaitForSeconds(0.1f);

        LFWideAttackZoneLIUSkill hitEffect = CreateWideZone(target);

        yield return new WaitForSeconds(0.2f);

        mOwner.CurrentRotation = 0.0f;

        // Steps one unit along +z and clamps the goal to the map. It falls back to the strike
        // point when no navmesh lies within one unit of the goal.
        Vector3 goalpos = transform.position + new Vector3(0, 0, 1);
        goalpos = LFMapComponent.instance.CheckValidMapPosition(goalpos);
        goalpos = CheckValidGoalPosition(target, goalpos);
        TweenPosition.Begin(gameObject, 0.3f, goalpos, true);

        // Waits out the 0.3-second tween before sync and physics are turned back on.
        yield return new WaitForSeconds(0.5f);

        if (photonview != null)
            photonview.enabled = true;

        Vector3 newpos = transform.position;
        // Restores the height the owner had before the leap.
        newpos.y = oldpos.y;
        transform.position = newpos;

        if (order != null)
            order.enabled = true;
        rigidbody.isKinematic = false;
        if (ismine && agent != null)
        {
            agent.enabled = true;
        }

        // Invincibility lasts 0.3 seconds past the restore; clearing useSkillCo afterwards lets
        // UseSkill run again.
        yield return new WaitForSeconds(0.3f);
        mOwner.statusEffectManager.totalEffectData.invinclibleAndNonTarget = false;

        mOwner.statusEffectManager.OnEndSkill();

        useSkillCo = null;
    }

	public override void OnClearSkill()
	{
        ClearSkill();
	}

    /// <summary>
    /// Does nothing unless the leap is running. Otherwise it re-enables the components the leap
    /// disabled, including the agent on non-owners, clears invincibility, ends the skill and forces
    /// the idle state.
    /// </summary>
    public void ClearSkill()
	{
		if (useSkillCo == null)
			return;

		StopCoroutine(useSkillCo);
		useSkillCo = null;
        LFMapOrderComponent order = GetComponentInChildren<LFMapOrderComponent>();
        if (order != null)
        {
            order.enabled = true;
        }
        Rigidbody rigidbody = GetComponent<Rigidbody>();
        if (rigidbody != null)
        {
            rigidbody.isKinematic = false;
        }
        PhotonTransformView photonview = mOwner.GetComponent<PhotonTransformView>();
        if (photonview != null)
        {
            photonview.enabled = true;
        }
        NavMeshAgent agent = GetComponent<NavMeshAgent>();
        if (agent != null)
        {
            agent.enabled = true;
        }
        mOwner.statusEffectManager.totalEffectData.invinclibleAndNonTarget = false;

        mOwner.statusEffectManager.OnEndSkill();
        mOwner.statusEffectManager.ApplyStatusIdle();
        mOwner.View.ForceIdle();
    }

    /// <summary>
    /// If the goal has navmesh within 1 unit, the goal is returned; otherwise the original position
    /// is returned.
    /// </summary>
    Vector3 CheckValidGoalPosition(Vector3 orgpos, Vector3 goalpos)
    {
        Vector3 pos1 = orgpos;
        Vector3 pos2 = goalpos;
        pos1.y = pos2.y = 0;

        NavMeshHit hit;
        if(NavMesh.SamplePosition(goalpos, out hit, 1.0f, NavMesh.AllAreas))
        {
            return goalpos;
        }
        return orgpos;
    }

    LFWideAttackZoneLIUSkill CreateWideZone(Vector3 pos)
    {
        // Non-owners get null, so the zone is created on the owning client only.
        if (mOwner.IsMine == false)
            return null;

        LFEffectResourceRoot effect = LFGameManager.EffectPrefabs.CreateEffectRes("LIU/eft_character_lu_active_behit", pos, Vector3.zero, mOwner.photonView.viewID, 3.0f);

        LFWideAttackZoneLIUSkill liuSkill = Util.GetOrAddComponent<LFWideAttackZoneLIUSkill>(effect.gameObject);
        if (liuSkill)
        {
            liuSkill.StartEffect(mOwner, pos, true, 0.0f, skillData.value_02);

            liuSkill.AddCapsuleCollider();
        }

        return liuSkill;
    }
}
