/*
 * Runs a boss rush whose speed rises as the boss's remaining pattern count falls, and whose
 * duration is set so the rush covers a configured range. The owning client moves the NavMeshAgent
 * forward each frame, steered slightly by joystick input from SetForceVector. The rush runs until
 * the time is up, a wall is hit or an attackable player is touched. Wall and player hits spawn a
 * networked hit zone, reset the remaining pattern count to zero and stun or stiffen the boss. A
 * player hit also lands an extra hit from weapon slot 3 when one is present.
 */
using UnityEngine;

/// <summary>
/// 쿠가 V2 러시 상태이펙트 
/// </summary>
public class LFPlayerStatusEffectRushDV2Attack4 : LFPlayerStatusEffectBase
{
    private float moveSpeed = 12;
    private float moveAngle;

	private UnityEngine.AI.NavMeshAgent moveAgent;
    private Vector2 forceVector;

	private LFEffectResourceRoot rushEffect;
    Vector2 dir;

    // Use this for initialization
    public override void InitStatusEffect( LFActor owner )
    {
        base.InitStatusEffect( owner );

		rushEffect = null;

		moveAgent = owner.GetComponent<UnityEngine.AI.NavMeshAgent>();

        // Starting value only; ActiveStatusEffect recomputes the speed for each rush.
        moveSpeed =  LFMasterData.Instance.GetBossConfigDataToFloat("DV2_RUSH_SPD_INITIAL");
    }
	
