/*
 * Drives a timed charge rush. While it is active, the locally owned actor moves forward each frame
 * through its NavMeshAgent at a configured speed, and joystick input arriving through
 * SetForceVector nudges its heading. ActiveStatusEffect fixes the duration, registers that input
 * callback and attaches a rush effect. UpdateStatusEffect counts time, moves and turns the actor,
 * and passes a wall hit to HitWall. A wall, a trigger contact with an attackable actor, or the end
 * of the time each run EndStatusEffrect, which returns the actor to idle and deactivates; hits
 * also spawn a networked hit zone and stiffen the rusher.
 */
using UnityEngine;

/// <summary>
/// 쿠가 V2 러시 상태이펙트 
/// </summary>
public class LFPlayerStatusEffectRushChargeRush : LFPlayerStatusEffectBase
{
    private float moveSpeed = 9;
    private float moveAngle;

	private UnityEngine.AI.NavMeshAgent moveAgent;
    /// <summary>
    /// Last joystick vector. It is reset to zero on activation, so steering starts neutral.
    /// </summary>
    private Vector2 forceVector;

	private LFEffectResourceRoot rushEffect;
    
    Vector2 dir;

    // Use this for initialization
    public override void InitStatusEffect( LFActor owner )
    {
        base.InitStatusEffect( owner );

		rushEffect = null;

		moveAgent = owner.GetComponent<UnityEngine.AI.NavMeshAgent>();

        moveSpeed = LFMasterData.Instance.GetConfigDataToFloat("CHARGE_KUGARUSH_ATTACK_MOVE_SPEED");
    }
	
	// Update is called once per frame
	public override void UpdateStatusEffect()
    {
        base.UpdateStatusEffect();
        // Nothing happens until ActiveStatusEffect has set a positive duration.
        if(!mActiveStatusEffect || mStatusEffectDuration <= 0)
        {
            return;
        }

        curStatusEffectDuration += Time.deltaTime;
        if(curStatusEffectDuration >= mStatusEffectDuration)
        {
            // A living owner is sent back to idle and the change is broadcast. A dead or missing
            // owner only has the effect torn down.
            if(mOwner != null && !mOwner.statusEffectManager.CurrentDie())
            {
				EndStatusEffrect();
                return;
            }
            DeactiveStatusEffect();
            return;
        }

		// Logic 처리
        if(mOwner.IsProcessIsMine() && moveAgent != null)
        {
            dir = Util.DegreeToVector2(mOwner.CurrentRotation);
            Debug.Log("dir : " + dir);

            forceVector.Normalize();
            // The joystick vector, with its components swapped, is added at 1% strength, so
            // steering is gradual. Heading (1,0) with input (1,0) gives (1,0.01), normalized to
            // about (0.99995,0.01), a turn of roughly 0.57 degrees this frame. A zero input stays
            // zero after Normalize and leaves the heading unchanged.
            dir = dir + new Vector2(forceVector.y , forceVector.x ) * 0.01f;
            Debug.Log("forceVector : " + forceVector);
            dir.Normalize();

            // dir.y goes on world x and dir.x on world z, scaled by frame time and speed.
            Vector3 moveVec = new Vector3(dir.y, 0, dir.x) * Time.deltaTime * moveSpeed;

			UnityEngine.AI.NavMeshHit hit;
			// Probes the NavMesh from the agent to the next position. A blocked path ends the rush
			// at the wall instead of moving.
			if ( moveAgent.Raycast( mOwner.transform.position + moveVec, out hit) )
			{
				HitWall( hit );
			}
			else
			{
				moveAgent.Move(moveVec);
                // Under the inverse view the stored rotation is offset by 180 degrees. Writing the
                // new heading back is what lets the joystick turn build up across frames.
                if (LFDataManager.systemInfo.enableInverse && LFGameManager.Instance.isInverseView)
                {
                    mOwner.CurrentRotation = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg - 180.0f;
                }
                else
                {
                    mOwner.CurrentRotation = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
                }
				rushEffect.ChangeAngle( mOwner.CurrentRotation );
			}
        }
    }

	/// <summary>
	/// 벽 히트 처리 
	/// </summary>
	/// <param name="hit"></param>
	void HitWall( UnityEngine.AI.NavMeshHit hit )
	{
		Vector3 effectPos = hit.position;
		var charPos = mOwner.transform.position;
		// The effect sits one unit past the hit point along the travel direction, plus one unit on
		// z. For a character at (0,0,0) and a hit at (3,0,0), the offset is (1,0,1), placing the
		// effect at (4,0,1).
		var offec = (hit.position - charPos).normalized * 1;
		offec.z += 1;
		effectPos += offec;

		// Moves the actor up to the hit point before ending, so it stops against the wall.
		moveAgent.Move( hit.position - mOwner.transform.position );
		EndStatusEffrect();
		PlayHitEffect( effectPos );

        float time = LFMasterData.Instance.GetConfigDataToFloat("CHARGE_KUGARUSH_RIGID_WALLHIT");
		// Stiffening comes after EndStatusEffrect, so it replaces the idle state set there.
		mOwner.statusEffectManager.ApplyStatusStiffening( time );
	}

