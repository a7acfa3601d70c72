/*
 * Configures the POPO weapon: a normal shot set per combo, plus one of two charge shots chosen by
 * the costume's chargecode. The code "pp_timetrap" gives the time trap, and any other value gives
 * the big flame. SetWeapon picks the charge shooter and SetChargeWeaponData picks the matching
 * data through the same switch, so the two must change together. Every shot spawns its bullet one
 * unit ahead of the weapon in the owner's facing direction.
 */
using UnityEngine;

public class LFWeaponPOPO : LFWeaponBase
{
    public LFWeaponPOPO()
    {

    }

    /// <summary>
    /// Combo 2 reaches 10, matching the charge shots' maxDistance; every other combo reaches 7.5,
    /// matching SetNormalWeaponData.
    /// </summary>
    public override float GetAttackDistance(int combo = 0)
    {
        if (combo == 2)
            return 10f;
        else
            return 7.5f;
    }

    public override void SetWeapon(LFWeaponBase.WeaponType type, LFActor owner, int comboCount)
    {
        base.SetWeapon(type, owner, comboCount);
        // Big flame is the default, replaced only for the time-trap code.
        shootChargeDelegate = new LFWeaponBase.ShootChargeDelegate(ShootChargeBigFrame);
        switch (mPlayer.costumeData.chargecode)
        {
            case "pp_timetrap":
                shootChargeDelegate = new LFWeaponBase.ShootChargeDelegate(ShootChargeTimeTrap);
                break;
        }
    }
    protected override void ShootNormal(int comboCount)
    {
        base.ShootNormal(comboCount);

        Vector3 bulletpos = this.transform.position;
        Vector2 currentCharacterDirection = Util.DegreeToVector2(mOwner.CurrentRotation);
        currentCharacterDirection = currentCharacterDirection.normalized * 1.0f;
        // The direction's x goes to world z and its y to world x, placing the one-unit offset on
        // the ground plane.
        bulletpos += new Vector3(currentCharacterDirection.y, 0, currentCharacterDirection.x);
        LFBullet bullet = LFBullet.CreateBullet<LFBulletPOPO>("POPO/eft_character_pp_attack_missile", mOwner, this, comboCount, bulletpos, mOwner.CurrentRotation, mOwner.currentFireTarget);
    }

    protected void ShootChargeBigFrame()
    {
        Vector3 bulletpos = this.transform.position;
        Vector2 currentCharacterDirection = Util.DegreeToVector2(mOwner.CurrentRotation);
        currentCharacterDirection = currentCharacterDirection.normalized * 1.0f;
        bulletpos += new Vector3(currentCharacterDirection.y, 0, currentCharacterDirection.x);
        // Charge bullets are created with combo index 3 rather than a current combo count.
        LFBullet bullet = LFBullet.CreateBullet<LFBulletPOPO3>("POPO/eft_character_pp_bigflame_missile", mOwner, this, 3, bulletpos, mOwner.CurrentRotation, mOwner.currentFireTarget);
    }

    protected void ShootChargeTimeTrap()
    {
        Vector3 bulletpos = this.transform.position;
        Vector2 currentCharacterDirection = Util.DegreeToVector2(mOwner.CurrentRotation);
        currentCharacterDirection = currentCharacterDirection.normalized * 1.0f;
        bulletpos += new Vector3(currentCharacterDirection.y, 0, currentCharacterDirection.x);
        LFBullet bullet = LFBullet.CreateBullet<LFBulletPOPOTimeTrap>("POPO/eft_character_pp_timetrap_missile", mOwner, this, 3, bulletpos, mOwner.CurrentRotation, mOwner.currentFireTarget);
    }

    protected override void SetNormalWeaponData(LFWeaponData newData, LFActor owner, int combo)
    {
        // Damage, stiffening time and bullet speed come from the owner for the given combo, and
        // hits stiffen the target.
        newData.baseDamage = owner.GetDamage(combo);
        newData.ccDuring = owner.GetStiffeningTime(combo);
        newData.ccType = PlayerStatus.Stiffening;
        newData.speed = owner.GetBulletSpeed(combo);
        newData.maxDistance = 7.5f;
        newData.owner = owner;
        newData.weaponSize = new Vector3(1, 20, 1);
        newData.isSemiAuto = true;
    }

    protected override void SetChargeWeaponData(LFWeaponData newData, LFActor owner)
    {
        switch (mPlayer.costumeData.chargecode)
        {
            case "pp_timetrap":
                SetChargeWeaponData_TimeTrap(newData, owner);
                break;
            default:
                SetChargeWeaponData_BigFrame(newData, owner);
                break;
        }
    }

    protected void SetChargeWeaponData_BigFrame(LFWeaponData newData, LFActor owner)
    {
        // Charge shots carry no base damage or status, but take combo 2's stiffening time and a
        // configured speed.
        newData.baseDamage = 0;
        newData.ccDuring = owner.GetStiffeningTime(2);
        newData.ccType = PlayerStatus.None;
        newData.speed = LFMasterData.Instance.GetConfigDataToFloat("CHARGE_BIGFLAME_BULLET_SPEED");
        newData.maxDistance = 10.0f;
        newData.owner = owner;
        newData.weaponSize = new Vector3(1, 20, 1);
        newData.isSemiAuto = true;
    }
    protected void SetChargeWeaponData_TimeTrap(LFWeaponData newData, LFActor owner)
    {
        // Identical to the big flame data except for the configured bullet speed.
        newData.baseDamage = 0;
        newData.ccDuring = owner.GetStiffeningTime(2);
        newData.ccType = PlayerStatus.None;
        newData.speed = LFMasterData.Instance.GetConfigDataToFloat("CHARGE_TIMETRAP_BULLET_SPEED");
        newData.maxDistance = 10.0f;
        newData.owner = owner;
        newData.weaponSize = new Vector3(1, 20, 1);
        newData.isSemiAuto = true;
    }
}
