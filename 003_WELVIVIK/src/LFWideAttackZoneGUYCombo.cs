/*
 * Sets up a one-second combo hit zone whose damage and crowd-control come straight from the
 * caller. The zone is moved forward unless the combo step is 3, then turned to face the owner.
 * Every tile or actor hit spawns the shared hit effect at the target for 2 seconds.
 */
using UnityEngine;

public class LFWideAttackZoneGUYCombo : LFWideAttackZone
{
	public int comboValue;
	
	public LFWideAttackZoneGUYCombo ()
	{
	}
	
	public override void StartEffect (LFActor actor, Vector3 pos, bool selfdelete = false, PlayerStatus cc = PlayerStatus.None, float ccduration = 0.0f, int damage = 0)
	{
		if (isStart) {
			return;
		}
		
		lifeTime = 1f;
		logicDuration = 1f;
		ccStatus = cc;
		ccDuration = ccduration;
		
		blockDamage = damage;
		actorDamage = damage;
		// Steps other than 3 add 0.5 to world z before the base places the zone; step 3 keeps pos
		// as given.
		if (comboValue != 3) {
			pos += new Vector3 (0, 0, 0.5f);
		}
		base.StartEffect (actor, pos, selfdelete);
		
		// Yaw is the owner's rotation minus 90 degrees; for example, a CurrentRotation of 180
		// gives 90.
		transform.eulerAngles = (mOwner.CurrentRotation - 90f) * Vector3.up;
	}
	
	protected override void OnHitBlock (LFTileSet target)
	{
		base.OnHitBlock (target);
		
		LFEffectResourceRoot effect = LFGameManager.EffectPrefabs.CreateEffectRes ("COMMON/eft_character_common_behit", target.transform.position, Vector3.zero, mOwner.photonView.viewID, 2.0f, true);
	}
	
	protected override void OnHitActor (LFActor target)
	{
		if (target == null || mOwner == null) {
			return;
		}
		
		// While the owner has the invisible effect, the hit deals 1 damage with the Dead status
		// and then calls ApplyShowingTime, replacing the base hit.
		if (mOwner.statusEffectManager.HasEffect<LFPlayerEffectInvisible> ()) {
			target.OnHit (mOwner, 1, PlayerStatus.Dead, ccDuration);
			mOwner.statusEffectManager.ApplyShowingTime ();
		} else {
			base.OnHitActor (target);
		}
		
		LFEffectResourceRoot effect = LFGameManager.EffectPrefabs.CreateEffectRes ("COMMON/eft_character_common_behit", target.transform.position, Vector3.zero, mOwner.photonView.viewID, 2.0f, true);
	}
}
