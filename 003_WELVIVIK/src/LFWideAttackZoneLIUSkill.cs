/*
 * Sets up a skill zone that lives 3 seconds but hits only in its first 0.2, knocking targets down
 * for 0.5 seconds. Actor damage is worked out again at hit time from the owner's damage and a
 * configured percentage. Under the tutorial rule, a hit also marks the game as started.
 */
using UnityEngine;

public class LFWideAttackZoneLIUSkill : LFWideAttackZone
{
	public LFWideAttackZoneLIUSkill ()
	{
	}
	
	public override void StartEffect (LFActor actor, Vector3 pos, bool selfdelete = false, PlayerStatus cc = PlayerStatus.None, float ccduration = 0.0f, int damage = 0)
	{
		if (isStart) {
			return;
		}
		
		lifeTime = 3f;
		logicDuration = 0.2f;
		ccStatus = PlayerStatus.Down;
		ccDuration = 0.5f;
		
		blockDamage = 50;
		actorDamage = damage;
		base.StartEffect (actor, pos, selfdelete);
		
		tutorialCheck = true;
	}
	
	protected override void OnHitActor (LFActor target)
	{
		LFTutorialRule rule = LFGameManager.Instance.Rule as LFTutorialRule;
		if (rule != null) {
			rule.IsGameStart = true;
			LFGameManager.Instance.isGameStart = true;
		}
		// Example: owner damage 80 with a ratio of 250 gives RoundToInt(80 * 250 * 0.01) = 200.
		int damage = Mathf.RoundToInt ((float)mOwner.GetDamage () * LFMasterData.Instance.GetConfigDataToFloat ("ACTIVE_LU_ATKRATIO_DMG") * 0.01f);
		target.OnHit (mOwner, damage, ccStatus, ccDuration);
	}
}
