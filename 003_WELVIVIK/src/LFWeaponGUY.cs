/*
 * Weapon whose normal attack fires two LFBulletGAI missiles 0.1 s apart from either side of the
 * owner's center. Its charge attack fires either one LFBulletPhantomThrust or, for costume charge
 * code "gi_phantommiss", three LFBulletChargeGAI missiles. SetWeapon picks the charge shot and
 * SetChargeWeaponData picks the matching data with the same switch on
 * mPlayer.costumeData.chargecode, so both switches must change together. Each normal missile
 * carries half the owner's combo damage, and charge damage and speeds come from master config.
 */
using UnityEngine;
using System.Collections;
//지니 무기 정의 클래스
public class LFWeaponGUY : LFWeaponBase
{
    public override bool IsAttackDash(int comboCount)
    {
        return false;
    }

    /// <summary>
    /// The ranges match maxDistance in the data: 6 for combo 2 (phantom missile) and 4.5 otherwise.
    /// </summary>
    public override float GetAttackDistance(int combo = 0)
    {
        if (combo == 2)
            return 6f;
        else
            return 4.5f;
    }


    public override void SetWeapon(WeaponType type, LFActor owner, int comboCount)
	{
		base.SetWeapon (type, owner, comboCount);   
        
        // This is the default charge shot; the switch overrides it only for the phantom-missile
        // costume code.
        shootChargeDelegate = ShootChargePhantomThrust;

        switch(mPlayer.costumeData.chargecode)
        {
            case "gi_phantommiss":
                shootChargeDelegate = ShootChargePhantomMissle;
                break;
        }
    }

	protected override void ShootNormal(int comboCount) 
	{
        base.ShootNormal(comboCount);

        Vector3 pos = mOwner.GetCenterTransform().position;
        Vector3 rot = (mOwner.CurrentRotation - 90f) * Vector3.up;

        // The rotation and start point are captured now, so both missiles fired by the coroutine
        // use the aim and position from the moment of the shot. This holds even if the owner turns
        // or moves during the 0.1 s gap.
        float currentRotation = mOwner.CurrentRotation;

        StartCoroutine(NormalShoot(pos, rot, currentRotation));

        mOwner.attackDashPlayer = false;        
    }

    protected void ShootChargePhantomMissle()
    {
        Vector3 pos = mOwner.GetCenterTransform().position;
        Vector3 rot = (mOwner.CurrentRotation - 90f) * Vector3.up;

        float currentRotation = mOwner.CurrentRotation;

        for (int i = 0; i < 3; ++i)
        {
            // Each of the three missiles gets its index i as the last argument, and all start from
            // the same point and angle.
            LFBullet bullet = LFBullet.CreateBullet<LFBulletChargeGAI>("GUY/eft_character_gi_phantommiss_missile", mOwner, this, 3, pos, mOwner.CurrentRotation, mOwner.currentFireTarget, i);
        }
    }

    protected void ShootChargePhantomThrust()
    {
        Vector3 pos = mOwner.transform.position;
        Vector3 rot = (mOwner.CurrentRotation - 90f) * Vector3.up;

        float currentRotation = mOwner.CurrentRotation;

        for (int i = 0; i < 1; ++i)
        {
            LFBullet bullet = LFBullet.CreateBullet<LFBulletPhantomThrust>("GUY/eft_character_gi_phantomthrust_missile", mOwner, this, 3, pos, mOwner.CurrentRotation, mOwner.currentFireTarget, i);

            var effectRoot = bullet.GetComponent<LFEffectResourceRoot>();

            // The weapon adds a collider of size 1 to the single thrust bullet.
            effectRoot.AddCapsuleCollider(1f);
        }
    }

