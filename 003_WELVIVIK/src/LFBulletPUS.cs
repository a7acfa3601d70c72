/*
 * Fires a soccer-ball NPC projectile in a straight line from its firing angle at weapon speed,
 * with a thin box collider only on the owner's process. When it ends, the owner's process spawns
 * the same soccer impact effect whether or not it hit something. Every client then stops the
 * bullet, hides it and schedules its destruction after 0.2 seconds.
 */
using Photon;
using UnityEngine;

public class LFBulletPUS : LFBullet
{
    protected Vector2 mDirection;
   
    protected override void Fire(LFActor owner, LFWeaponData weaponData, int combo, Vector3 pos, float angle, LFActor target = null)
    {
        base.Fire(owner, weaponData, combo, pos, angle, target);

        LFEffectResourceRoot effect = GetComponent<LFEffectResourceRoot>();
        if(effect != null)
        {
            if(owner.IsProcessIsMine())
            {
                // The 0.2 by 0.2 footprint makes a narrow hit box that spans the camera distance
                // in height.
                effect.AddBoxCollider(Vector3.zero, new Vector3(0.2f, LFSYSTEMCONST.mainCameraDistance, 0.2f));
            }
            effect.ChangePosition(pos);
            effect.ChangeAngle(angle);
            mDirection = Util.DegreeToVector2(angle).normalized;
            effect.SetSelfDelete(5f);
        }
    }

    public override void Process()
    {
        base.Process();

        if (!isStart) return;

        if (curWeaponData == null) return;
        
        // The heading's y component drives world X and its x component drives world Z.
        transform.position += new Vector3(mDirection.y, 0f, mDirection.x) * Time.deltaTime * curWeaponData.speed;

    }
   
    protected override void BulletFinish(bool hitted)
    {
        if(mOwner.IsProcessIsMine())
        {
            if (hitted)
            {
                MakeHitEffect(transform.position);
            }
            else
            {
                MakeEndEffect(transform.position);
            }
        }

        isStart = false;
        DestroyBullet(0.2f);

        //For local sync
        gameObject.SetActive(false);
    }

    private void MakeHitEffect(Vector3 pos)
    {
        // Falls back to -1 as the skiller id when the owner or its photon view is missing.
        int skillerID = -1;
        if(mOwner != null && mOwner.photonView != null)
        {
            skillerID = mOwner.photonView.viewID;
        }

        LFEffectResourceRoot effect = LFGameManager.EffectPrefabs.CreateEffectRes("NPC/eft_character_pu_soccer_attack_behit", pos, Vector3.zero, skillerID, 2f, true);
    }

    private void MakeEndEffect(Vector3 pos)
    {
        
        int skillerID = -1;
        if(mOwner != null && mOwner.photonView != null)
        {
            skillerID = mOwner.photonView.viewID;
        }

        LFEffectResourceRoot effect = LFGameManager.EffectPrefabs.CreateEffectRes("NPC/eft_character_pu_soccer_attack_behit", pos, Vector3.zero, skillerID, 2f, true);
    }
}
