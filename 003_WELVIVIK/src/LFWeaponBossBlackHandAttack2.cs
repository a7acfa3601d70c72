/*
 * Boss weapon for the BlackHand's second attack. ShootTarget creates a LFBulletBlackHandAttack2 at
 * the weapon's position, aimed along the owner's rotation, and the bullet carries the attack from
 * there.
 */
using UnityEngine;

public class LFWeaponBossBlackHandAttack2 : LFWeaponBossBase
{
    public override void ShootTarget( int comboCount, LFActor target )
    {
        // 총알 생성
        Vector3 firePosition = transform.position;
        LFBullet bullet = LFBullet.CreateBullet<LFBulletBlackHandAttack2>( "BOSS/BlackHand/eft_boss_bh_lurker_bullet", mOwner, this, comboCount, firePosition, mOwner.CurrentRotation, target );
    }

    protected override void SetWeaponData( LFWeaponData newData, LFActor owner, int combo )
    {
        newData.baseDamage = owner.GetDamage( combo );
        // The stiffening time is always read for combo 2, whatever combo was passed, and with
        // ccType None no CC is applied.
        newData.ccDuring = owner.GetStiffeningTime( 2 );
        newData.ccType = PlayerStatus.None;

        // Bullet speed and range come from boss config entries rather than constants.
        newData.speed = LFMasterData.Instance.GetBossConfigDataToFloat("BlackHand_lurker_BULLET_SPD");
        newData.maxDistance = LFMasterData.Instance.GetBossConfigDataToFloat("BlackHand_lurker_Range");
        newData.owner = owner;

        newData.weaponSize = new Vector3( 1f, 20f, 1f );
        newData.isSemiAuto = true;
    }
}
