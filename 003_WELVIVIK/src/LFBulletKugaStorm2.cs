/*
 * A storm attack whose own object stays where it was fired, while a separate collider object moves
 * along the firing direction. It damages and slows actors and damages tiles without ending. Fire
 * places the effect and sets the moving particles' speed and lifetime from the weapon data. On the
 * owner's process it also builds a fresh box collider object, which Process moves each frame. Each
 * actor or tile hit spawns a common hit effect. Only a fence contact or the timeout ends the
 * bullet, which then destroys or hides itself.
 */
using UnityEngine;

public class LFBulletKugaStorm2 : LFBullet
{
    protected Vector2 mDirection;

    public ParticleSystem[] moveParticles;
    public ParticleSystem[] topParticles;

    protected GameObject collisionObj;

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

        for (int i = 0; i < moveParticles.Length; i++)
        {
            // Particles move at the weapon speed for the bullet's lifetime, so they cover
            // maxDistance. For example, speed 10 and maxDistance 8 give a lifetime of 0.8 s and 8
            // units of travel.
            moveParticles[i].startSpeed = curWeaponData.speed;
            moveParticles[i].startLifetime = bulletDuration;
        }

        // A collider object left from an earlier Fire on this object is destroyed before a new one
        // is made.
        if (collisionObj != null)
        {
            Destroy(collisionObj, 0.1f);
        }

        collisionObj = null;
        if (owner.IsProcessIsMine())
        {
            LFColliderCallBack collBack = LFColliderCallBack.CreateBoxColliderObj(gameObject, Vector3.zero, new Vector3(0.2f, LFSYSTEMCONST.mainCameraDistance, 0.2f));
            if (collBack != null)
            {
                collisionObj = collBack.gameObject;
            }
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
        if(collisionObj != null)
        {
            // The angle's vector is applied as (y, 0, x) on the ground plane, the same mapping the
            // straight bullets use for their own movement.
            collisionObj.transform.position += new Vector3(mDirection.y, 0, mDirection.x) * Time.deltaTime * curWeaponData.speed;
        }
    }

    protected override void OnHitActor(LFActor actor)
    {
        // Unlike the base, this does not call OnHit, so the storm keeps going after hitting an
        // actor.
        actor.OnHit(mOwner, curWeaponData);
        MakeHitEffect(actor.transform.position);

        DeBuff(actor);
    }

    void DeBuff(LFActor actor)
    {
        if(actor)
        {
            // The slow's duration comes from master config and is applied with the owner as its
            // source.
            float duration = LFMasterData.Instance.GetConfigDataToFloat("BF_SLOW_REMAIN_TIME");
            actor.SetPlayerEffect(mOwner, PlayerEffect.Slow, duration);
        }
    }

    protected override void OnHitBlock(LFTileSet tileset)
    {
        int damage = curWeaponData.baseDamage;
        mOwner.statusEffectManager.GetAttackerDamage(ref damage);
        tileset.OnHitedBlock(damage, mOwner);

        MakeHitEffect(tileset.transform.position);
    }

    protected override void OnHitBlock(LFMapFenceItem fenceItem)
    {
        OnHit(transform.position);
    }

    /// <summary>
    /// Clears isStart first, so a later BulletFinishRPC is ignored.
    /// </summary>
    protected override void BulletFinish(bool hitted)
    {
        isStart = false;
        DestroyBullet(0.2f);
        gameObject.SetActive(false);
    }

    private void MakeHitEffect(Vector3 pos)
    {
        LFEffectResourceRoot resource = LFGameManager.EffectPrefabs.CreateEffectRes("COMMON/eft_character_common_behit", pos, Vector3.zero, mOwner.photonView.viewID, 2f);
    }
}