	// Update is called once per frame
	public override void UpdateStatusEffect()
    {
        base.UpdateStatusEffect();
        if(!mActiveStatusEffect || mStatusEffectDuration <= 0)
        {
            return;
        }

        // Elapsed time is compared with the range-based duration set on activation.
        curStatusEffectDuration += Time.deltaTime;
        if(curStatusEffectDuration >= mStatusEffectDuration)
        {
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
            // The swapped joystick vector is blended in at 1% strength and renormalized, so each
            // frame turns the heading only slightly.
            dir = dir + new Vector2(forceVector.y , forceVector.x ) * 0.01f;
            Debug.Log("forceVector : " + forceVector);
            dir.Normalize();

            // dir.y goes on world x and dir.x on world z.
            Vector3 moveVec = new Vector3(dir.y, 0, dir.x) * Time.deltaTime * moveSpeed;

			UnityEngine.AI.NavMeshHit hit;
			if ( moveAgent.Raycast( mOwner.transform.position + moveVec, out hit) )
			{
				HitWall( hit );
			}
			else
			{
				moveAgent.Move(moveVec);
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
		var offec = (hit.position - charPos).normalized * 1;
		offec.z += 1;
		effectPos += offec;

		moveAgent.Move( hit.position - mOwner.transform.position );
		// Unlike the timeout path, this only deactivates, so no idle state or broadcast comes
		// before the stun.
		DeactiveStatusEffect();
		PlayHitEffect( effectPos );

        LFBossPlayer player = mOwner as LFBossPlayer;

        if (player != null)
        {
            // The wall stun applies only when CheckBossPhase returns false. The pattern count is
            // reset either way.
            if (!player.customLogic.CheckBossPhase())
            {
                float time = LFMasterData.Instance.GetBossConfigDataToFloat("DV2_RUSH_RIGID_WALLHIT");
                mOwner.statusEffectManager.SetPlayerStatus(PlayerStatus.Stun, time);
            }
            player.customLogic.remainbossPatternCount = 0;

        }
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
		GameObject obj = LFGameManager.EffectPrefabs.CreateGameObjectWithPhoton("BOSS/DV2/eft_boss_kg_rush_behit", pos, Vector3.zero);
		if(obj != null)
		{
			// Same networked hit zone pattern, with capsule argument 2.
			var comp = Util.GetOrAddComponent<LFWideAttackZoneDV2Attack4>(obj);
			if ( comp != null )
			{
				comp.StartEffect( mOwner, pos, true, PlayerStatus.None, 0.0f, 0 );
				comp.AddCapsuleCollider(2);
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
        // Idle state, view reset and the owner's broadcast come first, then teardown, then weapon
        // 4 is reported finished to the boss.
        mOwner.statusEffectManager.ApplyStatusIdle();
		mOwner.View.ForceIdle();
		if ( mOwner.IsProcessIsMine() )
			Singleton<LFNetworkManager>.Instance.SendPlayerforceIdle( mOwner.photonView.viewID );

		DeactiveStatusEffect();
        LFBossPlayer player = mOwner as LFBossPlayer;
        player.OnFireWeaponFinish(4);
    }

	protected void OnTriggerEnter(Collider other)
	{
		// 룰 처리
		if ( mActiveStatusEffect == false )
			return;
		if ( mOwner.IsProcessIsMine() == false )
			return;

        // Only LFPlayer components count as targets here.
        LFPlayer attackTarget = other.gameObject.GetComponent<LFPlayer>();
        if (attackTarget && LFGameManager.Instance.Rule.IsAttackableTarget(mOwner, attackTarget))
        {
            float time = LFMasterData.Instance.GetBossConfigDataToFloat("DV2_RUSH_RIGID_HIT");
            EndStatusEffrect();
			// Stiffening follows EndStatusEffrect, so it overrides the idle state set there.
			mOwner.statusEffectManager.ApplyStatusStiffening( time );
			PlayHitEffect( attackTarget.transform.position );

            LFBossPlayer player = mOwner as LFBossPlayer;
            player.customLogic.remainbossPatternCount = 0;

            // 추가 타격
            if (mOwner.weaponComponent.Length>3 && mOwner.weaponComponent[3])
            {
                LFWeaponData addAttack = mOwner.weaponComponent[3].GetWeaponData();
                attackTarget.OnHit(mOwner, addAttack, false);
            }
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
        LFBossPlayer player = mOwner as LFBossPlayer;
        float initSpd = LFMasterData.Instance.GetBossConfigDataToFloat("DV2_RUSH_SPD_INITIAL");
        // Speed is the initial speed plus one increment for each pattern used out of 2, and
        // duration is range divided by speed. With an initial speed of 10, an increment of 2, a
        // range of 14 and a remaining count of 0, the speed is 14 and the rush lasts 1 second. A
        // remaining count of 2 gives a speed of 10 and a duration of 1.4 seconds.
        float incremspd = (2 - player.customLogic.remainbossPatternCount) * LFMasterData.Instance.GetBossConfigDataToFloat("DV2_RUSH_SPD_INCREMENT");
        float dist = LFMasterData.Instance.GetBossConfigDataToFloat("DV2_RUSH_Range");
        moveSpeed = initSpd+incremspd;
        mStatusEffectDuration = dist / moveSpeed;
        moveAngle = mOwner.CurrentRotation;
        forceVector = Vector3.zero;
        LFGameManager.Instance.uiScene.inputControlPanel.SetVectorDelegate (new LFInputControlPanel.InputVectorDelegate(SetForceVector));
        if (rushEffect != null)
        {
            LFGameManager.EffectPrefabs.DestoryGameObject (rushEffect.gameObject, 0);
        }

        var createObj = LFGameManager.EffectPrefabs.CreateGameObject("BOSS/DV2/eft_boss_kg_rush", Vector3.zero, Vector3.zero);
        if (createObj != null )
		{
			rushEffect = createObj.GetComponent<LFEffectResourceRoot>();
			if ( rushEffect != null )
			{
				rushEffect.SetSelfDelete( 100.0f );
                // The effect is placed at the owner's child named Order, found at any depth, and
                // parented to the owner.
                rushEffect.ChangePosition(Util.FindDeepChild(mOwner.transform, "Order").position); 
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

        // Above 180 the stored angle changes by -15, otherwise by +15.
        float angleDelta = Util.AdjustDegree(angle-moveAngle);
        moveAngle += angleDelta > 180 ? -15 : 15;
    }
}
