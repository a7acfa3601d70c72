/*
 * Weapon whose normal attack spawns one LFBulletBD one unit ahead of the owner along its facing,
 * and whose charge attack spawns the BD combo effect at the owner with a wide attack zone. The
 * charge path goes through shootChargeDelegate, which SetWeapon points at ShootChargeCharmingStep.
 * Its damage and crowd control come from the data filled by SetChargeWeaponData.
 */
using UnityEngine;
//루루나 배스터드 사용 무기 클래스
public class LFWeaponBD : LFWeaponBase
{
    public override bool IsEnableRushByChargeAttack()
    {
        return true;
    }

    /// <summary>
    /// Combo 2 returns 8, matching the charge data's maxDistance; every other combo returns 4.5,
    /// the normal range.
    /// </summary>
    public override float GetAttackDistance(int combo = 0)
    {
        if (combo == 2)
            return 8f;

        return 4.5f;
    }

    public override void SetWeapon(WeaponType type, LFActor owner, int comboCount)
    {
        base.SetWeapon(type, owner, comboCount);

        // This is assigned after base.SetWeapon, so it replaces any delegate the base set.
        shootChargeDelegate = ShootChargeCharmingStep;        
    }

    protected override void ShootNormal(int comboCount)
	{
        base.ShootNormal(comboCount);

        Vector3 pos = this.transform.position;

        // Converts the facing angle to a unit vector. The y/x swap maps it onto world x/z, so the
        // spawn point is exactly 1 unit in front of the owner.
        Vector2 dirv = Util.DegreeToVector2(mOwner.CurrentRotation);
        dirv = dirv.normalized * 1f;
        pos += new Vector3(dirv.y, 0f, dirv.x);

        LFBullet bullet1 = LFBullet.CreateBullet<LFBulletBD>("BD/BD_Bullet01", mOwner, this, comboCount, pos, mOwner.CurrentRotation, mOwner.currentFireTarget);
    }
    
    protected void ShootChargeCharmingStep()
    {
        float radian = 0f;

        LFEffectResourceRoot effectRoot = LFGameManager.EffectPrefabs.CreateEffectRes("BD/BD_Combo3", mOwner.GetCenterTransform().position, radian * Vector3.up,
                mOwner.photonView.viewID, 2f, true);


        var zone = Util.GetOrAddComponent<LFWideAttackZoneBDCombo3>(effectRoot.gameObject);

        if (zone)
        {
            var weaponData = GetWeaponData();
            // The zone is centered on the owner's feet and uses the charge data's Air status and
            // damage.
            zone.StartEffect(mOwner, mOwner.transform.position, true, weaponData.ccType, weaponData.ccDuring, weaponData.baseDamage);
            zone.AddCapsuleCollider(2f, new Vector3(0f, 0f, 0f));
        }
    }
        
    protected override void SetNormalWeaponData(LFWeaponData newData, LFActor owner, int combo)
	{
        newData.baseDamage = owner.GetDamage(combo);
		newData.ccDuring = owner.GetStiffeningTime(combo);
		newData.ccType = PlayerStatus.Stiffening;
		newData.speed = owner.GetBulletSpeed(combo);
        newData.maxDistance = 4.5f;
		newData.owner = owner;
		newData.weaponSize = new Vector3(0.5f, 20f, 0.5f);
		newData.isSemiAuto = true;
	}

	protected override void SetChargeWeaponData(LFWeaponData newData, LFActor owner)
	{        
        SetChargeWeaponData_CharmingStep(newData, owner);        
    }
    
    protected void SetChargeWeaponData_CharmingStep(LFWeaponData newData, LFActor owner)
    {
        // The config ratio is a percentage: damage 200 with a ratio of 150 gives 300.
        newData.baseDamage = Mathf.RoundToInt(owner.GetDamage() * LFMasterData.Instance.GetConfigDataToFloat("BD_CHARGE_ATKRATIO_DMG") * 0.01f);
        newData.ccDuring = owner.GetStiffeningTime(2);
        newData.ccType = PlayerStatus.Air;
        newData.speed = 12f;
        newData.maxDistance = 8f;
        newData.owner = owner;
        newData.weaponSize = new Vector3(0.5f, 20f, 0.5f);
        newData.isSemiAuto = true;
    }
}
