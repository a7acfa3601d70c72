/*
 * Boss weapon for the BlackHand's fourth attack, a seize. ShootTarget shakes the camera, spawns
 * the seize effect unrotated at the weapon's position, and attaches a capsule
 * LFWideAttackZoneBlackHandAttack4 using the values SetWeaponData wrote.
 */
using UnityEngine;
using UnityEngine.UI;

public class LFWeaponBossBlackHandAttack4 : LFWeaponBossBase
{

    /// <summary>
    /// Unlike the first and third attacks, no ownership check comes before spawning.
    /// </summary>
    public override void ShootTarget( int comboCount, LFActor target )
    {
        // 카메라 흔들기
        LFCameraFollow2D cf = Camera.main.GetComponent<LFCameraFollow2D>();
        if ( cf != null ) cf.OnShakeCamera( 0.5f, 0.0f, 0.5f, 0.5f );

        Vector3 firePosition = transform.position;

        // 바닥벼락떨어짐
        LFEffectResourceRoot effectRoot = LFGameManager.EffectPrefabs.CreateEffectRes( "BOSS/BlackHand/eft_boss_bh_seize", firePosition, Vector3.zero, mOwner.photonView.viewID, 2.0f, true );

        LFWideAttackZoneBlackHandAttack4 zone = effectRoot.gameObject.GetOrAddComponent<LFWideAttackZoneBlackHandAttack4>();
        if ( zone )
        {
            LFWeaponData weapondata = GetWeaponData();
            zone.StartEffect( mOwner, firePosition, true, weapondata.ccType, weapondata.ccDuring, weapondata.baseDamage );
            zone.AddCapsuleCollider( 2.0f, new Vector3( 0f, 0f, 0f ) );
            // The zone's StartEffect sets a yaw from the owner's rotation; resetting localRotation
            // afterwards undoes that, so the zone stays unrotated like its effect.
            zone.transform.localRotation = Quaternion.identity;
        }
    }

    protected override void SetWeaponData( LFWeaponData newData, LFActor owner, int combo )
    {
        // Stiffening CC with per-combo damage and stiffening time; the remaining values are fixed.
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
