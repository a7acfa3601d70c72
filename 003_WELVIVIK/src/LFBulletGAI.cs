/*
 * Handles a basic attack that is either a travelling bullet or, when isInvisible is set, a
 * stationary short-lived hit box. Fire sizes the collider and lifetime by that flag, and Process
 * moves only the visible kind. Hit callbacks spawn impact effects and add skill charge.
 * BulletFinish either strips the collider or hides and destroys the bullet.
 */
using Photon;
using UnityEngine;

public class LFBulletGAI : LFBullet
{
    private Vector2 mDirection;

    /// <summary>
    /// Fire reads this flag once, so a change made after Fire only alters movement, the block-hit
    /// effect and finish handling.
    /// </summary>
    public bool isInvisible=false;

    protected override void Fire(LFActor owner, LFWeaponData weaponData, int combo, Vector3 pos, float angle, LFActor target = null)
    {
        base.Fire(owner, weaponData, combo, pos, angle, target);

        var effect = GetComponent<LFEffectResourceRoot>();
        if(effect != null)
        {
            effect.ChangePosition(pos);
            mDirection = Util.DegreeToVector2(angle).normalized;

            if(isInvisible)
            {
                if(owner.IsProcessIsMine())
                    effect.AddBoxCollider(new Vector3(0.5f, 0f, 0f), new Vector3(1f, LFSYSTEMCONST.mainCameraDistance, 1.5f));
                effect.SetSelfDelete(0.3f);
            }
            else
            {
                if(owner.IsProcessIsMine())
                    effect.AddBoxCollider(Vector3.zero, new Vector3(1f, LFSYSTEMCONST.mainCameraDistance, 1f));
                effect.SetSelfDelete(5f);
            }

            effect.ChangeAngle(angle);

        }        
    }

    public void SetInvisible(bool invisible)
    {
        isInvisible=invisible;
    }

    public override void Process()
    {
        base.Process();

        if (!isStart) return;
       
        if (curWeaponData == null) return;

        if (isInvisible) return;

        transform.position += new Vector3(mDirection.y, 0f, mDirection.x) * Time.deltaTime * curWeaponData.speed;
    }

    protected override void OnHitBlock(LFTileSet tileset)
    {
        base.OnHitBlock(tileset);

        string effectname = "COMMON/eft_character_common_behit";
        if(isInvisible)
        {
            effectname="GUY/eft_character_gi_attack_slash_behit";
        }

        LFEffectResourceRoot effect = LFGameManager.EffectPrefabs.CreateEffectRes(effectname, tileset.transform.position, Vector3.zero, mOwner.photonView.viewID, 2f, true);
    }

    protected override void OnHitActor(LFActor actor)
    {
        string effectname = "COMMON/eft_character_common_behit";
        base.OnHitActor(actor);
        // Skill charge is added once per actor hit, only on the owner's process, and only when
        // both the owner and its skill component exist.
        if(mOwner && mOwner.IsProcessIsMine() && mOwner.skill)
        {
            mOwner.skill.SkillIncByHit(1);
        }
        LFEffectResourceRoot effect = LFGameManager.EffectPrefabs.CreateEffectRes(effectname, actor.transform.position, Vector3.zero, mOwner.photonView.viewID, 2f, true);
    }
    
    protected override void BulletFinish (bool hitted)
    {
        if(isInvisible)
        {
            isStart = false;
            // The stationary kind is not hidden or destroyed here; removing its CapsuleCollider
            // stops further hits while its self-delete timer runs.
            Destroy(GetComponent<CapsuleCollider>());
            return;
        }

        isStart = false;
        gameObject.SetActive(false);
        DestroyBullet(0.2f);
    }
}
