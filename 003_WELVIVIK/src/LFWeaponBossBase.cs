/*
 * Base for boss weapons. Shoot skips the normal and charge split and hands every combo, with the
 * owner's current fire target, to ShootTarget, on the owning process only. CreateWeaponData
 * likewise sends every combo to the single SetWeaponData hook, with no charge case.
 */
using UnityEngine;

public class LFWeaponBossBase : LFWeaponBase
{
    public override void Shoot( int comboCount )
    {
        if( mOwner == null ) return;
        
        if ( mOwner.IsProcessIsMine() == false ) return;
        
        ShootTarget( comboCount, mOwner.currentFireTarget );
    }
    
    public virtual void ShootTarget( int comboCount, LFActor target )
    {

    }

    public override LFWeaponData CreateWeaponData( LFActor owner, int combo )
    {
        LFWeaponData newData = new LFWeaponData();

        if (newData == null || owner == null) return null;

        SetWeaponData( newData, owner, combo );

        return newData;
    }
    
    protected virtual void SetWeaponData( LFWeaponData newData, LFActor owner, int combo )
    {
        
    }
}
