/*
 * Builds a storm zone that hits only in the first 0.3 seconds of a 2-second life and applies
 * stiffening for a configured time. Damage to blocks and actors is the owner's damage times a
 * configured percentage, or 50 when the actor is not a player. Triggers check hittable tiles
 * first, then fences, then actors, and rule-approved actors are also slowed. Each hit spawns the
 * shared hit effect.
 */
using UnityEngine;

public class LFWideAttackZoneKUGAStorm : LFWideAttackZone
{
	public LFWideAttackZoneKUGAStorm ()
	{
	}
	
	public override void StartEffect (LFActor actor, Vector3 pos, bool selfdelete = false, PlayerStatus cc = PlayerStatus.None, float ccduration = 0.0f, int damage = 0)
	{
		if (isStart) {
			return;
		}
		
		lifeTime = 2f;
		logicDuration = 0.3f;
		ccStatus = PlayerStatus.Stiffening;
		ccDuration = LFMasterData.Instance.GetConfigDataToFloat ("CHARGE_KUGASTORM_RIGID_BEHITTED");
		
		LFPlayer player = (LFPlayer)actor;
		if (player != null) {
			// Example: owner damage 120 with a ratio of 150 gives RoundToInt(120 * 150 * 0.01) =
			// 180 for both block and actor damage.
			blockDamage = Mathf.RoundToInt ((float)player.GetDamage () * LFMasterData.Instance.GetConfigDataToFloat ("CHARGE_KUGASTORM_ATKRATIO_DMG") * 0.01f);
			actorDamage = Mathf.RoundToInt ((float)player.GetDamage () * LFMasterData.Instance.GetConfigDataToFloat ("CHARGE_KUGASTORM_ATKRATIO_DMG") * 0.01f);
		} else {
			blockDamage = 50;
			actorDamage = 50;
		}
		
		base.StartEffect (actor, pos, selfdelete);
	}
	
	protected override void OnTriggerEnter (Collider other)
	{
		if (curDuration >= logicDuration) {
			return;
		}
		
		LFTileSet block = other.GetComponent<LFTileSet> ();
		// Tiles that blockPassLevel lets through fall on to the fence and actor checks.
		if (block && block.IsHitBlock (blockPassLevel)) {
			OnAttackBlock (block);
			return;
		}
		
		LFMapFenceItem fence = other.GetComponent<LFMapFenceItem> ();
		if (fence) {
			OnAttackBlock (fence);
			return;
		}
		
		LFActor actor = other.GetComponent<LFActor> ();
		if (actor) {
			// 스스로 때리기 테스트용
			if (bSelfTest == true) {
				OnAttackActor (actor);
				return;
			}
			
			// Self-test hits skip the slow; only rule-approved targets get both damage and slow.
			bool bIs = LFGameManager.Instance.Rule.IsAttackableTarget (mOwner, actor);
			if (bIs) {
				OnAttackActor (actor);
				DeBuff (actor);
			}
		}
	}

	private void DeBuff (LFActor actor)
	{
		LFPlayer player = actor as LFPlayer;
		// Non-player actors take the damage but are not slowed.
		if (player) {
			float duration = LFMasterData.Instance.GetConfigDataToFloat ("BF_SLOW_REMAIN_TIME");
			player.SetPlayerEffect (mOwner as LFPlayer, PlayerEffect.Slow, duration);
		}
	}
	
	protected override void OnHitActor (LFActor target)
	{
		// attach damage
		base.OnHitActor (target);
		
		LFEffectResourceRoot effect = LFGameManager.EffectPrefabs.CreateEffectRes ("COMMON/eft_character_common_behit", target.transform.position, Vector3.zero, mOwner.photonView.viewID, 2.0f, true);
	}
	
	protected override void OnHitBlock (LFTileSet target)
	{
		base.OnHitBlock (target);
		
		LFEffectResourceRoot effect = LFGameManager.EffectPrefabs.CreateEffectRes ("COMMON/eft_character_common_behit", target.transform.position, Vector3.zero, mOwner.photonView.viewID, 2.0f, true);
	}
}