    IEnumerator NormalShoot(Vector3 pos, Vector3 rot, float currentRotation)
    {        
        for (int i = 0; i < 2; ++i)
        {
            Vector2 vec = Util.DegreeToVector2(currentRotation + 90f).normalized * 0.5f;
            // Side offset: vec is a perpendicular of length 0.5, so i = 0 places the missile 0.25
            // units to one side and i = 1 places it 0.25 units to the other (−0.75 + 0.5 and −0.75
            // + 1.0). The pair ends up 0.5 apart around the center.
            Vector3 curpos = pos - new Vector3(vec.y, 0f, vec.x) * 1.5f + new Vector3(vec.y, 0f, vec.x) * (i + 1) ;
            Vector3 currot = Util.AngleToEulerAngles(currentRotation + 90f);

            LFBullet bullet = LFBullet.CreateBullet<LFBulletGAI>("GUY/eft_character_gi_attack_missile", mOwner, this, 1, curpos, 
                currentRotation, mOwner.currentFireTarget);

            yield return new WaitForSeconds(0.1f);
        }        
    }

    public override void ForceDestroy()
    {
       base.ForceDestroy();
    }


    protected override void SetNormalWeaponData(LFWeaponData newData, LFActor owner, int combo)
	{
        // Each normal missile gets half the combo damage. Mathf.RoundToInt rounds .5 to the even
        // integer, so 45 gives 22.
        newData.baseDamage = Mathf.RoundToInt(owner.GetDamage(combo) * 0.5f);
		newData.ccDuring = owner.GetStiffeningTime(combo);
		newData.ccType = PlayerStatus.Stiffening;
		newData.speed = owner.GetBulletSpeed(combo);        
        newData.maxDistance = 4.5f;
		newData.owner = owner;
		newData.weaponSize = new Vector3(1f, 20f, 1f);        
        newData.isSemiAuto = true;
    }

    protected override void SetChargeWeaponData(LFWeaponData newData, LFActor owner)
	{
        switch (mPlayer.costumeData.chargecode)
        {
            case "gi_phantommiss":
                SetChargeWeaponData_PhantomMissle(newData, owner);
                break;
            default:
                SetChargeWeaponData_PhantomThrust(newData, owner);
                break;
        }
    }

    protected void SetChargeWeaponData_PhantomMissle(LFWeaponData newData, LFActor owner)
	{
        newData.baseDamage = Mathf.RoundToInt(owner.GetDamage() * LFMasterData.Instance.GetConfigDataToFloat("CHARGE_PHANTOMMISS_ATKRATIO_DMG") * 0.01f);
        newData.ccDuring = owner.GetStiffeningTime(2);
		newData.ccType = PlayerStatus.Air;
        newData.speed = LFMasterData.Instance.GetConfigDataToFloat("CHARGE_PHANTOMMISS_BULLET_SPEED");
        newData.maxDistance = 6f;
        newData.owner = owner;
		newData.weaponSize = new Vector3(1f, 20f, 1f);
        newData.isSemiAuto = true;
    }

    protected void SetChargeWeaponData_PhantomThrust(LFWeaponData newData, LFActor owner)
    {
        newData.baseDamage = Mathf.RoundToInt(owner.GetDamage() * LFMasterData.Instance.GetConfigDataToFloat("CHARGE_PHANTOMTHRUST_ATKRATIO_DMG") * 0.01f);
        // Hit stun for the thrust comes from config rather than from GetStiffeningTime.
        newData.ccDuring = LFMasterData.Instance.GetConfigDataToFloat("CHARGE_PHANTOMTHRUST_BEHITTED");
        newData.ccType = PlayerStatus.Stiffening;
        newData.speed = LFMasterData.Instance.GetConfigDataToFloat("CHARGE_PHANTOMTHRUST_BULLET_SPEED");
        // A value of 999 leaves the thrust's range effectively unlimited.
        newData.maxDistance = 999f;
        newData.owner = owner;
        newData.weaponSize = new Vector3(1f, 20f, 1f);
        newData.isSemiAuto = true;
    }

    /// <summary>
    /// Only combo 1 has a 0.2 s cancel delay; every other combo returns 0.
    /// </summary>
    public override float GetAttackCancelDelay(int combo = 0)
    {
        if (combo == 1)
            return 0.2f;

        return 0f;
    }
}
