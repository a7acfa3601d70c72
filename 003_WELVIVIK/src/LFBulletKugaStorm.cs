/*
 * Moves a storm projectile straight along its firing angle. While it flies, it drops a KUGA storm
 * effect with an LFWideAttackZoneKUGAStorm area attack at its position at a fixed interval. Fire
 * resets the interval timer, and Process advances both the position and the timer.
 */
using UnityEngine;

public class LFBulletKugaStorm : LFBullet
{
    protected float fireAngle;
    protected Vector2 mDirection;
    protected float effectCurDuration;
    protected float effectSpawnDuration = 2f;
   
    protected override void Fire(LFActor owner, LFWeaponData weaponData, int combo, Vector3 pos, float angle, LFActor target = null)
    {
        base.Fire(owner, weaponData, combo, pos, angle, target);

        LFEffectResourceRoot effect = GetComponent<LFEffectResourceRoot>();
        if(effect != null)
        {
            mDirection = Util.DegreeToVector2(angle).normalized;
            effect.ChangePosition(pos);
            mDirection = Util.DegreeToVector2(angle).normalized;
            effect.SetSelfDelete(5f);
        }

        // This overrides the field initialiser, so the spawn interval in use is 0.2 seconds.
        effectSpawnDuration = 0.2f;
        effectCurDuration = 0f;
        fireAngle = angle;
    }

    public override void Process()
    {
        base.Process();

        if (!isStart) return;
       
        if (curWeaponData == null) return;

        transform.position += new Vector3(mDirection.y, 0f, mDirection.x) * Time.deltaTime * curWeaponData.speed;

        effectCurDuration += Time.deltaTime;
        if(effectCurDuration >= effectSpawnDuration)
        {
            Debug.LogWarning("Make Kuga Effect");
            // Subtracting the interval keeps the leftover time; e.g. frames of 0.15 s add up to
            // 0.3, spawn once and carry 0.1 forward. At most one zone spawns per frame, even after
            // a long frame.
            effectCurDuration -= effectSpawnDuration;
            CreateZoneEffect(transform.position);
        }
    }

    private void CreateZoneEffect(Vector3 pos)
    {        
        LFEffectResourceRoot effect = LFGameManager.EffectPrefabs.CreateEffectRes("KUGA/eft_character_kg_kugastorm", pos, Vector3.zero, mOwner.photonView.viewID, 2f, true);
        if(effect != null)
        {
            // GetOrAddComponent reuses a zone already on the effect instead of stacking a second
            // one.
            var wideAttack = effect.gameObject.GetOrAddComponent<LFWideAttackZoneKUGAStorm>();
            if(wideAttack != null)
            {
                wideAttack.StartEffect(mOwner, pos, true, PlayerStatus.None, 0f, 0);
                wideAttack.AddCapsuleCollider(1f);
            }
        }
    }
}
