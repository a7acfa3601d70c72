/*
 * Weapon for the medium and large guard NPCs, which picks its behaviour from the NPC's enemy code
 * read in SetWeapon. For medium guards, AttackStart plays a fire effect, and ShootNormal spawns a
 * bullet effect carrying a box-shaped damage zone. For large guards, AttackStart attaches a
 * wind-up effect to the right upper arm bone. ShootNormal then removes it and puts the owner into
 * Rush for 1. The held wind-up effect is the state the two calls share, so AttackStart must run
 * before ShootNormal for it to be removed.
 */
using UnityEngine;

public class LFWeaponAB : LFWeaponBase
{
    /// <summary>
    /// Large-guard wind-up effect, kept from AttackStart until ShootNormal destroys it.
    /// </summary>
    private LFEffectResourceRoot allFireEffect;
    private string code = string.Empty;
    
    public override float GetAttackDistance( int combo = 0 )
    {
        return 7f;
    }

    public override void SetWeapon( LFWeaponBase.WeaponType type, LFActor owner, int comboCount )
    {
        base.SetWeapon( type, owner, comboCount );

        // The owner is taken as an LFNpc, and its npc data supplies the enemy code.
        LFNpc npc = owner as LFNpc;

        code = npc.npcData.enemycode;
    }

    public override void AttackStart( int comboCount )
    {
        base.AttackStart( comboCount );

        // Cleared on each attack, so ShootNormal never destroys an effect from an earlier swing.
        allFireEffect = null;
        
        switch( code )
        {
            case "ab_medium_guard":
            case "ab_medium_guard_tutorial":
                {
                    // The rotation is CurrentRotation minus 90 about the up axis, the same
                    // conversion the bullet effect uses.
                    LFEffectResourceRoot fireEffect = LFGameManager.EffectPrefabs.CreateEffectRes( "NPC/eft_character_ab_medium_attack_fire", mOwner.GetCenterTransform().position, ( mOwner.CurrentRotation - 90 ) * Vector3.up, mOwner.photonView.viewID, 4.0f, true );
                }
                break;

            case "ab_large_guard":
            case "ab_large_guard_tutorial":
                {
                    // Looks up the bone by name anywhere under the owner. If it isn't found, no
                    // wind-up effect is made.
                    Transform attachTransform = Util.FindDeepChild( mOwner.transform, "Bip001 R UpperArm" );
                    
                    if( attachTransform != null )
                    {
                        // Unlike the other effects here, this one passes false as the last flag
                        // and is removed explicitly in ShootNormal.
                        allFireEffect = LFGameManager.EffectPrefabs.CreateEffectRes( "NPC/eft_character_ab_large_attack_ready", attachTransform.position, ( mOwner.CurrentRotation - 90 ) * Vector3.up, mOwner.photonView.viewID, 4.0f, false );
                        
                        if( allFireEffect != null )
                        {
                            // Parented to the arm bone so it follows the arm as it moves.
                            allFireEffect.transform.parent = attachTransform;
                            allFireEffect.gameObject.ResetTransformation();
                        }
                    }
                }
                break;
        }
    }

    protected override void ShootNormal( int comboCount )
    {
        base.ShootNormal( comboCount );

        Vector3 fireDirection = transform.position;

        // Contains rather than equality lets the tutorial variants match as well.
        if( code.Contains( "ab_medium_guard" ) )
        {
            LFEffectResourceRoot bulletEffect = LFGameManager.EffectPrefabs.CreateEffectRes( "NPC/eft_character_ab_medium_attack_bullet", mOwner.GetCenterTransform().position, ( mOwner.CurrentRotation - 90 ) * Vector3.up, mOwner.photonView.viewID, 2.0f, true );

            LFWideAttackZoneALM bulletWideZone = Util.GetOrAddComponent<LFWideAttackZoneALM>( bulletEffect.gameObject );

            if( bulletWideZone )
            {
                LFWeaponData bulletWeaponData = GetWeaponData();
                // The zone starts at the owner's position, using the damage and crowd-control
                // values built for this weapon's combo.
                bulletWideZone.StartEffect( mOwner, mOwner.transform.position, true, bulletWeaponData.ccType, bulletWeaponData.ccDuring, bulletWeaponData.baseDamage );
                bulletWideZone.AddBoxCollider( new Vector3( 4f, 0f ,0f ), new Vector3( 8f, LFSYSTEMCONST.mainCameraDistance, 2f ) );
            }
        }
        else if( code.Contains( "ab_large_guard" ) )
        {
            if( allFireEffect != null )
            {
                // The effect is destroyed and nulled, so a second shot without a new AttackStart
                // destroys nothing.
                LFGameManager.EffectPrefabs.DestoryGameObject( allFireEffect.gameObject );
                allFireEffect = null;
            }

            mOwner.statusEffectManager.ApplyStatus( PlayerStatus.Rush, 1f );
        }
    }

    public override float GetAttackCancelDelay( int combo = 0 )
    {
        // Only combo 3 gets a 0.2-second cancel delay. Every other combo returns 0.
        if( combo == 3 )
        {
            return 0.2f;
        }

        return 0f;
    }

    //-------------------------------------------------------------------------
    public override void OnHitbullet( Vector3 pos )
    {
        
    }

    //-------------------------------------------------------------------------
    protected override void SetNormalWeaponData( LFWeaponData newData, LFActor owner, int combo )
    {
        // Damage, stiffening time and speed come from the owner per combo, but the crowd-control
        // type is None.
        newData.baseDamage = owner.GetDamage( combo );
        newData.ccDuring = owner.GetStiffeningTime( combo );
        newData.ccType = PlayerStatus.None;
        newData.speed = owner.GetBulletSpeed( combo );
        // Matches the 7 returned by GetAttackDistance.
        newData.maxDistance = 7f;
        newData.owner = owner;
        newData.weaponSize = new Vector3( 1f, 20f, 1f );
        newData.isSemiAuto = true;
    }
}
