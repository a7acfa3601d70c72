/*
 * A charged ray that moves straight along its angle and spawns an area attack zone when it
 * finishes. Actor and tile hits use the base logic, so damage is dealt and the ray finishes at the
 * first contact. On the owner's process, finishing spawns the hit effect and attaches a zone with
 * a capsule collider where the ray ended, then the ray is destroyed. Remote copies only stop
 * moving.
 */
using UnityEngine;

public class LFBulletLIUChargeRay : LFBullet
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
        // Same ground-plane step as the other straight shots: speed times deltaTime along (y, 0,
        // x) of the angle's vector.
        transform.position += new Vector3(mDirection.y, 0, mDirection.x) * Time.deltaTime * curWeaponData.speed;
    }


    override protected void BulletFinish(bool hitted)
    {
        // Remote copies only stop here, on their own timeout or the owner's RPC, and stay active
        // until the owner's network destroy or their self delete.
        if (!mOwner.IsProcessIsMine())
        {
            isStart = false;
            return;
        }
        if (hitted == true)
        {
            MakeHitEffect(transform.position);
        }
        else
        {
            MakeHitEffect(transform.position);
        }
        isStart = false;
        DestroyBullet(0.2f, false);

        gameObject.SetActive(false);

    }

    private void MakeHitEffect(Vector3 pos)
    {
        LFEffectResourceRoot resource = LFGameManager.EffectPrefabs.CreateEffectRes("LIU/eft_character_lu_chargeray_behit", pos, Vector3.zero, mOwner.photonView.viewID, 2f);
        if (resource != null)
        {
            // The zone component is added to the spawned effect and started with the owner at the
            // finish position. A capsule collider of size 2.5 is then added, so the area attack
            // follows both hits and timeouts.
            LFWideAttackZoneLIUChargeRay lfwideattack = Util.GetOrAddComponent<LFWideAttackZoneLIUChargeRay>(resource.gameObject);
            if (lfwideattack != null)
            {                
                lfwideattack.StartEffect(mOwner, pos, true, PlayerStatus.None, 0, 0);
                lfwideattack.AddCapsuleCollider(2.5f, Vector3.zero);
            }
        }
    }

    override protected void OnHitActor(LFActor actor)
    {
        base.OnHitActor(actor);
    }

    override protected void OnHitBlock(LFTileSet tileset)
    {
        base.OnHitBlock(tileset);
    }
}
