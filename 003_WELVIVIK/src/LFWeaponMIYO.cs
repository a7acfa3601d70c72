/*
 * Implements a melee weapon whose hits are carried by short-lived LFBulletMeleeLogic bullets
 * rather than by projectiles. Normal and whip-strike attacks both go through CreateBulletMelee,
 * which fires the bullet and hands it a finish callback. That callback spawns the visual effect at
 * the end position. For normal hits it also spawns hit effects and adds skill gain; for the whip
 * strike it builds a wide attack zone. The charge shooter and charge stats are chosen from the
 * costume code: my_sonicclaw selects the dynamite-kick pair, and any other code selects the whip
 * strike.
 */
using UnityEngine;

public class LFWeaponMIYO : LFWeaponBase {
	public LFWeaponMIYO() {
	}
	public override bool IsAttackDash(int comboCount) {
		if (mOwner) {
			
			if (mOwner.actorCostumeCode == "CT_104" || mOwner.actorCostumeCode == "CT_202") {
				if (comboCount != 3) {
					return false;
				}
			}
		}
		return false;
	}
	public override bool IsEnableRushByChargeAttack() {
		// The sonic-claw charge is reported as a rush; every other code returns false.
		if (mOwner && mPlayer.costumeData.chargecode == "my_sonicclaw"){
			return true;
		}
		return false;
	}
	public override float GetAttackDistance(int combo = 0) {
		return 2.5f;
	}

	public override void SetWeapon(WeaponType type, LFActor owner, int comboCount ) {
		base.SetWeapon(type, owner, comboCount);

		shootChargeDelegate = ShootWhipStrike;
		switch( mPlayer.costumeData.chargecode ) {
		case "my_sonicclaw":
			shootChargeDelegate = ShootDynamiteKick;
			break;
		}
	}


	//------------------------------------------------------------------------
	protected override void ShootNormal( int comboCount) {
		base.ShootNormal(comboCount);
		CreateBulletMelee( comboCount, OnBulletFinishNormal );
	}

	//------------------------------------------------------------------------
	protected void ShootWhipStrike() {
		// The whip strike reuses the melee bullet with combo count 3 and its own finish callback.
		CreateBulletMelee( 3, OnBulletFinishWhipStrike );
	}
	//------------------------------------------------------------------------
	protected void ShootDynamiteKick() {
	}

	private void CreateBulletMelee( int comboCount, LFBulletMeleeLogic.BulletFinishDelegate finish = null) {
		// The bullet starts at the weapon transform, facing the owner's rotation. The as-cast
		// yields null if the created bullet is not an LFBulletMeleeLogic, and the check below then
		// skips firing.
		LFBulletMeleeLogic bullet = LFBullet.CreateBullet<LFBulletMeleeLogic>(
			"COMMON/eft_character_common_bullet_melee",
			mOwner,
			this,
			comboCount,
			transform.position,
			mOwner.CurrentRotation,
			mOwner.currentFireTarget, 0f, false ) as LFBulletMeleeLogic;
		if( bullet != null ) {
			// FireMelee runs the hit with 0.5 and hands over the finish callback; the parameter
			// default allows that callback to be null.
			bullet.FireMelee( 0.5f, finish );
		}
	}
	public void OnBulletFinishNormal( LFBullet bullet, Vector3 pos, bool bHited, LFActor hitplayer, LFTileSet hitblock ) {
		LFEffectResourceRoot fireeffect = LFGameManager.EffectPrefabs.CreateEffectRes(
			"MIYO/eft_character_my_attack",
			pos,
			Util.AngleToEulerAngles( bullet.GetOwner().CurrentRotation),
			bullet.GetOwner().photonView.viewID, 2f, true );
		// Hit effects appear only on a hit. An actor takes precedence over a tile, and when
		// neither is set nothing more is spawned.
		if( bHited) {
			if( hitplayer) {
				LFGameManager.EffectPrefabs.CreateEffectRes(
					"COMMON/eft_character_common_behit",
					hitplayer.transform.position,
					Vector3.zero,
					mOwner.photonView.viewID, 2f, true );
				// Skill gain is added only when the owner passes IsProcessIsMine and has a skill
				// component.
				if( mOwner && mOwner.IsProcessIsMine() && mOwner.skill ) {
					mOwner.skill.SkillIncByHit( 1f );
				}
			} else if( hitblock ) {
				LFGameManager.EffectPrefabs.CreateEffectRes(
					"COMMON/eft_character_common_behit",
					hitblock.transform.position,
					Vector3.zero,
					mOwner.photonView.viewID, 2f, true );
			}
		}
	}
	public void OnBulletFinishWhipStrike( LFBullet bullet, Vector3 pos, bool bHited, LFActor hitplayer, LFTileSet hitblock ) {
		LFEffectResourceRoot fireeffect = LFGameManager.EffectPrefabs.CreateEffectRes(
			"MIYO/eft_character_my_whipstrike",
			pos,
			Util.AngleToEulerAngles( bullet.GetOwner().CurrentRotation),
			bullet.GetOwner().photonView.viewID, 2f, true );
		// The zone takes damage, stiffening and type from the bullet's weapon data. Its centre
		// argument is the owner's current position, not the bullet's end point pos.
		if( fireeffect != null) {
			LFWideAttackZoneMIYOCombo whipstrike = fireeffect.gameObject.GetOrAddComponent<LFWideAttackZoneMIYOCombo>();
			if( whipstrike != null) {
				LFWeaponData tmpdata = bullet.GetWeaponData();
				whipstrike.StartEffect( bullet.GetOwner(), mOwner.transform.position, true, tmpdata.ccType, tmpdata.ccDuring, tmpdata.baseDamage );
			}
		}
	}

