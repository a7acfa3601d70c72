/*
 * Sets up a one-second charge beam zone. It deals the owner's damage times a configured percentage
 * to blocks and actors, or a flat 50 when the actor is not a player. Hit actors are stiffened for
 * a configured time. The caller's crowd-control and damage arguments are not used.
 */
using UnityEngine;

public class LFWideAttackZoneLIUChargeRay : LFWideAttackZone
{
	public LFWideAttackZoneLIUChargeRay ()
	{
		
	}
	
	public override void StartEffect (LFActor actor, Vector3 pos, bool selfdelete = false, PlayerStatus cc = PlayerStatus.None, float ccduration = 0.0f, int damage = 0)
	{
		if (isStart) {
			return;
		}
		
		lifeTime = 1f;
		logicDuration = 1f;
		ccStatus = PlayerStatus.Stiffening;
		ccDuration = LFMasterData.Instance.GetConfigDataToFloat ("CHARGE_CHARGERAY_RIGID_BEHITTED");
		
		LFPlayer player = (LFPlayer)actor;
		if (player != null) {
			blockDamage = Mathf.RoundToInt ((float)player.GetDamage () * LFMasterData.Instance.GetConfigDataToFloat ("CHARGE_CHARGERAY_ATKRATIO_DMG") * 0.01f);
			actorDamage = Mathf.RoundToInt ((float)player.GetDamage () * LFMasterData.Instance.GetConfigDataToFloat ("CHARGE_CHARGERAY_ATKRATIO_DMG") * 0.01f);
		} else {
			blockDamage = 50;
			actorDamage = 50;
		}
		
		base.StartEffect (actor, pos, selfdelete);
	}
}
