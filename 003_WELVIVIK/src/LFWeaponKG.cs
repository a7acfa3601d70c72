/*
 * Defines a close-range weapon. The normal attack spawns a fire effect and turns it into a wide
 * attack zone. The charge attack depends on the costume's charge code. SetWeapon picks the charge
 * shooter and SetChargeWeaponData picks the matching stats from that same code, with kg_kugastorm
 * as the only alternative to the rush default, so the two switches must stay in step. Damage,
 * stiffening and speed are written into LFWeaponData, and the attack zone reads them back through
 * GetWeaponData.
 */
using UnityEngine;

public class LFWeaponKG : LFWeaponBase {
	public LFWeaponKG() {
	}
	public override bool IsAttackDash(int comboCount) {
		if( comboCount == 3){
			return false;
		}
		return false;
	}
	public override bool IsEnableRushByChargeAttack() {
		// Reports the charge as a rush only when an owner exists and the costume code is exactly
		// kg_kugarush; any other code, including kg_kugastorm, returns false.
		if (mOwner && mPlayer.costumeData.chargecode == "kg_kugarush"){
			return true;
		}
		return false;
	}
	public override float GetAttackDistance(int combo = 0) {
		// Combo 2 reaches 8 units; every other combo step uses 1.5.
		if (combo == 2) {
			return 8f;
		}
		return 1.5f;
	}
	public override void SetWeapon(WeaponType type, LFActor owner, int comboCount ) {
		base.SetWeapon(type, owner, comboCount);

		// Rush is the fallback, so an unknown or empty charge code still gets a shooter; the
		// switch replaces it only for kg_kugastorm.
		shootChargeDelegate = ShootChargeRush;
		switch( mPlayer.costumeData.chargecode ) {
		case "kg_kugastorm":
			shootChargeDelegate = ShootChargeKugaStorm;
			break;
		}
	}


	//------------------------------------------------------------------------
	protected override void ShootNormal( int comboCount) {
		base.ShootNormal(comboCount);

		Vector3 effectpos = transform.position;

		// The effect is placed at the owner's centre and rotated about the vertical axis by the
		// owner's facing minus 90 degrees.
		LFEffectResourceRoot fireeffect = LFGameManager.EffectPrefabs.CreateEffectRes(
			"KUGA/eft_character_kg_attack_fire",
			mOwner.GetCenterTransform().position,
			Vector3.up*(mOwner.CurrentRotation-90f),
			mOwner.photonView.viewID, 2f, true );

		// The damage zone is attached to the spawned effect object, reusing one if the object
		// already has it. It takes its crowd-control type, duration and damage from the data that
		// SetNormalWeaponData filled.
		LFWideAttackZoneKUGACombo kugaeffscript = fireeffect.gameObject.GetOrAddComponent<LFWideAttackZoneKUGACombo>();
		if( kugaeffscript) {
			LFWeaponData tmpdata = GetWeaponData();
			kugaeffscript.StartEffect( mOwner, mOwner.transform.position, true, tmpdata.ccType, tmpdata.ccDuring, tmpdata.baseDamage );
			kugaeffscript.AddBoxCollider( new Vector3(1.5f, 0f, 0f), new Vector3(2f, LFSYSTEMCONST.mainCameraDistance, 2f));
		}
	}

	//------------------------------------------------------------------------
	protected void ShootChargeRush() {
	}
	protected void ShootChargeKugaStorm() {
		Vector3 v_pos = transform.position;
		// The storm bullet starts at the weapon's own transform, not the owner's centre, and uses
		// combo count 3.
		LFBullet bullet = LFBullet.CreateBullet<LFBulletKugaStorm>( "KUGA/eft_character_kg_kugastorm_bullet", mOwner, this, 3, v_pos, mOwner.CurrentRotation, mOwner.currentFireTarget, null, false );
	}

	public override void ForceDestroy () {
		base.ForceDestroy ();
	}

	protected override void SetNormalWeaponData( LFWeaponData newData, LFActor owner, int combo) {
		// Damage and stiffening scale with the combo step through the owner, while speed 16 and
		// range 6 stay the same for every step.
		newData.baseDamage = owner.GetDamage( combo);
		newData.ccDuring = owner.GetStiffeningTime ( combo);
		newData.ccType = PlayerStatus.Stiffening;
		newData.speed = 16f;
		newData.maxDistance = 6f;
		newData.owner = owner;
		newData.weaponSize = new Vector2( 1, 20 );
		newData.isSemiAuto = true;
	}

	protected override void SetChargeWeaponData( LFWeaponData newData, LFActor owner) {
		switch( mPlayer.costumeData.chargecode ) {
		case "kg_kugastorm":
			SetChargeWeaponData_KugaStorm( newData, owner );
			break;
		default:
			SetChargeWeaponData_Rush( newData, owner );
			break;
		}
	}
	protected void SetChargeWeaponData_Rush( LFWeaponData newData, LFActor owner) {
		// The config value is a percentage of the owner's base damage: 200 damage with a ratio of
		// 150 gives RoundToInt(200 × 150 × 0.01) = 300.
		newData.baseDamage = Mathf.RoundToInt(owner.GetDamage() * LFMasterData.Instance.GetConfigDataToFloat( "CHARGE_KUGARUSH_ATKRATIO_DMG") * 0.01f );
		newData.ccDuring = LFMasterData.Instance.GetConfigDataToFloat( "CHARGE_KUGARUSH_RIGID_BEHITTED");
		newData.ccType = PlayerStatus.Stiffening;
		newData.speed = 12f;
		newData.maxDistance = 8f;
		newData.owner = owner;
		newData.weaponSize = new Vector2( 1, 20 );
		newData.isSemiAuto = true;
	}
	protected void SetChargeWeaponData_KugaStorm( LFWeaponData newData, LFActor owner) {
		// Same percentage rule as the rush, but with crowd-control type None, a combo-2 stiffening
		// time and a bullet speed read from config.
		newData.baseDamage = Mathf.RoundToInt(owner.GetDamage() * LFMasterData.Instance.GetConfigDataToFloat( "CHARGE_KUGASTORM_ATKRATIO_DMG") * 0.01f );
		newData.ccDuring = owner.GetStiffeningTime ( 2);
		newData.ccType = PlayerStatus.None;
		newData.speed = LFMasterData.Instance.GetConfigDataToFloat( "CHARGE_KUGASTORM_BULLET_SPEED");
		newData.maxDistance = 9f;
		newData.owner = owner;
		newData.weaponSize = new Vector2( 1, 20 );
		newData.isSemiAuto = true;
	}
}
