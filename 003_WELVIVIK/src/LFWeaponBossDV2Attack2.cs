/*
 * Boss stomp attack. ShootTarget fires one LFBulletDV2Attack2 from the weapon's position along the
 * owner's rotation, and that bullet drops the damage zones. SetWeaponData reads the bullet's speed
 * and range from the boss config.
 */
using UnityEngine;

public class LFWeaponBossDV2Attack2 : LFWeaponBossBase
{
    public override void ShootTarget( int comboCount, LFActor target )
    {
        Vector3 fireDirection = transform.position;

        LFBullet bullet = LFBullet.CreateBullet<LFBulletDV2Attack2>( "BOSS/DV2/eft_boss_kg_stom_bullet", mOwner, this, comboCount, fireDirection, mOwner.CurrentRotation, target, null, false );
    }

    protected override void SetWeaponData( LFWeaponData newData, LFActor owner, int combo )
    {
        newData.baseDamage = owner.GetDamage( combo );
        // Stiffening time always uses combo 2, whatever combo is being set up.
        newData.ccDuring = owner.GetStiffeningTime( 2 );
        newData.ccType = PlayerStatus.None;
        // LFBulletDV2Attack2 multiplies its movement by this speed.
        newData.speed = LFMasterData.Instance.GetBossConfigDataToFloat( "DV2_STORM_BULLET_SPD" );
        newData.maxDistance = LFMasterData.Instance.GetBossConfigDataToFloat( "DV2_STORM_Range" );
        newData.owner = owner;
        newData.weaponSize = new Vector3( 1f, 20f, 1f );
        newData.isSemiAuto = true;
    }
}
