/*
 * Implements a ranged healer weapon. Normal attacks fire one LFBulletPALA, aimed at the current
 * fire target when there is one. The charge attack is chosen from the costume code. By default it
 * puts a heal aura status effect on the owner, while pl_healandgun fires a heal-and-gun bullet
 * from a coroutine. That path stores the rotation and fire position in fields before starting the
 * coroutine, so the bullet uses the values from the moment of release.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LFWeaponPALA : LFWeaponBase {
	/// <summary>
	/// Owner facing captured at charge release and read by ShootHealAndGun.
	/// </summary>
	public float rotation = 0f;
	/// <summary>
	/// Fire position captured together with rotation at charge release.
	/// </summary>
	private Vector3 firepos = Vector3.zero;

	public LFWeaponPALA() {
	}
	public override float GetAttackDistance(int combo = 0) {
		return 8f;
	}
	public override void SetWeapon(WeaponType type, LFActor owner, int comboCount ) {
		base.SetWeapon(type, owner, comboCount);

		shootChargeDelegate = ShootChargePalaDance;
		switch( mPlayer.costumeData.chargecode ) {
		case "pl_healandgun":
			shootChargeDelegate = ShootChargeHealAndGun;
			break;
		}
	}


	//------------------------------------------------------------------------
	protected override void ShootNormal( int comboCount) {
		base.ShootNormal(comboCount);
		CreateBullet( comboCount);
	}

	//------------------------------------------------------------------------
	protected void ShootChargePalaDance() {
		StartHealAure( LFMasterData.Instance.GetConfigDataToFloat( "CHARGE_PALADANCE_REMAIN_TIME"));
	}
	//------------------------------------------------------------------------
	protected void ShootChargeHealAndGun() {
		rotation = mOwner.CurrentRotation;
		firepos = mOwner.GetWeaponFirePosition();
		StartCoroutine( ShootHealAndGun());
	}
	private IEnumerator ShootHealAndGun() {
		// The loop runs once, so one bullet is fired, followed by a 0.2 second wait before the
		// coroutine ends.
		for( int i = 0; i < 1; i++) {
			LFBullet bullet = LFBullet.CreateBullet<LFBulletHealNGun>(
				"PALA/eft_character_pl_healandgun_missile",
				mOwner,
				this,
				3,
				firepos,
				rotation,
				mOwner.currentFireTarget, null, true );
			yield return new WaitForSeconds( 0.2f);
		}
	}
	private void MakeHealEffect() {
		Vector3 v_pos = mOwner.transform.position;
		string str = "COMMON/eft_character_common_heal";
		LFEffectResourceRoot effect = LFGameManager.EffectPrefabs.CreateEffectRes(str, v_pos, Vector3.zero, mOwner.photonView.viewID, 2f, true );
	}
	private void StartHealAure( float duration = 10f) {
		// The aura is a status effect on the owner. The default of 10 applies only to callers that
		// pass no duration; the charge passes a config value.
		mOwner.statusEffectManager.GetEffect( PlayerEffect.HealAure, duration);
	}
	private void CreateBullet( int comboCount) {
		Vector3 tmppos = mOwner.GetWeaponFirePosition();
		float angle = mOwner.CurrentRotation;
		// With a target, the shot aims at it on the ground plane and ignores height; without one,
		// it follows the owner's facing.
		if( mOwner.currentFireTarget != null) {
			// Heights are zeroed before normalising, so a target at (3, _, 4) seen from (0, _, 0)
			// gives the direction (0.6, 0, 0.8).
			Vector3 up = (new Vector3( mOwner.currentFireTarget.transform.position.x, 0f, mOwner.currentFireTarget.transform.position.z) - new Vector3( tmppos.x, 0f, tmppos.z )).normalized;
			angle = Util.Vector2ToDegree( new Vector2( up.x, up.z ) );
		}
		LFBullet bullet = LFBullet.CreateBullet<LFBulletPALA>( "PALA/eft_character_pl_attack_missile", mOwner, this, comboCount, tmppos, angle, mOwner.currentFireTarget, null, true );
	}
	public override void OnHitbullet( Vector3 pos ) {
	}

	public override void ForceDestroy () {
		base.ForceDestroy ();
	}

	protected override void SetNormalWeaponData( LFWeaponData newData, LFActor owner, int combo) {
		newData.baseDamage = owner.GetDamage( combo);
		newData.ccDuring = owner.GetStiffeningTime ( combo);
		newData.ccType = PlayerStatus.Stiffening;
		newData.speed = owner.GetBulletSpeed ( combo);
		newData.maxDistance = 8f;
		newData.owner = owner;
		newData.weaponSize = new Vector2( 1, 20 );
		newData.isSemiAuto = true;
	}

	protected override void SetChargeWeaponData( LFWeaponData newData, LFActor owner) {
		switch( mPlayer.costumeData.chargecode ) {
		case "pl_healandgun":
			SetChargeWeaponData_HealAndGun( newData, owner );
			break;
		default:
			SetChargeWeaponData_PalaDance( newData, owner );
			break;
		}
	}
	protected void SetChargeWeaponData_PalaDance( LFWeaponData newData, LFActor owner) {
		// The aura charge takes combo-2 damage and stiffening with a fixed speed of 12.
		newData.baseDamage = owner.GetDamage( 2);
		newData.ccDuring = owner.GetStiffeningTime ( 2);
		newData.ccType = PlayerStatus.Stiffening;
		newData.speed = 12;
		newData.maxDistance = 8f;
		newData.owner = owner;
		newData.weaponSize = new Vector2( 1, 20 );
		newData.isSemiAuto = true;
	}
	protected void SetChargeWeaponData_HealAndGun( LFWeaponData newData, LFActor owner) {
		// Damage is a config percentage of base damage, as in the other weapons; stiffening time
		// and speed also come from config.
		newData.baseDamage = Mathf.RoundToInt(owner.GetDamage() * LFMasterData.Instance.GetConfigDataToFloat( "CHARGE_HEALANDGUN_ATKRATIO_DMG") * 0.01f );
		newData.ccDuring = LFMasterData.Instance.GetConfigDataToFloat( "CHARGE_HEALANDGUN_RIGID_BEHITTED");
		newData.ccType = PlayerStatus.Stiffening;
		newData.speed = LFMasterData.Instance.GetConfigDataToFloat( "CHARGE_HEALANDGUN_BULLET_SPEED");
		newData.maxDistance = 8f;
		newData.owner = owner;
		newData.weaponSize = new Vector2( 1, 20 );
		newData.isSemiAuto = true;
	}
	public override float GetAttackCancelDelay(int combo = 0) {
		// Only the heal-and-gun costume gets a cancel, on combo 3, after 5; every other case
		// returns 0.
		if (combo == 3) {
			if(mPlayer.costumeData.chargecode == "pl_healandgun"){
				return 5f;
			}
		}
		return 0f;	//連打キャンセル不可
	}
}
