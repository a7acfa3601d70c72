/*
 * Boss wrath attack. ShootTarget spawns a wrath effect at the owner's center and attaches a
 * capsule damage zone to it, started at the owner's position. The range comes from the boss
 * config.
 */
using UnityEngine;

public class LFWeaponBossDV2Attack3 : LFWeaponBossBase
{
    public override void ShootTarget( int comboCount, LFActor target )
    {
        Vector3 fireDirection = transform.position;

        LFEffectResourceRoot effect = LFGameManager.EffectPrefabs.CreateEffectRes( "BOSS/DV2/eft_boss_kg_wrath", mOwner.GetCenterTransform().position, Vector3.zero, mOwner.photonView.viewID, 2f, true );

        LFWideAttackZoneDV2Attack3 effectWideZone = Util.GetOrAddComponent<LFWideAttackZoneDV2Attack3>( effect.gameObject );

        if( effectWideZone )
        {
            LFWeaponData effectWeaponData = GetWeaponData();
            // LFWideAttackZoneDV2Attack3.StartEffect sets its own status, duration and damage, so
            // the values passed here do not reach the hit.
            effectWideZone.StartEffect( mOwner, mOwner.transform.position, true, effectWeaponData.ccType, effectWeaponData.ccDuring, effectWeaponData.baseDamage );
            // 7.5 is passed for the capsule, against 2 for the other DV2 zones.
            effectWideZone.AddCapsuleCollider( 7.5f, new Vector3( 0f, 0f ,0f ) );
        }
    }

    protected override void SetWeaponData( LFWeaponData newData, LFActor owner, int combo )
    {
        newData.baseDamage = owner.GetDamage( combo );
        newData.ccDuring = owner.GetStiffeningTime( combo );
        newData.ccType = PlayerStatus.Stiffening;
        newData.speed = 16f;
        newData.maxDistance = LFMasterData.Instance.GetBossConfigDataToFloat( "DV2_WRATH_RANGE" );
        newData.owner = owner;
        newData.weaponSize = new Vector3( 1f, 20f, 1f );
        newData.isSemiAuto = true;
    }
}
