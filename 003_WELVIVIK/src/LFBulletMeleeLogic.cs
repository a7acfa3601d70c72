/*
 * A short melee hit check built on the bullet. Fire clears isStart and returns on processes other
 * than the owner's, so only the owner's copy starts. FireMelee then adds a box collider whose
 * depth is the given range and stores a callback that reports the result. Contact with a blocking
 * tile or an attackable actor calls OnHit and the matching handler, then the callback with the
 * object that was hit. A timeout calls the callback with nothing hit.
 */
using UnityEngine;

public class LFBulletMeleeLogic : LFBullet
{
    public delegate void BulletFinishDelegate(LFBullet bullet, Vector3 pos, bool bHited, LFActor hitplayer, LFTileSet hitblock);
    public BulletFinishDelegate bulletFinishDelegate;

    protected Vector2 mDirection;

    protected override void Fire(LFActor owner, LFWeaponData weaponData, int combo, Vector3 pos, float angle, LFActor target = null)
    {
        //하지만 파이어 되는 순간은 isStart = false;

        isStart = false;
        if (!owner.IsProcessIsMine())
        {
            return;
        }
        // base.Fire sets isStart back to true, so the owner's copy starts here.
        base.Fire(owner, weaponData, combo, pos, angle, target);

        LFEffectResourceRoot resourceRoot = GetComponent<LFEffectResourceRoot>();
        if (resourceRoot != null)
        {
            resourceRoot.ChangePosition(pos);
            resourceRoot.ChangeAngle(angle);
            mDirection = Util.DegreeToVector2(angle).normalized;
            resourceRoot.SetSelfDelete(5);
        }
    }

    /// <summary>
    /// Call this after Fire on the owner. Until then no collider is added here and no callback is
    /// stored.
    /// </summary>
    public void FireMelee(float range = 0.1f, BulletFinishDelegate finish = null)
    {
        LFEffectResourceRoot resourceRoot = GetComponent<LFEffectResourceRoot>();
        if (resourceRoot != null)
        {
            resourceRoot.AddBoxCollider(Vector3.zero, new Vector3(0.1f, LFSYSTEMCONST.mainCameraDistance, range));
        }
        bulletFinishDelegate = finish;
        if (isTestShow)
        {
            Transform trans = Util.FindDeepChild(transform, "bullet");
            if (trans)
            {
                trans.gameObject.SetActive(true);
            }
        }
    }

    private bool isTestShow;

    public override void Process()
    {
        // Returns before base.Process when not started, so remote copies never count time.
        if (isStart == false)
        {
            return;
        }

        base.Process();
        if (isStart == false)
        {
            return;
        }
        if (curWeaponData == null)
        {
            return;
        }
        transform.position += new Vector3(mDirection.y, 0, mDirection.x) * Time.deltaTime * curWeaponData.speed;
    }

    override protected void BulletFinish(bool hitted)
    {
        // Only misses report here, because hits already report from OnTriggerEnter.
        if (!hitted && bulletFinishDelegate != null)
        {
            bulletFinishDelegate(this, transform.position, false, null, null);
        }
        isStart = false;
        DestroyBullet(0.2f, false);
    }

    /// <summary>
    /// Unlike the base version, fences are not checked, and an object with a tile component never
    /// reaches the actor check.
    /// </summary>
    override protected void OnTriggerEnter(Collider other)
    {
        if (isStart == false)
        {
            return;
        }

        LFTileSet tileset = other.GetComponent<LFTileSet>();
        if (tileset)
        {
            if (!IsHitableBlockByDegree(tileset))
            {
                return;
            }

            if (tileset.IsHitBlock(blockPassLevel))
            {
                // OnHit finishes the bullet and clears isStart, so later contacts are ignored.
                OnHit(transform.position);
                OnHitBlock(tileset);
                if (bulletFinishDelegate != null)
                {
                    bulletFinishDelegate(this, transform.position, true, null, tileset);
                }
            }
        }
        else
        {
            LFActor actor = other.GetComponent<LFActor>();
            if (actor)
            {
                bool isAttackable = LFGameManager.Instance.Rule.IsAttackableTarget(mOwner, actor);
                if (isAttackable)
                {
                    OnHit(transform.position);
                    OnHitActor(actor);
                    if (bulletFinishDelegate != null)
                    {
                        bulletFinishDelegate(this, transform.position, true, actor, null);
                    }
                }
            }
        }
    }
}
