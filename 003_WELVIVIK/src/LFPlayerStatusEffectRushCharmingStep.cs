/*
 * Makes a 0.2-second, 7.5-unit dash along the owner's facing for the owning client, moving it
 * through its NavMeshAgent, with a rush effect attached at the owner's Order child. The dash ends
 * on timeout, or as soon as the next step would hit a NavMesh boundary. EndStatusEffrect then
 * tears down the effect, sets the idle status and, for an LFPlayer owner, calls OnChargeAttackBD.
 */
using UnityEngine;

/// <summary>
/// 러시 상태이펙트 
/// </summary>
public class LFPlayerStatusEffectRushCharmingStep : LFPlayerStatusEffectBase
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
        moveSpeed = 7.5f;
    }
	
	// Update is called once per frame
	public override void UpdateStatusEffect()
    {
        base.UpdateStatusEffect();
        // Inactive or zero-duration states do nothing.
        if(!mActiveStatusEffect || mStatusEffectDuration <= 0)
        {
            return;
        }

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
            // The Vector2 result is widened to a Vector3 with z set to zero, so Normalize and
            // Atan2 see the same two components.
            Vector3 dir = Util.DegreeToVector2(mOwner.CurrentRotation);
            dir.Normalize();
            Vector3 moveVec = new Vector3(dir.y, 0, dir.x) * Time.deltaTime * moveSpeed;

            UnityEngine.AI.NavMeshHit hit2;
            // On a blocked path the dash ends before this frame's move, so the owner stops short
            // of the boundary.
            if ( moveAgent.Raycast( mOwner.transform.position + moveVec, out hit2) )
            {
				EndStatusEffrect();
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

	void EndStatusEffrect()
	{
		// Teardown happens before the idle status is set. OnChargeAttackBD runs last and only for
		// owners that are an LFPlayer.
		DeactiveStatusEffect();

		mOwner.statusEffectManager.ApplyStatusIdle();

        LFPlayer player = mOwner as LFPlayer;
        if (player != null)
        {
            player.OnChargeAttackBD();
        }
	}

	protected void OnTriggerEnter(Collider other)
	{
		// 룰 처리
		if ( mActiveStatusEffect == false )
			return;
		if ( mOwner.IsProcessIsMine() == false )
			return;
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
		// 7.5 / 0.2 = 37.5 units per second, so the full dash covers 7.5 units. This replaces the
		// speed set in InitStatusEffect.
		moveSpeed = 7.5f / mStatusEffectDuration;
        moveAngle = mOwner.CurrentRotation;
        if (rushEffect != null)
        {
            LFGameManager.EffectPrefabs.DestoryGameObject (rushEffect.gameObject, 0);
        }

		var createObj = LFGameManager.EffectPrefabs.CreateGameObject( "BD/BD_RUSH", Vector3.zero, Vector3.zero );
		if ( createObj != null )
		{
			rushEffect = createObj.GetComponent<LFEffectResourceRoot>();
			if ( rushEffect != null )
			{
				rushEffect.SetSelfDelete( 100.0f );
                // Placed at the Order child, found at any depth, then parented so it moves with
                // the owner.
                rushEffect.ChangePosition(Util.FindDeepChild(mOwner.transform, "Order").position); 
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
			// The effect is stopped, then removed after a 0.5 delay.
			LFGameManager.EffectPrefabs.DestoryGameObject( rushEffect.gameObject, 0.5f );
			rushEffect = null;
		}
    }
}
