/*
 * Performs a short dash for the owning client. ActiveStatusEffect sets a 0.2-second duration and a
 * speed that covers 7.5 units in that time, then UpdateStatusEffect moves the NavMeshAgent
 * straight along the current facing. The dash ends through EndStatusEffrect on timeout, at a wall,
 * or when the owner touches an attackable actor. That actor takes a hit from weapon slot 3 and,
 * unless it is a boss, a hacking effect. Each ending spawns a hit effect at a given point; wall
 * and actor endings also stiffen the owner for one second.
 */
using UnityEngine;

/// <summary>
/// 러시 상태이펙트 
/// </summary>
public class LFPlayerStatusEffectRushDynamiteKick : LFPlayerStatusEffectBase
{
    private float moveSpeed = 9;
    float moveAngle;
	private UnityEngine.AI.NavMeshAgent moveAgent;

	private LFEffectResourceRoot rushEffect;

    // Use this for initialization
    public override void InitStatusEffect( LFActor owner )
    {
        base.InitStatusEffect( owner );

		rushEffect = null;

		moveAgent = owner.GetComponent<UnityEngine.AI.NavMeshAgent>();
        moveSpeed = LFMasterData.Instance.GetConfigDataToFloat("CHARGE_SONICCLAW_MOVE_SPEED");
    }
	
	// Update is called once per frame
	public override void UpdateStatusEffect()
    {
        base.UpdateStatusEffect();
        if(!mActiveStatusEffect || mStatusEffectDuration <= 0)
        {
            return;
        }

        curStatusEffectDuration += Time.deltaTime;
        if(curStatusEffectDuration >= mStatusEffectDuration)
        {
            if(mOwner != null && !mOwner.statusEffectManager.CurrentDie())
            {
				// A timeout ends the dash at the owner's own position, without stiffening.
				EndStatusEffrect( mOwner.transform.position );
                return;
            }
            DeactiveStatusEffect();
            return;
        }

		// Logic 처리
        if(mOwner.IsProcessIsMine() && moveAgent != null)
        {
            Vector3 dir = Util.DegreeToVector2(mOwner.CurrentRotation);
            dir.Normalize();
            Vector3 moveVec = new Vector3(dir.y, 0, dir.x) * Time.deltaTime * moveSpeed;

            UnityEngine.AI.NavMeshHit hit2;
            if ( moveAgent.Raycast( mOwner.transform.position + moveVec, out hit2) )
            {
				// A blocked path ends the dash at the hit point with stiffening, and skips this
				// frame's move.
				EndStatusEffrect( hit2.position, true );
                return;
            }

			moveAgent.Move(moveVec);

            if (LFDataManager.systemInfo.enableInverse && LFGameManager.Instance.isInverseView)
            {
                mOwner.CurrentRotation = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg - 180.0f;
            }
            else
            {
                mOwner.CurrentRotation = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
            }
		}
    }

	/// <summary>
	/// pos is where the collision effect appears. hitblock adds a one-second stiffening after
	/// teardown.
	/// </summary>
	void EndStatusEffrect( Vector3 pos, bool hitblock = false )
	{
		DeactiveStatusEffect();

		if ( hitblock )
		{
			mOwner.statusEffectManager.ApplyStatusStiffening( 1.0f );
		}

		// 충돌 이펙트
		GameObject effectObj = LFGameManager.EffectPrefabs.CreateGameObject("MIYO/eft_character_my_sonciclaw_behit", Vector3.zero, Vector3.zero );
		if ( effectObj != null )
		{
			var effect = effectObj.GetComponent<LFEffectResourceRoot>();
			if ( effect != null )
			{
				// Unlike the dash effect, this one is not parented to the owner, so it stays where
				// the collision happened.
				effect.SetSelfDelete( 1f );
				effect.ChangePosition( pos );
				effect.ChangeAngle( mOwner.CurrentRotation );
                effect.CheckAndSetEnemyEffect(mOwner);
            }
		}
	}

    protected void OnTriggerEnter(Collider other)
	{
		// 룰 처리
		if ( mActiveStatusEffect == false )
			return;
		if ( mOwner.IsProcessIsMine() == false )
			return;

        LFActor attackTarget = other.gameObject.GetComponent<LFActor>();
        if (attackTarget && LFGameManager.Instance.Rule.IsAttackableTarget(mOwner, attackTarget))
        {
            // Damage uses the owner's weapon slot 3 data. The hacking effect, with its configured
            // time, goes to any target whose type is not Boss.
            attackTarget.OnHit(mOwner, mOwner.GetWeaponData(3), false);

            if (attackTarget.type != ActorType.Boss)
            {
                attackTarget.SetPlayerEffect(mOwner, PlayerEffect.Hacking, LFMasterData.Instance.GetConfigDataToFloat("BF_HACK_REMAIN_TIME"));
            }
			// The dash ends at the target's position with stiffening, after the hit has been
			// applied.
			EndStatusEffrect( other.transform.position, true );
		}
	}

    /// <summary>
    /// 상태이펙트릴 활성
    /// </summary>
    /// <param name="duration"></param>
    /// 
    public override void ActiveStatusEffect(float duration)
    {
        base.ActiveStatusEffect(duration);
		mStatusEffectDuration = 0.2f;
		// 7.5 / 0.2 = 37.5 units per second, so an unobstructed dash travels 7.5 units. This
		// replaces the configured speed from InitStatusEffect.
		moveSpeed = 7.5f / mStatusEffectDuration;
        moveAngle = mOwner.CurrentRotation;
        if (rushEffect != null)
        {
            // Any leftover effect from an earlier dash is removed immediately.
            LFGameManager.EffectPrefabs.DestoryGameObject (rushEffect.gameObject, 0);
        }

		var createObj = LFGameManager.EffectPrefabs.CreateGameObject( "MIYO/eft_character_my_sonciclaw", Vector3.zero, Vector3.zero );
		if ( createObj != null )
		{
			rushEffect = createObj.GetComponent<LFEffectResourceRoot>();
			if ( rushEffect != null )
			{
				rushEffect.SetSelfDelete( 100.0f );
				rushEffect.ChangePosition( mOwner.transform.position ); 
				rushEffect.transform.parent = mOwner.transform;
                rushEffect.CheckAndSetEnemyEffect(mOwner);
            }
		}
    }

    public override void DeactiveStatusEffect()
    {
        base.DeactiveStatusEffect();
		if ( rushEffect != null )
		{
			rushEffect.StopParticle();
			// The dash effect is stopped, then removed after a 0.5 delay.
			LFGameManager.EffectPrefabs.DestoryGameObject( rushEffect.gameObject, 0.5f );
			rushEffect = null;
		}
    }
}
