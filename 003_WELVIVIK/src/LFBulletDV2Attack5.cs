/*
 * An energy-ball boss bullet that travels in a straight line along its firing angle, then spawns a
 * hit effect and removes itself when it finishes. Fire places and rotates the attached effect. It
 * adds a collider only on the process that owns the boss, so hits are detected on that process
 * alone. Process advances the bullet each call, and BulletFinish ends it, using isStart as its
 * guard.
 */
using UnityEngine;

public class LFBulletDV2Attack5 : LFBullet
{
    protected Vector2 mDirection;

    protected override void Fire(LFActor owner, LFWeaponData weaponData, int combo, Vector3 pos, float angle, LFActor target = null)
    {
        base.Fire(owner, weaponData, combo, pos, angle, target);

        LFEffectResourceRoot effectRes = GetComponent<LFEffectResourceRoot>();

        if( effectRes != null )
        {
            if( owner.IsProcessIsMine() )
            {
                effectRes.AddCapsuleCollider( 2f );
            }
            
            effectRes.ChangePosition( pos );
            effectRes.ChangeAngle( angle );

            mDirection = Util.DegreeToVector2(angle).normalized;
            
            effectRes.SetSelfDelete( 5.0f );
        }
    }

    public override void Process()
    {
        base.Process();

        if (isStart == false) return;
        if (curWeaponData == null) return;
        
        // Moves speed times frame time per call, with the direction's y on world x and its x on
        // world z.
        transform.position += new Vector3(mDirection.y, 0, mDirection.x) * UnityEngine.Time.deltaTime * curWeaponData.speed;
    }

    protected override void BulletFinish( bool hitted )
    {
        // The first finish clears isStart, so any later call returns here without spawning another
        // effect.
        if( isStart == false ) return;
        
        if( mOwner.IsProcessIsMine() )
        {
            // Both branches spawn the same effect, so hit and miss look alike.
            if( hitted )
            {
                MakeHitEffect( transform.position );
            }
            else
            {
                MakeHitEffect( transform.position );
            }
        }

        isStart = false;

        // Destruction is delayed 0.2 seconds while the object is hidden at once, so it disappears
        // immediately.
        DestroyBullet( 0.2f );
        gameObject.SetActive( false );
    }

    private void MakeHitEffect( Vector3 pos )
    {
        // -1 is passed as the owner id when the owner or its photon view is missing.
        int ownerId = -1;

        if( mOwner != null && mOwner.photonView != null )
        {
            ownerId = mOwner.photonView.viewID;
        }
        
        LFEffectResourceRoot effectRes = LFGameManager.EffectPrefabs.CreateEffectRes( "BOSS/DV2/eft_boss_kg_energyball_behit", pos, Vector3.zero, ownerId, 2.0f, true );
    }

    private void MakeEndEffect( Vector3 pos )
    {
        int ownerId = -1;

        if( mOwner != null && mOwner.photonView != null )
        {
            ownerId = mOwner.photonView.viewID;
        }

        LFEffectResourceRoot effectRes = LFGameManager.EffectPrefabs.CreateEffectRes( "BOSS/DV2/eft_boss_kg_energyball_missile", pos, Vector3.zero, ownerId, 2.0f, true );
    }
}
