/*
 * Acts as the armed mine: a damage-free zone that lives for the configured explosion time and
 * always self-deletes. When a started zone ends, the owning client spawns an explosion effect with
 * a radius-3 capsule and attaches a LONKYBomb. The bomb's damage fraction is the configured HP
 * ratio divided by 100.
 */
using UnityEngine;

public class LFWideAttackZoneLONKYChargeRange : LFWideAttackZone
{
	public LFWideAttackZoneLONKYChargeRange ()
	{
	}
	
	public override void StartEffect (LFActor actor, Vector3 pos, bool selfdelete = false, PlayerStatus cc = PlayerStatus.None, float ccduration = 0.0f, int damage = 0)
	{
		if (isStart) {
			return;
		}
		
		selfdelete = true;
		float duration = LFMasterData.Instance.GetConfigDataToFloat ("CHARGE_MINELAUNCHER_MINE_EXPLOSION_TIME");
		lifeTime = duration;
		logicDuration = duration;
		ccStatus = PlayerStatus.None;
		ccDuration = 0f;
		
		blockDamage = 0;
		actorDamage = 0;
		
		base.StartEffect (actor, pos, selfdelete);
	}
	
	public override void EndEffect ()
	{
		if (isStart && mOwner.IsProcessIsMine ()) {
			LFEffectResourceRoot effect = LFGameManager.EffectPrefabs.CreateEffectRes ("LONKY/eft_character_lk_minelauncher_behit", transform.position, Vector3.zero, mOwner.photonView.viewID, 5f, true);
			effect.AddCapsuleCollider (3f);
			LFWideAttackZoneLONKYBomb bomb = effect.transform.GetOrAddComponent<LFWideAttackZoneLONKYBomb> ();

			bomb.StartEffect (mOwner, transform.position, true, PlayerStatus.None, 0f, 0);
			// SetData runs after StartEffect, so the fraction is in place before any hit can read
			// it.
			bomb.SetData(LFMasterData.Instance.GetConfigDataToFloat ("CHARGE_MINELAUNCHER_HPRATIO_DMG") * 0.01f);
		}
		
		base.EndEffect ();
	}
}
