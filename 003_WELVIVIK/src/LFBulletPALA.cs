/*
 * Healer's normal shot, a bullet that flies straight like the charge shot. An actor hit only
 * spawns a hit effect and, on the owning process, adds skill charge through SkillIncByHit. Whether
 * the bullet hits or times out, BulletFinish clears isStart and hands removal to
 * LFBulletDestorier.
 */
using UnityEngine;

//치유사 배스테트 기본공격 클래스
public class LFBulletPALA : LFBullet
{
    protected Vector2 mDirection;

    protected override void Fire(LFActor owner, LFWeaponData weaponData, int combo, Vector3 pos, float angle, LFActor target = null)
    {
        // The angle may be replaced by one aimed at target before base.Fire stores it.
        angle = CheckTargetPlayerAngle(target, pos, angle);

        base.Fire(owner, weaponData, combo, pos, angle, target);

        var effectRoot = GetComponent<LFEffectResourceRoot>();

        if (effectRoot != null)
        {
            if (owner.IsProcessIsMine())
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

        transform.position +=
            new Vector3(mDirection.y, 0f, mDirection.x) *
            Time.deltaTime * curWeaponData.speed;
    }


    protected override void BulletFinish(bool hitted)
    {
        if (hitted)
        {
            isStart = false;
            GetComponent<LFBulletDestorier>().BulletFinish();
        }
        else
        {
            //유효시간이 종료되었을 때 발사체가 삭제되도록 변경함
            isStart = false;
            GetComponent<LFBulletDestorier>().BulletFinish();
        }
    }

    protected override void OnHitBlock(LFTileSet block)
    {
        base.OnHitBlock(block);
        MakeHitEffect(block.transform.position, false, null);
    }

    protected override void OnHitActor(LFActor actor)
    {
        base.OnHitActor(actor);

        MakeHitEffect(actor.transform.position, false, actor);

        if (mOwner && mOwner.IsProcessIsMine() && mOwner.skill)        
            mOwner.skill.SkillIncByHit();
    }

    /// <summary>
    /// Callers pass isrecorver false, which gives the attack hit effect at the bullet's current
    /// position. pos is used only in the heal case.
    /// </summary>
    void MakeHitEffect(Vector3 pos, bool isrecorver, LFActor target)
    {

        Vector3 orgEffectPos = isrecorver ? pos : this.transform.position;

        // Holding left shift on this machine switches to the common heal effect. Because
        // orgEffectPos was already chosen, a block hit (null target) then shows the heal effect at
        // the bullet, while an actor hit moves it to the target's center.
        if (Input.GetKey(KeyCode.LeftShift))
            isrecorver = true;
        string effectName = isrecorver ?
            "COMMON/eft_character_common_heal" :
            "PALA/eft_character_pl_attack_behit";

        if (isrecorver && target != null)
        {
            orgEffectPos = target.GetCenterTransform().position;
        }
            

        LFEffectResourceRoot hitEffect = LFGameManager.EffectPrefabs.CreateEffectRes(effectName, orgEffectPos, Vector3.zero,
        mOwner.photonView.viewID, 2f, true);
    }
}
