/*
 * A boss bullet that slides across the ground plane along its firing angle and leaves a stomp
 * damage zone behind it at a fixed interval. Fire sets the direction and position, and resets the
 * spawn timer. Each call to Process moves the bullet by speed times frame time and adds to the
 * timer. CreateZoneEffect then creates each zone and attaches its area-damage component.
 */
using UnityEngine;

public class LFBulletDV2Attack2 : LFBullet
{
    protected float fireAngle;
    protected Vector2 mDirection;

    protected float effectCurDuration = 0.0f;
    /// <summary>
    /// Interval in seconds between zone spawns. Fire replaces the 2-second default with 0.15.
    /// </summary>
    protected float effectSpawnDuration = 2f;

    protected override void Fire( LFActor owner, LFWeaponData weaponData, int combo, Vector3 pos, float angle , LFActor target = null )
    {
        base.Fire( owner, weaponData, combo, pos, angle, target );

        LFEffectResourceRoot effectRes = GetComponent<LFEffectResourceRoot>();

        if( effectRes != null )
        {
            mDirection = Util.DegreeToVector2( angle ).normalized;
            effectRes.ChangePosition( pos );

            mDirection = Util.DegreeToVector2( angle ).normalized;

            effectRes.SetSelfDelete( 5.0f );
        }

        effectSpawnDuration = 0.15f;
        effectCurDuration = 0f;
        fireAngle = angle;
    }

    public override void Process()
    {
        base.Process();

        if( isStart == false ) return;
        if( curWeaponData == null ) return;
        
        // The direction's y feeds world x and its x feeds world z, the same swap the other DV2
        // code uses.
        transform.position += new Vector3( mDirection.y, 0, mDirection.x ) * UnityEngine.Time.deltaTime * curWeaponData.speed;

        effectCurDuration += Time.deltaTime;

        if( effectCurDuration >= effectSpawnDuration )
        {
            // Subtracting the interval instead of zeroing keeps the leftover time. For example,
            // 0.16 accumulated against 0.15 carries 0.01 into the next count.
            effectCurDuration -= effectSpawnDuration;
            CreateZoneEffect( transform.position );
        }
    }

    private void CreateZoneEffect( Vector3 pos )
    {
        LFEffectResourceRoot effect = LFGameManager.EffectPrefabs.CreateEffectRes( "BOSS/DV2/eft_boss_kg_stom", pos, Vector3.zero, mOwner.photonView.viewID, 3.0f, true );
        
        if( effect != null )
        {
            LFWideAttackZoneDV2Attack2 wideZone = Util.GetOrAddComponent<LFWideAttackZoneDV2Attack2>( effect.gameObject );
            
            if( wideZone != null )
            {
                wideZone.StartEffect( mOwner, pos, true);
                // 2 is the capsule value this zone gets, with no offset from the effect's
                // position.
                wideZone.AddCapsuleCollider( 2f, Vector3.zero );
            }
        }
    }
}
