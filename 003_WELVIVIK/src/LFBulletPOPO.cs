/*
 * Shaman's normal shot, a bullet that steers toward its target while flying and lives for
 * maxDistance / speed seconds. On a hit, the owning process shows a hit effect before
 * LFBulletDestorier removes the bullet. Fire stores the angle, direction, effect root and target;
 * each Process frame then nudges the heading toward the target and moves the bullet along it. A
 * timeout and a hit both clear isStart, so Process stops moving the bullet.
 */
using UnityEngine;
using System.Collections;

//주술사 포포트 기본공격 클래스
public class LFBulletPOPO : LFBullet
{
    /// <summary>
    /// This is filled at the end of Fire from a local of the same name, so it stays null if the
    /// object has no LFEffectResourceRoot.
    /// </summary>
    protected LFEffectResourceRoot effectRoot;

    protected float fireAngle;
    protected Vector2 mDirection;
    protected LFActor targetPlayer;

    protected override void Fire(LFActor owner, LFWeaponData weaponData, int combo, Vector3 pos, float angle, LFActor target = null)
    {
        base.Fire(owner, weaponData, combo, pos, angle, target);

        blockPassLevel = 0;

        fireAngle = 0f;

        var effectRoot = GetComponent<LFEffectResourceRoot>();

        if (effectRoot != null)
        {
            if (owner.IsProcessIsMine())
                effectRoot.AddBoxCollider(Vector3.zero, new Vector3(0.4f, LFSYSTEMCONST.mainCameraDistance, 0.4f));

            effectRoot.ChangePosition(pos);
            effectRoot.ChangeAngle(angle);

            fireAngle = angle;
            mDirection = Util.DegreeToVector2(angle).normalized;
            effectRoot.SetSelfDelete(5f);
        }
        
        // Lifetime comes from range: maxDistance 6 at speed 12 gives 0.5 s.
        bulletDuration = curWeaponData.maxDistance / curWeaponData.speed; ;
        curDuration = 0f;

        this.effectRoot = effectRoot;
        this.targetPlayer = target;
    }

    public override void Process()
    {
        // The checks run before base.Process here, so base processing is skipped once isStart is
        // cleared.
        if (isStart == false)
            return;

        if (curWeaponData == null)
            return;

        base.Process();

        AdjuctBulletDirection();

        transform.position +=
            new Vector3(mDirection.y, 0f, mDirection.x) *
            Time.deltaTime * curWeaponData.speed;
    }


    void AdjuctBulletDirection()
    {
        // A dead, invisible or missing target leaves the heading unchanged, so the bullet keeps
        // flying straight.
        if (targetPlayer == null)
            return;

        if (targetPlayer.statusEffectManager.CurrentDie())
            return;

        if (targetPlayer.statusEffectManager.IsInvisible())
            return;

        //적 플레이어의 방향으로 회전한다.
        Vector3 dir = targetPlayer.transform.position - transform.position;
        // Adds the normalized world x/z direction to the target, scaled by deltaTime, to the unit
        // heading. At 60 fps the nudge is 1/60 long, so the bullet turns gradually rather than
        // snapping onto the target.
        fireAngle = Util.Vector2ToDegree(new Vector2(mDirection.y, mDirection.x) + new Vector2(dir.x, dir.z).normalized * Time.deltaTime);

        mDirection = Util.DegreeToVector2(fireAngle).normalized;

        if (effectRoot)
        {
            effectRoot.ChangeAngle(fireAngle);
        }
    }

    

    protected override void BulletFinish(bool hitted)
    {
        if (hitted)
        {
            isStart = false;

            //파괴 이펙트를 생성한다.
            if(mOwner.IsProcessIsMine())
                MakeHitEffect(this.transform.position);
            
            GetComponent<LFBulletDestorier>().BulletFinish();
        }
        else
        {
            //유효시간이 종료되었을 때 발사체가 삭제되도록 변경함
            isStart = false;            
            GetComponent<LFBulletDestorier>().BulletFinish();
        }
    }


    protected override void OnHitActor(LFActor actor)
    {
        base.OnHitActor(actor);

        if (mOwner && mOwner.IsProcessIsMine() && mOwner.skill)
        {
            mOwner.skill.SkillIncByHit();
        }

    }

	void MakeHitEffect(Vector3 pos)
	{
        if(mOwner != null && mOwner.photonView != null)
		{
            Vector3 orgEffectPos = this.transform.position;

            string effectName = "POPO/eft_character_pp_attack_behit";
            var self = LFGameManager.EffectPrefabs.CreateEffectRes(effectName, orgEffectPos, Vector3.zero,
                    mOwner.photonView.viewID, 2f, true);
        }
	}

    void StartFinishAnimation()
	{
		StartCoroutine (ParticleFadeCo(0.1f));

	}
	

    /// <summary>
    /// Moves children named "card" forward at bullet speed for duration seconds. It then restores
    /// every child's saved local position, so the prefab layout is left as it was.
    /// </summary>
    IEnumerator ParticleFadeCo(float duration)
    {
        float delta = 0.0f;
        ParticleSystem[] particles = GetComponentsInChildren<ParticleSystem> ();
        Color color = Color.white;

        Vector3[] oldlocpos = new Vector3[particles.Length];
        for (int i = 0; i < particles.Length; ++i)
        {
            oldlocpos[i] = particles[i].transform.localPosition;
        }

		while (delta < duration)
		{
			delta += Time.deltaTime;

			for (int i = 0; i < particles.Length; ++i)
			{
                if (particles[i].name == "card")
                {
                    particles[i].transform.position += new Vector3(mDirection.y, 0f, mDirection.x) *
        Time.deltaTime * curWeaponData.speed;
                }                
            }

            yield return null;
		}

        for (int i = 0; i < particles.Length; ++i)
        {
            particles[i].transform.localPosition = oldlocpos[i];
        }
    }
}