    /// <summary>
    /// 조이스틱으로 들어오는 벡터값을 셋팅
    /// </summary>
    /// <param name="force"></param>
    
    public void SetForceVector(Vector2 force)
    {
        forceVector = force;
        Debug.Log("force : " + force);
    }

	/// <summary>
	/// 러시 타격시 이펙트 생성
	/// </summary>
	/// <param name="pos"></param>
	void PlayHitEffect(Vector3 pos)
	{
		GameObject obj = LFGameManager.EffectPrefabs.CreateGameObjectWithPhoton("KUGA/eft_character_kg_kugarush_behit", pos, Vector3.zero);
		if(obj != null)
		{
			// The zone component is added if the networked object lacks it, then started for the
			// owner and given a capsule collider with argument 1.
			var comp = Util.GetOrAddComponent<LFWideAttackZoneChargeRush>(obj);
			if ( comp != null )
			{
				comp.StartEffect( mOwner, pos, true, PlayerStatus.None, 0.0f, 0 );
				comp.AddCapsuleCollider(1);
			}

			var root = obj.GetComponent<LFEffectResourceRoot>();
			if ( root )
			{
				root.CheckAndSetEnemyEffect(mOwner);
			}
		}
	}


    void EndStatusEffrect()
    {
        // Order matters here. The status and view go idle, the owning client broadcasts the forced
        // idle by view ID, and only then are the input callback and the effect released.
        mOwner.statusEffectManager.ApplyStatusIdle();
		mOwner.View.ForceIdle();
		if ( mOwner.IsProcessIsMine() )
			Singleton<LFNetworkManager>.Instance.SendPlayerforceIdle( mOwner.photonView.viewID );

		DeactiveStatusEffect();
    }

	protected void OnTriggerEnter(Collider other)
	{
		// 룰 처리
		if ( mActiveStatusEffect == false )
			return;
		if ( mOwner.IsProcessIsMine() == false )
			return;

        LFActor attackTarget = other.gameObject.GetComponent<LFActor>();
        // Only actors that the game rule lets this owner attack stop the rush.
        if (attackTarget && LFGameManager.Instance.Rule.IsAttackableTarget(mOwner, attackTarget))
        {

			float time = LFMasterData.Instance.GetConfigDataToFloat("CHARGE_KUGARUSH_RIGID_HIT");
            EndStatusEffrect();
			mOwner.statusEffectManager.ApplyStatusStiffening( time );
			PlayHitEffect( attackTarget.transform.position );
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
        // The duration argument is ignored. Every charge rush lasts 1.875 seconds, which at a
        // speed of 9 would cover about 16.9 units.
        mStatusEffectDuration = 1.875f;
        moveAngle = mOwner.CurrentRotation;
        forceVector = Vector3.zero;
        // The callback stays registered until DeactiveStatusEffect unsets it.
        LFGameManager.Instance.uiScene.inputControlPanel.SetVectorDelegate (new LFInputControlPanel.InputVectorDelegate(SetForceVector));
        if (rushEffect != null)
        {
            // An effect left from an earlier activation is removed at once, before a new one is
            // made.
            LFGameManager.EffectPrefabs.DestoryGameObject (rushEffect.gameObject, 0);
        }

		Transform trans = mOwner.transform;
		var createObj = LFGameManager.EffectPrefabs.CreateGameObject( "KUGA/eft_character_kg_kugarush", trans.position, Vector3.zero );
		if ( createObj != null )
		{
			rushEffect = createObj.GetComponent<LFEffectResourceRoot>();
			if ( rushEffect != null )
			{
				rushEffect.SetSelfDelete( 100.0f );
				rushEffect.ChangePosition( trans.position ); 
				rushEffect.transform.parent = mOwner.transform;
				rushEffect.CheckAndSetEnemyEffect(mOwner);
				rushEffect.ChangeAngle( mOwner.CurrentRotation );
			}
		}
    }

    public override void DeactiveStatusEffect()
    {
        base.DeactiveStatusEffect();
        LFGameManager.Instance.uiScene.inputControlPanel.UnsetVectorDelegage();

		if ( rushEffect != null )
		{
			rushEffect.StopParticle();
			LFGameManager.EffectPrefabs.DestoryGameObject( rushEffect.gameObject, 1.0f );
			rushEffect = null;
		}
    }

    // 다른 유저가 공격해서 닿았을때, 각도에 따라 무빙방향을 보정함.
    public void OnAttackByRush (float angle)
    {
        if (!mActiveStatusEffect || mStatusEffectDuration<= 0)
        {
            return;
        }

        // The difference goes through Util.AdjustDegree. Above 180 the stored angle changes by
        // -15, otherwise by +15; a difference of 200, for example, gives -15.
        float angleDelta = Util.AdjustDegree(angle-moveAngle);
        moveAngle += angleDelta > 180 ? -15 : 15;
    }
}
