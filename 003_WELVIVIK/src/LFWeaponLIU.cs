/*
 * Implements a ranged weapon that fires projectiles from the owner's weapon fire position. The
 * normal attack shows a muzzle effect and launches one LFBulletLIU along the owner's facing. The
 * charge attack is chosen by costume code in SetWeapon: either a five-way diffusion spread that
 * also slides the owner backwards over time, or a single charge-ray missile. SetChargeWeaponData
 * switches on the same code, so the chosen shooter and its stats match. The slide runs as a
 * coroutine on this component and moves the owner through its NavMeshAgent.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LFWeaponLIU : LFWeaponBase {
	public LFWeaponLIU() {
	}
	public override float GetAttackDistance(int combo = 0) {
		return 7f;
	}
	public override void SetWeapon(WeaponType type, LFActor owner, int comboCount ) {
		base.SetWeapon(type, owner, comboCount);

		// Diffusion ray is the default for every code other than lu_chargeray.
		shootChargeDelegate = ShootChargeDiffusionRay;
		switch( mPlayer.costumeData.chargecode ) {
		case "lu_chargeray":
			shootChargeDelegate = ShootChargeChargeRay;
			break;
		}
	}


	//------------------------------------------------------------------------
	protected override void ShootNormal( int comboCount) {
		base.ShootNormal(comboCount);
		Vector3 fireposition = mOwner.GetWeaponFirePosition();
		LFEffectResourceRoot fireeffect = LFGameManager.EffectPrefabs.CreateEffectRes(
			"LIU/eft_character_lu_attack_fire",
			fireposition,
			Util.AngleToEulerAngles( mOwner.CurrentRotation),
			mOwner.photonView.viewID, 2f, true );
		CreateBulletNormal( mOwner.CurrentRotation, 1, fireposition );
	}

	//------------------------------------------------------------------------
	protected void ShootChargeDiffusionRay() {
		Vector3 fireposition = mOwner.GetWeaponFirePosition();
		LFEffectResourceRoot fireeffect = LFGameManager.EffectPrefabs.CreateEffectRes(
			"LIU/eft_character_lu_chargeray_fire",
			fireposition,
			Util.AngleToEulerAngles( mOwner.CurrentRotation),
			mOwner.photonView.viewID, 2f, true );
		float angle = LFMasterData.Instance.GetConfigDataToFloat( "CHARGE_DIFFUSIONRAY_MISSILE_ANGLE");
		// The offsets form a symmetric fan around the facing: with an angle of 15, the five
		// bullets fly at +0, +15, −15, +30 and −30 degrees.
		float[] tmpFireDir = new float[5] { 0f, angle, -angle, angle * 2f, -angle * 2f };
			
		for( int i = 0; i < 5; i++) {
			// Each spread bullet uses combo count 3 instead of the normal attack's 1.
			CreateBulletNormal( mOwner.CurrentRotation + tmpFireDir[i], 3, fireposition );
		}

		// The backward slide starts only after all five bullets are spawned, so they all leave
		// from the pre-slide position.
		MoveBack();

	}
	//------------------------------------------------------------------------
	protected void ShootChargeChargeRay() {
		Vector3 fireposition = mOwner.GetWeaponFirePosition();
		LFEffectResourceRoot fireeffect = LFGameManager.EffectPrefabs.CreateEffectRes(
			"LIU/eft_character_lu_chargeray_fire",
			fireposition,
			Util.AngleToEulerAngles( mOwner.CurrentRotation),
			mOwner.photonView.viewID, 2f, true );
		// Unlike the spread, the charge ray is a single dedicated bullet type, and its weapon data
		// sets base damage to 0.
		LFBullet bullet = LFBullet.CreateBullet<LFBulletLIUChargeRay>(
			"LIU/eft_character_lu_chargeray_missile",
			mOwner,
			this,
			3,
			fireposition,
			mOwner.CurrentRotation,
			mOwner.currentFireTarget,
			null, true );
	}

	public override float GetAttackCancelDelay(int combo = 0) {
		// Only combo 3 allows a cancel, after 0.2; every other step returns 0.
		if (combo == 3) {
			return 0.2f;
		}
		return 0f;	//連打キャンセル不可
	}

	public void MoveBack() {
		// The duration is read from config here; the slide distance is read inside the coroutine.
		StartCoroutine( MoveBackCo( LFMasterData.Instance.GetConfigDataToFloat( "CHARGE_DIFFUSIONRAY_SWEAP_TIME")));
	}
	private IEnumerator MoveBackCo( float duration ) {
		float curtime = 0f;
		float distance = LFMasterData.Instance.GetConfigDataToFloat( "CHARGE_DIFFUSIONRAY_SWEAP_DISTANCE");
		// The direction is the owner's facing plus 180 degrees, which points straight backwards.
		Vector2 offset = Util.DegreeToVector2( mOwner.CurrentRotation + 180).normalized;
		UnityEngine.AI.NavMeshAgent agent = mOwner.GetComponent<UnityEngine.AI.NavMeshAgent>();
		// Each frame moves distance × deltaTime / duration, so the steps add up to about the full
		// distance. For example, 3 units over 0.5 s at 0.02 s frames is 0.12 per frame for 25
		// frames. Time is checked before each step, so the last frame can carry the total slightly
		// past the distance.
		while( curtime < duration ) {
			curtime += Time.deltaTime;
			// The 2D offset's y feeds world x and its x feeds world z; height stays 0.
			Vector3 movepos = new Vector3( offset.y, 0f, offset.x ) * distance * Time.deltaTime / duration;
			// In story mode the slide ends early, keeping the steps already taken, once the next
			// step would bring the owner within bossdistance of the boss. Note that bossdistance
			// is compared with a squared length.
			if( LFGameManager.Instance.gameMode == LFGameManager.GameMode.Story ) {
				if( LFGameManager.Instance.Rule.GetBossPlayer()) {
					if( (mOwner.transform.position + movepos - LFGameManager.Instance.Rule.GetBossPlayer().transform.position).sqrMagnitude < LFSYSTEMCONST.bossdistance) {
						yield break;
					}
				}
			}
			// Movement goes through NavMeshAgent.Move instead of setting the transform directly.
			agent.Move( new Vector3( offset.y, 0f, offset.x ) * distance * Time.deltaTime / duration);
			yield return null;
		}
	}

	private void CreateBulletNormal( float angle, int combocount, Vector3 firepos ) {
		// Shared by normal and spread shots: the caller picks the angle and combo count, and the
		// bullet is aimed at the owner's current fire target.
		LFBullet bullet = LFBullet.CreateBullet<LFBulletLIU>( "LIU/eft_character_lu_attack_missile", mOwner, this, combocount, firepos, angle, mOwner.currentFireTarget, null, true );
	}

	//------------------------------------------------------------------------
	public override void OnHitbullet( Vector3 pos ) {
	}

	//------------------------------------------------------------------------
	protected override void SetNormalWeaponData( LFWeaponData newData, LFActor owner, int combo) {
		// Normal shots scale damage, stiffening and speed with the combo step through the owner,
		// with a fixed range of 7.
		newData.baseDamage = owner.GetDamage( combo);
		newData.ccDuring = owner.GetStiffeningTime ( combo);
		newData.ccType = PlayerStatus.None;
		newData.speed = owner.GetBulletSpeed ( combo);
		newData.maxDistance = 7f;
		newData.owner = owner;
		newData.weaponSize = new Vector2( 1, 20 );
		newData.isSemiAuto = true;
	}

	protected override void SetChargeWeaponData( LFWeaponData newData, LFActor owner) {
		switch( mPlayer.costumeData.chargecode ) {
		case "lu_chargeray":
			SetChargeWeaponData_ChargeRay( newData, owner );
			break;
		default:
			SetChargeWeaponData_DiffusionRay( newData, owner );
			break;
		}
	}
	protected void SetChargeWeaponData_DiffusionRay( LFWeaponData newData, LFActor owner) {
		// Damage is a config percentage of the owner's base damage, for example 100 × 40 × 0.01 =
		// 40.
		newData.baseDamage = Mathf.RoundToInt(owner.GetDamage() * LFMasterData.Instance.GetConfigDataToFloat( "CHARGE_DIFFUSIONRAY_ATKRATIO_DMG") * 0.01f );
		newData.ccDuring = LFMasterData.Instance.GetConfigDataToFloat( "CHARGE_DIFFUSIONRAY_RIGID_BEHITTED");
		newData.ccType = PlayerStatus.Stiffening;
		newData.speed = LFMasterData.Instance.GetConfigDataToFloat( "CHARGE_DIFFUSIONRAY_BULLET_SPEED");
		newData.maxDistance = 7f;
		newData.owner = owner;
		newData.weaponSize = new Vector2( 1, 20 );
		newData.isSemiAuto = true;
	}
	protected void SetChargeWeaponData_ChargeRay( LFWeaponData newData, LFActor owner) {
		// The charge ray carries no base damage and no crowd-control type; only its stiffening
		// time and speed come from config.
		newData.baseDamage = 0;
		newData.ccDuring = LFMasterData.Instance.GetConfigDataToFloat( "CHARGE_CHARGERAY_RIGID_BEHITTED");
		newData.ccType = PlayerStatus.None;
		newData.speed = LFMasterData.Instance.GetConfigDataToFloat( "CHARGE_CHARGERAY_BULLET_SPEED");
		newData.maxDistance = 7f;
		newData.owner = owner;
		newData.weaponSize = new Vector2( 1, 20 );
		newData.isSemiAuto = true;
	}
}
