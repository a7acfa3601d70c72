/*
 * A straight shot that moves along its firing angle each frame and ends on its first hit or when
 * its lifetime runs out. Fire adds a tall box collider only on the owner's process. BulletFinish
 * spawns an impact or misfire effect there, and then every copy stops and is destroyed or hidden
 * through DestroyBullet. An actor hit with combo 1 also charges the owner's skill.
 */
using UnityEngine;

public class LFBulletLIU : LFBullet
{
    protected Vector2 mDirection;

    protected override void Fire(LFActor owner, LFWeaponData weaponData, int combo, Vector3 pos, float angle, LFActor target = null)
    {
        base.Fire(owner, weaponData, combo, pos, angle, target);

        LFEffectResourceRoot resourceRoot = GetComponent<LFEffectResourceRoot>();
        if (resourceRoot != null)
        {
            if (owner.IsProcessIsMine())
            {
                resourceRoot.AddBoxCollider(Vector3.zero, new Vector3(0.2f, LFSYSTEMCONST.mainCameraDistance, 0.2f));
            }
            resourceRoot.ChangePosition(pos);
            resourceRoot.ChangeAngle(angle);
            mDirection = Util.DegreeToVector2(angle).normalized;
            resourceRoot.SetSelfDelete(5);
        }
    }

    public override void Process()
    {
        base.Process();
        if (isStart == false)
        {
            return;
        }
        if (curWeaponData == null)
        {
            return;
        }
        // mDirection comes from the angle and is applied as (y, 0, x), so each frame moves speed
        // times deltaTime on the ground plane.
        transform.position += new Vector3(mDirection.y, 0, mDirection.x) * Time.deltaTime * curWeaponData.speed;
    }

    
    override protected void BulletFinish(bool hitted)
    {
        // Only the owner's process spawns an effect: an impact effect for a hit, a misfire effect
        // for a timeout.
        if (mOwner.IsProcessIsMine())
        {
            if (hitted == true)
            {
                MakeHitEffect(transform.position);
            }
            else
            {
                MakeEndEffect(transform.position);
            }
        }
        isStart = false;
        DestroyBullet(0.2f, false);

        gameObject.SetActive(false);

    }
    override protected void OnHitActor(LFActor actor)
    {
        base.OnHitActor(actor);

        // Skill charge comes only from combo 1 hits, and only on the owner's process.
        if (mOwner && mOwner.IsProcessIsMine() && mOwner.skill && GetComboCount() == 1)
        {
            mOwner.skill.SkillIncByHit(1.0f);
        }
    }

    private void MakeHitEffect(Vector3 pos)
    {
        LFEffectResourceRoot resource = LFGameManager.EffectPrefabs.CreateEffectRes("LIU/eft_character_lu_attack_behit", pos, Vector3.zero, mOwner.photonView.viewID, 2f);
    }

    private void MakeEndEffect(Vector3 pos)
    {
        LFEffectResourceRoot resource = LFGameManager.EffectPrefabs.CreateEffectRes("LIU/eft_character_lu_attack_misfire", pos, Vector3.zero, mOwner.photonView.viewID, 2f);
    }
}
