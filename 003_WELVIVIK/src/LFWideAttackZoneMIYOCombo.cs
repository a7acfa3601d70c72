/*
 * Sets up a combo zone from the caller's damage and crowd-control, adds a radius-1.5 capsule and
 * turns it to the owner's facing. It hits only in the first 0.1 seconds of its one-second life. An
 * actor hit applies the base damage, and the owning client sends a push over the network. Any
 * non-boss target also gets a hacking effect for a configured time.
 */
using UnityEngine;

public class LFWideAttackZoneMIYOCombo : LFWideAttackZone
{
	public int comboValue;
	
	public LFWideAttackZoneMIYOCombo ()
	{
	}
	
	public override void StartEffect (LFActor actor, Vector3 pos, bool selfdelete = false, PlayerStatus cc = PlayerStatus.None, float ccduration = 0.0f, int damage = 0)
	{
		if (isStart) {
			return;
		}
		
		lifeTime = 1f;
		logicDuration = 0.1f;
		ccStatus = cc;
		ccDuration = ccduration;
		
		blockDamage = damage;
		actorDamage = damage;
		base.StartEffect (actor, pos, selfdelete);
		AddCapsuleCollider (1.5f, Vector3.zero);
		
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

		// Only the owning client sends the push, so the message goes out from one client per hit.
		if (player.IsProcessIsMine() && LFGameManager.Instance.Rule.IsAttackableTarget(target , player)) {
			Singleton<LFNetworkManager>.Instance.SendPlayerPush(player.photonView.viewID , target.photonView.viewID , player.CurrentRotation);
		}
		
		LFEffectResourceRoot effect = LFGameManager.EffectPrefabs.CreateEffectRes ("COMMON/eft_character_common_behit", target.transform.position, Vector3.zero, mOwner.photonView.viewID, 2.0f, true);
		// Bosses get the hit effect but never the hacking effect.
		if( target  != null && target.type != ActorType.Boss ) {
			target.SetPlayerEffect( mOwner , PlayerEffect.Hacking , LFMasterData.Instance.GetConfigDataToFloat("BF_HACK_REMAIN_TIME") );
		}
	}
}
