/*
 * Sets up a one-second combo hit zone whose damage and crowd-control come straight from the
 * caller. It is then turned so its yaw is the owner's rotation minus 90 degrees. Block and actor
 * hits run the base handling and spawn the shared hit effect at the target for 2 seconds.
 */
using UnityEngine;

public class LFWideAttackZoneLONKYCombo : LFWideAttackZone
{
	public int comboValue;
	
	public LFWideAttackZoneLONKYCombo ()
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
		base.StartEffect (actor, pos, selfdelete);
		
		// Example: a CurrentRotation of 90 gives a yaw of 0.
		transform.eulerAngles = (mOwner.CurrentRotation - 90f) * Vector3.up;
	}
	
	protected override void OnHitBlock (LFTileSet target)
	{
		base.OnHitBlock (target);
		
		LFEffectResourceRoot effect = LFGameManager.EffectPrefabs.CreateEffectRes ("COMMON/eft_character_common_behit", target.transform.position, Vector3.zero, mOwner.photonView.viewID, 2.0f, true);
	}
	
	protected override void OnHitActor (LFActor target)
	{
		base.OnHitActor (target);
		LFPlayer player = mOwner as LFPlayer;
		
		LFEffectResourceRoot effect = LFGameManager.EffectPrefabs.CreateEffectRes ("COMMON/eft_character_common_behit", target.transform.position, Vector3.zero, mOwner.photonView.viewID, 2.0f, true);
	}
}
