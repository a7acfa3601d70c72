/*
 * Shaman's charge shot, a straight-flying bullet with a 1 × 1 hit box that ends after maxDistance
 * / speed seconds or on a hit. Whichever way it ends, the owning process spawns a big flame effect
 * carrying an LFWideAttackZonePOPOCombo3 zone, and the bullet is destroyed after 0.2 s.
 */
using UnityEngine;

//주술사 포포트 차지공격 클래스
public class LFBulletPOPO3 : LFBullet
{
    protected LFEffectResourceRoot effectRoot;

    protected float fireAngle;
    protected Vector2 mDirection;
    protected LFActor targetPlayer;

    protected override void Fire(LFActor owner, LFWeaponData weaponData, int combo, Vector3 pos, float angle, LFActor target = null)
    {
        base.Fire(owner, weaponData, combo, pos, angle, target);

        // This is set after base.Fire, so it replaces whatever the base assigned; the normal
        // shaman shot uses 0.
        blockPassLevel = 2;

        fireAngle = 0f;

        var effectRoot = GetComponent<LFEffectResourceRoot>();

        if (effectRoot != null)
        {
            if (owner.IsProcessIsMine())
                effectRoot.AddBoxCollider(Vector3.zero, new Vector3(1f, LFSYSTEMCONST.mainCameraDistance, 1f));

            effectRoot.ChangePosition(pos);
            effectRoot.ChangeAngle(angle);

            fireAngle = angle;
            mDirection = Util.DegreeToVector2(angle).normalized;
            effectRoot.SetSelfDelete(5f);
        }
        
        bulletDuration = curWeaponData.maxDistance / curWeaponData.speed; ;
        curDuration = 0f;

        this.effectRoot = effectRoot;
        this.targetPlayer = target;
    }

    public override void Process()
    {
        if (isStart == false)
            return;

        if (curWeaponData == null)
            return;

        base.Process();

        transform.position +=
            new Vector3(mDirection.y, 0f, mDirection.x) *
            Time.deltaTime * curWeaponData.speed;
    }

    
    /// <summary>
    /// hitted is ignored, so a timeout triggers the same explosion as a hit.
    /// </summary>
    protected override void BulletFinish(bool hitted)
    {
        isStart = false;

        if(mOwner.IsProcessIsMine())
            MakeHitEffect(this.transform.position);
        DestroyBullet(0.2f, false);
    }
    

	void MakeHitEffect(Vector3 pos)
	{
        Vector3 orgEffectPos = this.transform.position;

        string effectName = "POPO/eft_character_pp_bigflame_behit";
        var self = LFGameManager.EffectPrefabs.CreateEffectRes(effectName, orgEffectPos, Vector3.zero,
                mOwner.photonView.viewID, 2f, true);

        if (self != null)
        {
            // GetOrAddComponent reuses a zone already on the effect object. The zone starts at the
            // bullet position with PlayerStatus.None, zero duration and zero damage arguments, and
            // gets a capsule collider of size 2.
            LFWideAttackZonePOPOCombo3 zone = Util.GetOrAddComponent<LFWideAttackZonePOPOCombo3>(self.gameObject);

            if (zone != null)
            {
                zone.StartEffect(mOwner, pos, true, PlayerStatus.None, 0f, 0);
                zone.AddCapsuleCollider(2f, Vector3.zero);
            }
        }
	}
}
