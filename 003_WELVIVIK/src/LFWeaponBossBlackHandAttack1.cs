/*
 * Boss weapon for the BlackHand's first attack, a stomp. On the owning client, ShootTarget spawns
 * the stomp effect, attaches a LFWideAttackZoneBlackHandAttack1 configured from the values
 * SetWeaponData wrote, and shakes the camera.
 */
using UnityEngine;
using UnityEngine.UI;

public class LFWeaponBossBlackHandAttack1 : LFWeaponBossBase
{
    
    public override void ShootTarget( int comboCount, LFActor target )
    {
        // Clients that do not own the boss return here without spawning anything.
        if ( mOwner.IsProcessIsMine() == false )
            return;

        Vector3 fireposition = transform.position;
        float angle = Util.AdjustDegree( mOwner.CurrentRotation );
       

        // A boss owner supplies its stored target position and angle in place of the weapon's own
        // position and the owner's rotation.
        LFBossPlayer boss = mOwner as LFBossPlayer;
        if ( boss )
        {
            fireposition = boss.attackTargetPosition;
            angle = Util.AdjustDegree( boss.attackTargetAngle );
        }

        // The height lift depends on the facing: an angle of 180 lies in 90..270 and adds 20,
        // while an angle of 45 adds 11.
        if ( angle >= 90 && angle <= 270 )
        {
            fireposition.y += 20;
        }
        else
        {
            fireposition.y += 11;
        }

        // The effect's rotation still uses the owner's CurrentRotation, even when a boss target
        // angle was picked above.
        LFEffectResourceRoot effectRoot = LFGameManager.EffectPrefabs.CreateEffectRes( "BOSS/BlackHand/eft_boss_bh_stomp", fireposition, Util.AngleToEulerAngles( mOwner.CurrentRotation ), mOwner.photonView.viewID, 2.0f, true );

        LFWideAttackZoneBlackHandAttack1 zone = effectRoot.gameObject.GetOrAddComponent<LFWideAttackZoneBlackHandAttack1>();
        if ( zone )
        {
            LFWeaponData weapondata = GetWeaponData();
            // Damage, CC type and CC duration come from the values SetWeaponData wrote.
            zone.StartEffect( mOwner, fireposition, true, weapondata.ccType, weapondata.ccDuring, weapondata.baseDamage );
            zone.AddCapsuleCollider( 2.5f, new Vector3( 0f, 0f, 0f ) );
        }

        LFCameraFollow2D cf = Camera.main.GetComponent<LFCameraFollow2D>();
        if ( cf != null ) cf.OnShakeCamera( 0.2f, 0.0f, 0.2f, 0.2f );
    }

    protected override void SetWeaponData(LFWeaponData newData,LFActor owner, int combo)
    {
        // Stiffening CC with the owner's per-combo damage and stiffening time; speed, range and
        // size are constants.
        newData.baseDamage = owner.GetDamage(combo);
        newData.ccDuring = owner.GetStiffeningTime(combo);
        newData.ccType = PlayerStatus.Stiffening;
        newData.speed = 16;
        newData.maxDistance = 6;
        newData.owner = owner;
        newData.weaponSize = new Vector3(1f, 20f, 1f);
        newData.isSemiAuto = true;
    }
}
