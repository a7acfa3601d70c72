/*
 * Boss rush attack. ShootTarget only puts the owner into Rush for 1, on its owning process.
 * SetWeaponData reads the rush speed and range from the boss config.
 */
using UnityEngine;

public class LFWeaponBossDV2Attack4 : LFWeaponBossBase
{
    public override void ShootTarget( int comboCount, LFActor target )
    {
        // Repeats the owner check from LFWeaponBossBase.Shoot, so a direct call to ShootTarget is
        // also limited to the owner.
        if( mOwner.IsProcessIsMine() )
        {
            OnChangeRush();
        }
    }

    private void OnChangeRush()
    {
        mOwner.statusEffectManager.ApplyStatus( PlayerStatus.Rush, 1f );
    }

    protected override void SetWeaponData( LFWeaponData newData, LFActor owner, int combo )
    {
        newData.baseDamage = owner.GetDamage( combo );
        newData.ccDuring = owner.GetStiffeningTime( combo );
        newData.ccType = PlayerStatus.Stiffening;
        newData.speed = LFMasterData.Instance.GetBossConfigDataToFloat( "DV2_RUSH_SPD_INITIAL" );
        // Range of the rush, read from the boss config.
        newData.maxDistance = LFMasterData.Instance.GetBossConfigDataToFloat( "DV2_RUSH_Range" );
        newData.owner = owner;
        newData.weaponSize = new Vector3( 1f, 20f, 1f );
        newData.isSemiAuto = true;
    }
}
