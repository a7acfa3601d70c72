/*
 * A straight shot that hands off to LFBulletDestorier when it finishes, instead of hiding itself,
 * so its visuals wind down before the owner destroys it. Each actor or tile hit spawns a common
 * hit effect after the base damage and finish. Each actor hit on the owner's process charges the
 * skill, whatever the combo.
 */
using UnityEngine;

public class LFBulletLK : LFBullet
{
    private Vector3 mDirection;

    protected override void Fire(LFActor owner, LFWeaponData weaponData, int combo, Vector3 pos, float angle, LFActor target = null)
    {
        base.Fire(owner, weaponData, combo, pos, angle, target);

        LFEffectResourceRoot resourceRoot = GetComponent<LFEffectResourceRoot>();
        if (resourceRoot != null)
        {
            if (owner.IsProcessIsMine())
            {
                // This collider is wider than the 0.2 by 0.2 box of the other straight shots.
                resourceRoot.AddBoxCollider(Vector3.zero, new Vector3(0.5f, LFSYSTEMCONST.mainCameraDistance, 0.5f));
            }
            mDirection = Util.DegreeToVector2(angle).normalized;
            resourceRoot.ChangePosition(pos);
            resourceRoot.ChangeAngle(angle);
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
        transform.position += new Vector3(mDirection.y, 0, mDirection.x) * Time.deltaTime * curWeaponData.speed;
    }

    override protected void OnHitActor(LFActor actor)
    {
        base.OnHitActor(actor);

        LFEffectResourceRoot resource = LFGameManager.EffectPrefabs.CreateEffectRes("COMMON/eft_character_common_behit", actor.transform.position, Vector3.zero, mOwner.photonView.viewID, 2f);

        // Unlike LFBulletLIU, there is no combo check here.
        if (mOwner && mOwner.IsProcessIsMine() && mOwner.skill)
        {
            mOwner.skill.SkillIncByHit(1.0f);
        }
    }

    override protected void OnHitBlock(LFTileSet tileset)
    {
        base.OnHitBlock(tileset);
        LFEffectResourceRoot resource = LFGameManager.EffectPrefabs.CreateEffectRes("COMMON/eft_character_common_behit", tileset.transform.position, Vector3.zero, mOwner.photonView.viewID, 2f);
    }

    override protected void BulletFinish(bool hitted)
    {
        isStart = false;
        // Needs an LFBulletDestorier on the same object. The object stays active, so that
        // component's Update can run its wind-down.
        GetComponent<LFBulletDestorier>().BulletFinish();
    }
}
