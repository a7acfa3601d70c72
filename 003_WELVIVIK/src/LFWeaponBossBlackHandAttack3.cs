/*
 * Boss weapon for the BlackHand's third attack, a snatch. On the owning client, ShootTarget spawns
 * the snatch effect at the weapon's position, rotated to the owner, attaches a box-shaped
 * LFWideAttackZoneBlackHandAttack3 and shakes the camera.
 */
using UnityEngine;
using UnityEngine.UI;

public class LFWeaponBossBlackHandAttack3 : LFWeaponBossBase
{
    
    public override void ShootTarget( int comboCount, LFActor target )
    {
        // Clients that do not own the boss return here without spawning anything.
        if ( mOwner.IsProcessIsMine() == false )
            return;

        Vector3 fireposition = transform.position;
        float angle = Util.AdjustDegree( mOwner.CurrentRotation );

        LFEffectResourceRoot effectRoot = LFGameManager.EffectPrefabs.CreateEffectRes( "BOSS/BlackHand/eft_boss_bh_snatch", fireposition, Util.AngleToEulerAngles( mOwner.CurrentRotation ), mOwner.photonView.viewID, 2.0f, true );

        LFWideAttackZoneBlackHandAttack3 zone = effectRoot.gameObject.GetOrAddComponent<LFWideAttackZoneBlackHandAttack3>();
        if ( zone )
        {
            LFWeaponData weapondata = GetWeaponData();
            zone.StartEffect( mOwner, fireposition, true, weapondata.ccType, weapondata.ccDuring, weapondata.baseDamage );
            // The box is built from the vectors (4, 0, 0) and (9, camera distance, 2), so its
            // second component follows LFSYSTEMCONST.mainCameraDistance.
            zone.AddBoxCollider( new Vector3( 4.0f, 0.0f, 0.0f ), new Vector3( 9, LFSYSTEMCONST.mainCameraDistance, 2 ) );
        }

        LFCameraFollow2D cf = Camera.main.GetComponent<LFCameraFollow2D>();
        // A stronger shake than the stomp: the last two arguments are 0.5 instead of 0.2.
        if ( cf != null ) cf.OnShakeCamera( 0.2f, 0f, 0.5f, 0.5f );
    }

    protected override void SetWeaponData( LFWeaponData newData, LFActor owner, int combo )
    {
        // Same values as the first attack: stiffening CC with per-combo damage and stiffening
        // time, and constant speed, range and size.
        newData.baseDamage = owner.GetDamage( combo );
        newData.ccDuring = owner.GetStiffeningTime( combo );
        newData.ccType = PlayerStatus.Stiffening;

        newData.speed = 16;
        newData.maxDistance = 6;
        newData.owner = owner;

        newData.weaponSize = new Vector3( 1f, 20f, 1f );
        newData.isSemiAuto = true;
    }
}
