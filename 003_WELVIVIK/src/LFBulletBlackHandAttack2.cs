/*
 * Projectile for the BlackHand boss's second attack: Fire places and aims it, then Process moves
 * it in a straight line each frame and drops a lurker zone effect behind it every 0.15 s.
 */
using UnityEngine;

public class LFBulletBlackHandAttack2 : LFBullet
{
    protected float fireAngle;
    protected Vector2 mDirection;
    protected float effectCurDuration;
    protected float effectSpawnDuration = 2.0f;

    /// <summary>
    /// Runs the base setup, then aims the projectile, moves the effect root to pos and calls
    /// SetSelfDelete(5.0f) on it.
    /// </summary>
    protected override void Fire( LFActor owner, LFWeaponData weaponData, int combo, Vector3 pos, float angle, LFActor target = null )
    {
        // 기본 설정
        base.Fire( owner, weaponData, combo, pos, angle, target );

        // 투사체 리소스의 위치, 방향 설정
        LFEffectResourceRoot root = GetComponent<LFEffectResourceRoot>();
        if ( root != null )
        {
            mDirection = Util.DegreeToVector2( angle ).normalized;

            root.ChangePosition( pos );

            // 투사체 리소스의 방향
            mDirection = Util.DegreeToVector2( angle ).normalized;

            root.SetSelfDelete( 5.0f );
        }

        // Overrides the field's 2.0 default, and the spawn timer restarts from zero on each fire.
        effectSpawnDuration = 0.15f;
        effectCurDuration = 0;
        fireAngle = angle;
    }

    public override void Process()
    {
        base.Process();

        if ( isStart == false ) return;

        if ( curWeaponData == null ) return;

        // 방향이동
        transform.position += new Vector3( mDirection.y, 0.0f, mDirection.x ) * Time.deltaTime * curWeaponData.speed;

        // 일정 간격으로 이펙트별로 어그로 존 생성
        effectCurDuration += Time.deltaTime;
        if ( effectCurDuration >= effectSpawnDuration )
        {
            // Subtracting keeps the overshoot: 0.17 accumulated against 0.15 makes one zone and
            // carries 0.02. At most one zone is made per frame.
            effectCurDuration -= effectSpawnDuration;

            CreateZoneEffect( transform.position );
        }
    }

    void CreateZoneEffect( Vector3 pos )
    {
        // The zone's own StartEffect ignores the damage passed here and takes it from the owner's
        // GetDamage(1).
        LFEffectResourceRoot effectRes = LFGameManager.EffectPrefabs.CreateEffectRes( "BOSS/BlackHand/eft_boss_bh_lurker", pos, Vector3.zero, mOwner.photonView.viewID, 4.0f, true );
        if ( effectRes != null )
        {
            LFWideAttackZoneBlackHandAttack2 zone = effectRes.gameObject.GetOrAddComponent<LFWideAttackZoneBlackHandAttack2>();
            if ( zone != null )
            {
                zone.StartEffect( mOwner, pos, true, PlayerStatus.None, 0.0f, 0 );
                zone.AddCapsuleCollider( 1.4f, Vector3.zero );
            }
        }
    }
}
