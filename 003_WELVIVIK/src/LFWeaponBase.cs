/*
 * Base component for actor weapons. SetWeapon stores the owner and combo and builds an
 * LFWeaponData. Shoot then routes each shot to the charge path or the normal path, which
 * subclasses override. Combo 2 selects the charge setup in CreateWeaponData, while combo 3 selects
 * the charged shot in Shoot. LFWeaponData holds the per-combo numbers that bullets and attack
 * zones read.
 */
using UnityEngine;

public class LFWeaponBase : MonoBehaviour
{
    //-------------------------------------------------------------------------
    public enum WeaponType
    {
        Projectile,
        Razor,
        Near,
        Range
    }

    //-------------------------------------------------------------------------
    protected WeaponType mType;
    /// <summary>
    /// Unit firing direction set by SetDirection, and negated when the inverse view is active.
    /// </summary>
    public Vector2 mDirection;
    public LFActor mOwner;
    /// <summary>
    /// The same object as mOwner when the owner is an LFPlayer, otherwise null.
    /// </summary>
    public LFPlayer mPlayer;
    protected LFWeaponData mWeaponData;
    protected bool mSemiAuto = false;
    public int mComboCount = 0;

    protected bool mIsSingleBullet = false;    

    //-------------------------------------------------------------------------
    protected delegate void ShootChargeDelegate();
    /// <summary>
    /// Optional charged-shot handler. SetWeapon clears it, so a subclass has to set it after
    /// calling the base.
    /// </summary>
    protected ShootChargeDelegate shootChargeDelegate = null;

    //-------------------------------------------------------------------------
    void Awake()
    {

    }

    public virtual void SetWeapon( WeaponType type, LFActor owner, int comboCount )
    {
        mType = type;
        mOwner = owner;
        mPlayer = owner as LFPlayer;
        mComboCount = comboCount;

        // Built once per SetWeapon. GetWeaponData returns this same instance.
        mWeaponData = CreateWeaponData( owner, comboCount );
        shootChargeDelegate = null;
    }

    public virtual LFWeaponData CreateWeaponData( LFActor owner, int combo )
    {
        LFWeaponData newData = new LFWeaponData();

        if (newData == null || owner == null) return null;

        // Combo 2 uses the charge setup. Any other combo, such as 0, 1 or 3, goes to
        // SetNormalWeaponData with its number.
        if (combo == 2)
        {
            SetChargeWeaponData(newData, owner);
        }
        else
        {
            SetNormalWeaponData(newData, owner, combo);
        }

        return newData;
    }
    
    protected virtual void SetNormalWeaponData( LFWeaponData newData, LFActor owner, int combo )
    {
        
    }
    
    protected virtual void SetChargeWeaponData(LFWeaponData newData, LFActor owner)
    {
    }

    //-------------------------------------------------------------------------
    // direction is different each weapon type
    public virtual void SetDirection(float angle)
    {        
        mDirection = Util.DegreeToVector2(angle).normalized;

        // Reversal needs both the system setting and the game's current inverse view. In that case
        // the vector for the angle is replaced by its negative.
        if (LFDataManager.systemInfo.enableInverse && LFGameManager.Instance.isInverseView)
        {
            mDirection *= -1f;
        }        
    }

    //-------------------------------------------------------------------------
    public virtual void AttackStart( int comboCount )
    {

    }

    public virtual void Shoot( int comboCount )
    {                        
        if( mOwner == null ) return;

        // Only the process that owns the actor fires.
        if ( mOwner.IsProcessIsMine() == false ) return;        
        
        // Combo 3 is the charged shot. The delegate runs if one is set, otherwise
        // ShootChargeDefault does.
        if( comboCount == 3 )
        {
            if( shootChargeDelegate != null )
            {
                shootChargeDelegate();
            }
            else
            {
                ShootChargeDefault();
            }
        }
        else
        {
            ShootNormal( comboCount );
        }
    }

    protected virtual void ShootNormal( int comboCount )
    {

    }

    protected virtual void ShootChargeDefault()
    {

    }

    //-------------------------------------------------------------------------
    public virtual void ForceDestroy()
    {
        
    }

    public virtual void OnHitbullet( Vector3 pos )
    {
    }

    public LFWeaponData GetWeaponData()
    {
        return mWeaponData;
    }

    public virtual float GetAttackDistance( int combo = 0 )
    {
        return 0f;
    }

    public virtual float GetAttackCancelDelay( int combo = 0 )
    {
        return 0f;
    }

    public virtual bool IsEnableRushByChargeAttack()
    {
        return false;
    }

    public virtual bool IsAttackDash( int comboCount )
    {
        return false;
    }
}

//-------------------------------------------------------------------------
public class LFWeaponData
{
    public int baseDamage;
    public float speed;
    public float maxDistance;
    /// <summary>
    /// Declared as Vector2, so the Vector3 values assigned to it lose z through Unity's implicit
    /// conversion; for example, (1, 20, 1) is stored as (1, 20).
    /// </summary>
    public Vector2 weaponSize;
    /// <summary>
    /// Status applied to hit targets, together with ccDuring.
    /// </summary>
    public PlayerStatus ccType;
    public float ccDuring;
    public LFActor owner;
    public bool isSemiAuto;
}
