/*
 * Boss energy-ball attack. ShootTarget computes a start point ahead of the boss and fires one
 * LFBulletDV2Attack5 from it along the owner's rotation. SetWeaponData reads the ball's speed from
 * the boss config.
 */
using UnityEngine;

public class LFWeaponBossDV2Attack5 : LFWeaponBossBase
{
    public override void ShootTarget( int comboCount, LFActor target )
    {
        Vector3 fireDirection = transform.position;

        // The start point is first raised 2 on z.
        fireDirection.z += 2f;
        
        Vector2 direction = Util.DegreeToVector2( mOwner.CurrentRotation );

        direction = direction.normalized * 4f;

        // The offset is 4 along the facing, with the same y-to-x and x-to-z swap the bullet uses.
        // For example, a direction of (1, 0) adds (0, 0, 4), for a total z shift of 6.
        fireDirection += new Vector3(  direction.y, 0 , direction.x );

        LFBullet bullet = LFBullet.CreateBullet<LFBulletDV2Attack5>( "BOSS/DV2/eft_boss_kg_energyball_missile", mOwner, this, comboCount, fireDirection, mOwner.CurrentRotation, target, null, true );
    }

    protected override void SetWeaponData( LFWeaponData newData, LFActor owner, int combo )
    {
        newData.baseDamage = owner.GetDamage( combo );
        newData.ccDuring = owner.GetStiffeningTime( 2 );
        newData.ccType = PlayerStatus.None;
        newData.speed = LFMasterData.Instance.GetBossConfigDataToFloat( "DV2_ENERGYBALL_BULLET_SPD" );
        // A fixed 99, unlike the config-driven ranges of the other DV2 weapons.
        newData.maxDistance = 99.0f;
        newData.owner = owner;
        newData.weaponSize = new Vector3( 1f, 20f, 1f );
        newData.isSemiAuto = true;
    }
}
