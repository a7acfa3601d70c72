/*
 * Explosion zone that sends hit actors into the air for 2 seconds, hitting only in the first 0.1
 * seconds of a 5-second life. Actor damage is a fraction of the owner's maximum HP, set through
 * SetData.
 */
using UnityEngine;

public class LFWideAttackZoneLONKYBomb : LFWideAttackZone
{
	private float damagePercentage;

	public LFWideAttackZoneLONKYBomb ()
	{
	}
	
	public override void StartEffect (LFActor actor, Vector3 pos, bool selfdelete = false, PlayerStatus cc = PlayerStatus.None, float ccduration = 0.0f, int damage = 0)
	{
		ccStatus = PlayerStatus.Air;
		ccDuration = 2f;
		lifeTime = 5f;
		logicDuration = 0.1f;
		
		base.StartEffect (actor, pos, selfdelete);
		
		blockDamage = 30;
	}

	protected override void OnHitActor (LFActor target)
	{
		if (!this.isStart)
		{
			return;
		}
		// Example: MaxHp 1000 and a fraction of 0.25 give 250 damage.
		int dmg = Mathf.RoundToInt((float)mOwner.MaxHp * damagePercentage);
		target.OnHit (mOwner, dmg, ccStatus, ccDuration, null, true, false);
	}

	public void SetData(float bombDamagePercetage)
	{
		damagePercentage = bombDamagePercetage;
	}
}