	public override void ForceDestroy () {
		base.ForceDestroy ();
	}

	protected override void SetNormalWeaponData( LFWeaponData newData, LFActor owner, int combo) {
		// Normal hits scale damage, stiffening and speed with the combo step; the range of 2.5
		// matches GetAttackDistance.
		newData.baseDamage = owner.GetDamage( combo);
		newData.ccDuring = owner.GetStiffeningTime ( combo);
		newData.ccType = PlayerStatus.Stiffening;
		newData.speed = owner.GetBulletSpeed ( combo);
		newData.maxDistance = 2.5f;
		newData.owner = owner;
		newData.weaponSize = new Vector2( 1, 20 );
		newData.isSemiAuto = true;
	}

	protected override void SetChargeWeaponData( LFWeaponData newData, LFActor owner) {
		switch( mPlayer.costumeData.chargecode ) {
		case "my_sonicclaw":
			SetChargeWeaponData_DynamiteKick( newData, owner );
			break;
		default:
			SetChargeWeaponData_WhipStrike( newData, owner );
			break;
		}
	}
	protected void SetChargeWeaponData_WhipStrike( LFWeaponData newData, LFActor owner) {
		// Both charge variants use a config percentage of base damage, a fixed 0.5 stiffening time
		// and a range of 2.5. The sonic-claw variant reads a move speed instead of a bullet speed.
		newData.baseDamage = Mathf.RoundToInt(owner.GetDamage() * LFMasterData.Instance.GetConfigDataToFloat( "CHARGE_WHIPSTRIKE_ATKRATIO_DMG") * 0.01f );
		newData.ccDuring = 0.5f;
		newData.ccType = PlayerStatus.Stiffening;
		newData.speed = LFMasterData.Instance.GetConfigDataToFloat( "CHARGE_WHIPSTRIKE_BULLET_SPEED");
		newData.maxDistance = 2.5f;
		newData.owner = owner;
		newData.weaponSize = new Vector2( 1, 20 );
		newData.isSemiAuto = true;
	}
	protected void SetChargeWeaponData_DynamiteKick( LFWeaponData newData, LFActor owner) {
		newData.baseDamage = Mathf.RoundToInt(owner.GetDamage() * LFMasterData.Instance.GetConfigDataToFloat( "CHARGE_SONICCLAW_ATKRATIO_DMG") * 0.01f );
		newData.ccDuring = 0.5f;
		newData.ccType = PlayerStatus.Stiffening;
		newData.speed = LFMasterData.Instance.GetConfigDataToFloat( "CHARGE_SONICCLAW_MOVE_SPEED");
		newData.maxDistance = 2.5f;
		newData.owner = owner;
		newData.weaponSize = new Vector2( 1, 20 );
		newData.isSemiAuto = true;
	}
}
