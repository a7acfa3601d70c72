/*
 * Slows attackable actors that touch the zone during its first 0.1 seconds, while the zone object
 * lives for 2 seconds. It deals no damage of its own. Both trigger handlers skip any actor already
 * in the target list and call DeBuff in place of the base attack path.
 */
using UnityEngine;

public class LFWideAttackZoneKUGASkill : LFWideAttackZone
{
	public LFWideAttackZoneKUGASkill ()
	{
		
	}
	
	public override void StartEffect (LFActor actor, Vector3 pos, bool selfdelete = false, PlayerStatus cc = PlayerStatus.None, float ccduration = 0.0f, int damage = 0)
	{
		lifeTime = 2f;
		logicDuration = 0.1f;
		
		base.StartEffect (actor, pos, selfdelete);
	}
	
	protected override void OnTriggerEnter (Collider other)
	{
		if (curDuration >= logicDuration) {
			return;
		}
		
		LFActor actor = other.GetComponent<LFActor> ();
		if (actor) {
			LFWideAttackTargetInfo tinfo = GetTargetInfo (actor);
			if (tinfo != null) {
				return;
			}
			
			bool bIs = LFGameManager.Instance.Rule.IsAttackableTarget (mOwner, actor);
			if (bIs) {
				DeBuff (actor);
			}
		}
	}

	private void DeBuff (LFActor actor)
	{
		// The slow length comes from config, so it is the same for every target.
		float duration = LFMasterData.Instance.GetConfigDataToFloat ("BF_SLOW_REMAIN_TIME");
		actor.SetPlayerEffect (mOwner, PlayerEffect.Slow, duration);
	}
	
	/// <summary>
	/// Mirrors OnTriggerEnter so actors already inside the collider when it appears are also
	/// slowed.
	/// </summary>
	protected override void OnTriggerStay (Collider other)
	{
		if (curDuration >= logicDuration) {
			return;
		}
		
		LFActor actor = other.GetComponent<LFActor> ();
		if (actor) {
			LFWideAttackTargetInfo tinfo = GetTargetInfo (actor);
			if (tinfo != null) {
				return;
			}
			
			bool bIs = LFGameManager.Instance.Rule.IsAttackableTarget (mOwner, actor);
			if (bIs) {
				DeBuff (actor);
			}
		}
	}
}
