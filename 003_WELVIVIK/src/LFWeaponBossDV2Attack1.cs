/*
 * Boss punch attack. It spawns a punch effect at the boss's attack target position, raised by an
 * amount that depends on the facing angle. It then attaches a capsule damage zone to that effect,
 * carrying this weapon's stiffening status, duration and damage.
 */
using UnityEngine;

public class LFWeaponBossDV2Attack1 : LFWeaponBossBase
{
    public override void ShootTarget( int comboCount, LFActor target)
    {
        if ( mOwner.IsProcessIsMine() == false ) return;
        
        Vector3 fireDirection = transform.position;
        // These are the fallback values used when the owner is not an LFBossPlayer: the weapon's
        // position and the owner's rotation.
        float angle = Util.AdjustDegree( mOwner.CurrentRotation );

        LFBossPlayer bossPlayer = mOwner as LFBossPlayer;

        if( bossPlayer )
        {
            fireDirection = bossPlayer.attackTargetPosition;
            angle = Util.AdjustDegree( bossPlayer.attackTargetAngle );
        }

        // Angles from 90 to 270 inclusive get a lift of 20 on y, and all others get 11. For
        // example, an adjusted 180 uses 20 and 45 uses 11.
        if( angle >= 90f && angle <= 270f )
        {
            fireDirection.y += 20f;
        }
        else
        {
            fireDirection.y += 11f;
        }

        // The effect is rotated from the owner's rotation even when the target angle was used
        // above.
        LFEffectResourceRoot puchEffect = LFGameManager.EffectPrefabs.CreateEffectRes( "BOSS/DV2/eft_boss_kg_punch", fireDirection, Util.AngleToEulerAngles( mOwner.CurrentRotation ), mOwner.photonView.viewID, 2.0f, true );

        LFWideAttackZoneDV2Attack1 punchEffectWideZone = Util.GetOrAddComponent<LFWideAttackZoneDV2Attack1>( puchEffect.gameObject );

        if( punchEffectWideZone )
        {
            LFWeaponData punchEffectWeaponData = GetWeaponData();
            // The zone stores these values on its own fields before starting.
            punchEffectWideZone.StartEffect( mOwner, fireDirection, true, punchEffectWeaponData.ccType, punchEffectWeaponData.ccDuring, punchEffectWeaponData.baseDamage );
            punchEffectWideZone.AddCapsuleCollider( 2f, new Vector3( 0f, 0f , 0f ) );
        }
    }

    protected override void SetWeaponData( LFWeaponData newData, LFActor owner, int combo )
    {
        newData.baseDamage = owner.GetDamage( combo );
        newData.ccDuring = owner.GetStiffeningTime( combo );
        // Stiffening is the status the punch zone applies on hit.
        newData.ccType = PlayerStatus.Stiffening;
        newData.speed = 16f;
        newData.maxDistance = 6f;
        newData.owner = owner;
        newData.weaponSize = new Vector3( 1f, 20f, 1f );
        newData.isSemiAuto = true;
    }
}
