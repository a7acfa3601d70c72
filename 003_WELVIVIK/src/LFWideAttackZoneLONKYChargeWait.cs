/*
 * Acts as the mine being placed: a damage-free zone with a radius-0.8 capsule that lasts the
 * configured install time and self-deletes. Starting it ends every other placing mine of the same
 * owner, and each of those shows its range as it ends. Any actor hit ends the zone. Ending a
 * started zone spawns the active-range effect that carries LONKYChargeRange.
 */
using UnityEngine;

public class LFWideAttackZoneLONKYChargeWait : LFWideAttackZone
{
	public LFWideAttackZoneLONKYChargeWait ()
	{
	}
	
	public override void StartEffect (LFActor actor, Vector3 pos, bool selfdelete = false, PlayerStatus cc = PlayerStatus.None, float ccduration = 0.0f, int damage = 0)
	{
		if (isStart) {
			return;
		}
		
		selfdelete = true;
		float duration = LFMasterData.Instance.GetConfigDataToFloat ("CHARGE_MINELAUNCHER_MINE_INSTALL_TIME");
		lifeTime = duration;
		logicDuration = duration;
		ccStatus = PlayerStatus.None;
		ccDuration = 0f;
		
		blockDamage = 0;
		actorDamage = 0;
		
		base.StartEffect (actor, pos, selfdelete);
		
		GetComponent<LFEffectResourceRoot>().AddCapsuleCollider(0.8f);
		
		CheckOtherBomb ();
	}
	
	public override void EndEffect ()
	{
		// The isStart check stops an unstarted zone from spawning a range effect.
		if (isStart) {
			ShowRange ();
		}
		
		base.EndEffect ();
	}

	private void CheckOtherBomb ()
	{
		// FindObjectsOfType scans the whole scene on each start and returns only active objects.
		LFWideAttackZoneLONKYChargeWait[] otherBomb = GameObject.FindObjectsOfType<LFWideAttackZoneLONKYChargeWait>();
		foreach (LFWideAttackZoneLONKYChargeWait d in otherBomb) {
			if (d.mOwner == mOwner && d != this) {
				d.EndEffect ();
			}
		}
	}
	
	/// <summary>
	/// Tile contacts neither damage nor end the placing mine.
	/// </summary>
	protected override void OnHitBlock (LFTileSet target)
	{
	}
	
	protected override void OnHitActor (LFActor target)
	{	
		EndEffect ();
	}

	public void ShowRange ()
	{
		float liveTime = LFMasterData.Instance.GetConfigDataToFloat ("CHARGE_MINELAUNCHER_MINE_EXPLOSION_TIME");
		// The range effect lives one second longer than the explosion time, so it outlasts the
		// armed zone.
		LFEffectResourceRoot effect = LFGameManager.EffectPrefabs.CreateEffectRes ("LONKY/eft_character_lk_minelauncher_active", transform.position, Vector3.zero, mOwner.photonView.viewID, liveTime + 1f, true);
		if (effect != null) {
			LFWideAttackZoneLONKYChargeRange bomb = effect.gameObject.GetOrAddComponent<LFWideAttackZoneLONKYChargeRange> ();
			if (bomb) {
				bomb.StartEffect (mOwner, transform.position, true, PlayerStatus.None, 0f, 0);
			}
			
			effect.CheckAndSetEnemyEffect(mOwner);
		}
	}
}
