/*
 * Implements a short-range launcher weapon. The normal attack fires one LFBulletLK from just ahead
 * of the owner. The charge attack is either a mine launcher aimed by the player's touch drag or a
 * self-bomber status effect, picked by costume code in SetWeapon and matched by
 * SetChargeWeaponData. Both charge variants take their damage from the race's atk_1_dmg rather
 * than from GetDamage, and both use the Air crowd-control type.
 */
using UnityEngine;

public class LFWeaponLONKY : LFWeaponBase {
	public LFWeaponLONKY() {
	}
	public override float GetAttackDistance(int combo = 0) {
		return 5f;
	}
	public override void SetWeapon(WeaponType type, LFActor owner, int comboCount ) {
		base.SetWeapon(type, owner, comboCount);

		// Mine launcher is the default for every code except lk_selfbomber.
		shootChargeDelegate = ShootChargeMineLauncher;
		switch( mPlayer.costumeData.chargecode ) {
		case "lk_selfbomber":
			shootChargeDelegate = ShootChargeSelfBomber;
			break;
		}
	}


	//------------------------------------------------------------------------
	protected override void ShootNormal( int comboCount) {
		base.ShootNormal(comboCount);
		// The 0.7 offset is along world z, not along the owner's facing.
		Vector3 tmppos = mOwner.transform.position + new Vector3( 0f, 0f, 0.7f );
		Vector3 up = mOwner.CurrentRotation * Vector3.up;
		LFBullet bullet = LFBullet.CreateBullet<LFBulletLK>( "LONKY/eft_character_lk_attack_missile", mOwner, this, comboCount, tmppos, mOwner.CurrentRotation, mOwner.currentFireTarget, null, true );
	}

	//------------------------------------------------------------------------
	protected void ShootChargeMineLauncher() {
		Vector3 tmppos = mOwner.transform.position;
		Vector3 up = mOwner.CurrentRotation * Vector3.up;
		Vector3 v_pos = transform.position;
		Vector3 tmpDestPos = mPlayer.chargeAttackReleasePos;	// スライド後のタッチした座標（ワールド座標）

		// Start and current touch positions are converted from screen to world space with the main
		// camera; only their difference is used below.
		Vector3 startTouchWorldPos = Camera.main.ScreenToWorldPoint(mOwner.View.shadowView.startTouchPos);
		Vector3 curTouchWorldPos = Camera.main.ScreenToWorldPoint(mOwner.View.shadowView.curTouchPos);
		//原点からタッチを2倍だけ伸ばす値
		Vector3 offset = curTouchWorldPos - startTouchWorldPos;

		// The landing point is the weapon position plus twice the drag on the ground plane: a drag
		// of (1, _, 2) lands at v_pos + (2, 0, 4).
		tmpDestPos = v_pos + new Vector3( offset.x, 0f, offset.z ) * 2;

		Debug.Log("dest : " + tmpDestPos);

		// The raw point is passed through LFBulletLKCharge.GetEndPosition before use. The result
		// goes to the bullet as its destination argument, where the other bullets pass null.
		tmpDestPos = LFBulletLKCharge.GetEndPosition(v_pos, tmpDestPos);
		LFBulletLKCharge bullet = LFBullet.CreateBullet<LFBulletLKCharge>(
			"LONKY/eft_character_lk_minelauncher_missile",
			mOwner,
			this,
			3,
			v_pos,
			mOwner.CurrentRotation,
			mOwner.currentFireTarget,
			tmpDestPos, true ) as LFBulletLKCharge;
	}
	protected void ShootChargeSelfBomber() {
		// The self bomber spawns no bullet here; it only gives the owner the SelfBomber effect for
		// the configured install time.
		mOwner.statusEffectManager.GetEffect( PlayerEffect.SelfBomber, LFMasterData.Instance.GetConfigDataToFloat( "CHARGE_SELFBOMBER_INSTALL_TIME"));
	}

	public override void ForceDestroy () {
		base.ForceDestroy ();
	}

	protected override void SetNormalWeaponData( LFWeaponData newData, LFActor owner, int combo) {
		newData.baseDamage = owner.GetDamage( combo);
		newData.ccDuring = owner.GetStiffeningTime ( combo);
		newData.ccType = PlayerStatus.Stiffening;
		newData.speed = owner.GetBulletSpeed ( combo);
		newData.maxDistance = 4.5f;
		newData.owner = owner;
		newData.weaponSize = new Vector2( 1, 20 );
		newData.isSemiAuto = true;
	}

	protected override void SetChargeWeaponData( LFWeaponData newData, LFActor owner) {
		switch( mPlayer.costumeData.chargecode ) {
		case "lk_selfbomber":
			SetChargeWeaponData_SelfBomber( newData, owner );
			break;
		default:
			SetChargeWeaponData_MineLauncher( newData, owner );
			break;
		}
	}
	protected void SetChargeWeaponData_MineLauncher( LFWeaponData newData, LFActor owner) {
		// The owner must be an LFPlayer: for any other actor the as-cast yields null and reading
		// raceData on the next line throws.
		LFPlayer player = owner as LFPlayer;
		// Damage is a config percentage of atk_1_dmg: 80 with a ratio of 250 gives RoundToInt(80 ×
		// 250 × 0.01) = 200.
		newData.baseDamage = Mathf.RoundToInt(player.raceData.atk_1_dmg * LFMasterData.Instance.GetConfigDataToFloat( "CHARGE_MINELAUNCHER_HPRATIO_DMG") * 0.01f );
		newData.ccDuring = owner.GetStiffeningTime ( 2);
		newData.ccType = PlayerStatus.Air;
		newData.speed = LFMasterData.Instance.GetConfigDataToFloat( "CHARGE_MINELAUNCHER_BULLET_SPEED");
		newData.maxDistance = 8f;
		newData.owner = owner;
		newData.weaponSize = new Vector2( 1, 20 );
		newData.isSemiAuto = true;
	}
	protected void SetChargeWeaponData_SelfBomber( LFWeaponData newData, LFActor owner) {
		LFPlayer player = owner as LFPlayer;
		// Uses the same formula as the mine launcher with its own config ratio; speed is fixed at
		// 16.
		newData.baseDamage = Mathf.RoundToInt(player.raceData.atk_1_dmg * LFMasterData.Instance.GetConfigDataToFloat( "CHARGE_SELFBOMBER_HPRATIO_DMG") * 0.01f );
		newData.ccDuring = owner.GetStiffeningTime ( 2);
		newData.ccType = PlayerStatus.Air;
		newData.speed = 16;
		newData.maxDistance = 8f;
		newData.owner = owner;
		newData.weaponSize = new Vector2( 1, 20 );
		newData.isSemiAuto = true;
	}
}
