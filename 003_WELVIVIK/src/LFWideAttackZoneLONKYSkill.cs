/*
 * Sets up a ten-second zone that deals no damage but applies the Air status through the base hit.
 */
using UnityEngine;

public class LFWideAttackZoneLONKYSkill : LFWideAttackZone
{
	public LFWideAttackZoneLONKYSkill ()
	{
	}
	
	public override void StartEffect (LFActor actor, Vector3 pos, bool selfdelete = false, PlayerStatus cc = PlayerStatus.None, float ccduration = 0.0f, int damage = 0)
	{
		if (isStart) {
			return;
		}
		
		lifeTime = 10f;
		logicDuration = 10f;
		ccStatus = PlayerStatus.Air;
		ccDuration = 0f;
		
		blockDamage = 0;
		actorDamage = 0;
		base.StartEffect (actor, pos, selfdelete);
	}

	protected override void OnHitActor (LFActor target)
	{
		base.OnHitActor (target);
		// Dropping the target after each hit lets the same actor be hit again on its next trigger
		// call.
		RemoveTargetInfo (target);
	}
}
