/*
 * Acts as the NPC weapon for a family of enemies and chooses its normal attack by substrings of
 * the NPC's enemy code. Soccer gunners fire a straight LFBulletPUS, zombie fighters get a melee
 * LFWideAttackZonePUZ, and doctor turrets lob an LFBulletPUD at their fire target. SetWeapon must
 * run first to cache the code. SetNormalWeaponData fills per-combo damage, stiffening time and
 * bullet speed from the owner.
 */
using System;
using UnityEngine;

public class LFWeaponPU : LFWeaponBase
{
    /// <summary>
    /// Starts empty, so before SetWeapon no branch matches and ShootNormal fires only the base
    /// shot.
    /// </summary>
    private string code = string.Empty;
    
    public override float GetAttackDistance (int combo = 0)
    {
        // Matches the 7-unit maxDistance set in SetNormalWeaponData.
        return 7f;
    }

    public override void SetWeapon(WeaponType type, LFActor owner, int comboCount)
    {
        base.SetWeapon(type, owner, comboCount);
        // The owner must be an LFNpc; for any other actor the cast yields null and reading npcData
        // throws.
        LFNpc npc = owner as LFNpc;
        code = npc.npcData.enemycode;
    }

    protected override void ShootNormal (int comboCount)
    {
        base.ShootNormal(comboCount);
        
        Vector3 bulletSpawnPos = transform.position;
        Vector2 direction = Util.DegreeToVector2(mOwner.CurrentRotation);
        direction = direction.normalized;
                         
        // Branches are tested in order, so a code that contains more than one of these substrings
        // takes the first match.
        if (code.Contains("pu_soccer_gunner"))
        {
            // Spawns one unit ahead along the facing, with the heading's y on world X and its x on
            // world Z.
            bulletSpawnPos += new Vector3(direction.y, 0f, direction.x);

            LFEffectResourceRoot attackEffect = LFGameManager.EffectPrefabs.CreateEffectRes("NPC/eft_character_pu_soccer_attack",
                                                                                           bulletSpawnPos,
                                                                                           Util.AngleToEulerAngles(mOwner.CurrentRotation), 
                                                                                           mOwner.photonView.viewID, 
                                                                                           2f,
                                                                                           true);
            
            LFBullet bullet = LFBullet.CreateBullet<LFBulletPUS>("NPC/eft_character_pu_soccer_attack_bullet",
                                                              mOwner,
                                                              this,
                                                              comboCount,
                                                              bulletSpawnPos,
                                                              mOwner.CurrentRotation,
                                                              mOwner.currentFireTarget);
        }
        else if (code.Contains("pu_zombie_fighter"))
        {
            direction *= 2f;
            
            // The effect is placed at the owner's centre transform and turned to the facing minus
            // 90 degrees about Y.
            LFEffectResourceRoot effect = LFGameManager.EffectPrefabs.CreateEffectRes("NPC/eft_character_pu_zombie_attack"
                                                                                    , mOwner.GetCenterTransform().position
                                                                                    , (mOwner.CurrentRotation - 90) * Vector3.up
                                                                                    , mOwner.photonView.viewID
                                                                                    , 2f
                                                                                    , true);
                                                       
            LFWideAttackZonePUZ zone = effect.gameObject.GetOrAddComponent<LFWideAttackZonePUZ>();
            if (zone)
            {
                LFWeaponData data = GetWeaponData();
                zone.StartEffect(mOwner, mOwner.transform.position, true, data.ccType, data.ccDuring, data.baseDamage);
                // The 2 by 2 box is shifted 1.5 units along the zone's local X.
                zone.AddBoxCollider(new Vector3(1.5f, 0f, 0f), new Vector3(2f, LFSYSTEMCONST.mainCameraDistance, 2f));
            }
        }
        else if (code.Contains("pu_doctor_turret"))
        {
            // Adds one unit along the facing plus an extra unit on world Z; LFBulletPUD does
            // nothing if currentFireTarget is null.
            bulletSpawnPos += new Vector3(direction.y, 0f, direction.x+1);
            LFBullet bullet = LFBullet.CreateBullet<LFBulletPUD>("NPC/eft_character_pu_doctor_attack_bullet",
                                                              mOwner,
                                                              this,
                                                              comboCount,
                                                              bulletSpawnPos,
                                                              mOwner.CurrentRotation, 
                                                              mOwner.currentFireTarget);
        }
    }

    public override float GetAttackCancelDelay(int combo = 0)
    {
        // Only combo 3 gets a 0.2-second cancel delay; every other combo returns 0.
        if (combo == 3)
        {
            return 0.2f;
        }
        
        return 0f;
    }

    public override void OnHitbullet (Vector3 pos)
    {
        // do nothing
    }

    protected override void SetNormalWeaponData (LFWeaponData newData, LFActor owner, int combo)
    {
        // Damage, stiffening time and bullet speed come from the owner for the given combo, so
        // these can differ per combo while range stays at 7.
        newData.baseDamage = owner.GetDamage(combo);
        newData.ccDuring = owner.GetStiffeningTime(combo);
        newData.ccType = PlayerStatus.None;
        newData.speed = owner.GetBulletSpeed(combo);
        newData.maxDistance = 7f;
        newData.owner = owner;
        newData.weaponSize = new Vector2(1f, 20f);
        newData.isSemiAuto = true;
    }
}
