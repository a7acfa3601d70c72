/*
 * Sets up a one-second combo hit zone using the caller's damage and crowd-control, turned to the
 * owner's facing. Block hits add a hit effect. Actor hits apply the base hit and raise the owner's
 * skill charge by 1 on the owning client. They also spawn a network-created hit effect that
 * deletes itself after 2 seconds.
 */
using UnityEngine;

public class LFWideAttackZoneKUGACombo : LFWideAttackZone
{
	public int comboValue;
	
	public LFWideAttackZoneKUGACombo ()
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
		
		// The owning-client check keeps other clients from adding charge for this hit.
		if (mOwner && mOwner.IsProcessIsMine() && mOwner.skill) {
			mOwner.skill.SkillIncByHit(1.0f);
		}
		
		GameObject obj = LFGameManager.EffectPrefabs.CreateGameObjectWithPhoton ("COMMON/eft_character_common_behit", target.transform.position, default(Vector3));
		if (obj != null) {
			LFEffectResourceRoot res = obj.GetComponent<LFEffectResourceRoot> ();
			if (res != null) {
				// The spawned object is given its lifetime and moved to the target here.
				res.SetSelfDelete (2.0f);
				res.ChangePosition (target.transform.position);
			}
		}
	}
}
