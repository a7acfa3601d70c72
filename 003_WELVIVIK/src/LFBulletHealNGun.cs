/*
 * Healer's charge shot, a bullet that flies straight along the fired angle. Hitting an actor heals
 * the owner by a configured share of the owner's damage and shows a heal effect on the owner;
 * block and actor hits both spawn a hit effect at the bullet. Fire sets position, angle, direction
 * and a 5 s self-delete, and Process moves the bullet each frame while isStart is set.
 */
using UnityEngine;

//치유사 배스테트 차지공격 클래스
public class LFBulletHealNGun : LFBullet
{
    protected Vector2 mDirection;

    protected override void Fire(LFActor owner, LFWeaponData weaponData, int combo, Vector3 pos, float angle, LFActor target = null)
    {
        angle = CheckTargetPlayerAngle(target, pos, angle);

        base.Fire(owner, weaponData, combo, pos, angle, target);

        var effectRoot = GetComponent<LFEffectResourceRoot>();

        if(effectRoot != null)
        {
            // Only the owning process's copy gets the hit box, whose height is the main camera
            // distance.
            if(owner.IsProcessIsMine())
                effectRoot.AddBoxCollider(Vector3.zero, new Vector3(0.4f, LFSYSTEMCONST.mainCameraDistance, 0.4f));

            effectRoot.ChangePosition(pos);
            effectRoot.ChangeAngle(angle);
            mDirection = Util.DegreeToVector2(angle).normalized;
            effectRoot.SetSelfDelete(5f);
        }

    }

    public override void Process()
    {
        base.Process();

        if (isStart == false)
            return;

        if (curWeaponData == null)
            return;

        // mDirection's y drives world x and its x drives world z. The distance per frame is speed
        // × deltaTime, e.g. 10 × 0.02 = 0.2 units.
        transform.position += 
            new Vector3(mDirection.y, 0f, mDirection.x) *
            Time.deltaTime * curWeaponData.speed;
    }

    protected override void OnHitBlock(LFTileSet block)
    {        
        base.OnHitBlock(block);

        MakeHitEffect(block.transform.position, null);        
    }

    protected override void OnHitActor(LFActor actor)
    {
        base.OnHitActor(actor);

        MakeHitEffect(actor.transform.position, actor);

        //서버에만 다르고 클라이언트에서는 같은 명령
        mOwner.OnHeal(mOwner, Mathf.RoundToInt(mOwner.GetDamage() * LFMasterData.Instance.GetConfigDataToFloat("CHARGE_HEALANDGUN_ATKRATIO_HEAL") * 0.01f));

        var self = LFGameManager.EffectPrefabs.CreateEffectRes("COMMON/eft_character_common_heal", mOwner.transform.position, Vector3.zero, mOwner.photonView.viewID, 2f, true);
        if (self && mOwner)
        {
            self.CheckAndSetEnemyEffect(mOwner);
        }
    }

    /// <summary>
    /// hitted is ignored here. The object is hidden at once and handed to DestroyBullet with a 0.2
    /// s delay.
    /// </summary>
    protected override void BulletFinish(bool hitted)
    {
        isStart = false;
        DestroyBullet(0.2f, false);

        gameObject.SetActive(false);
    }

    void MakeHitEffect(Vector3 pos, LFActor target)
    {                
        Vector3 orgEffectPos = this.transform.position;

        string effectName = "PALA/eft_character_pl_healandgun_behit";

        LFEffectResourceRoot hitEffect = LFGameManager.EffectPrefabs.CreateEffectRes(effectName, orgEffectPos, Vector3.zero,
                mOwner.photonView.viewID, 2f, true);
    }
}
