/*
 * Drives a straight-flying bullet. On the owner's own process it gets a thin box hit collider, and
 * when it ends it leaves a hit effect that carries an LFWideAttackZoneBDCombo area attack. Fire
 * places and aims the effect root and stores the heading. Process moves the bullet each frame by
 * weapon speed. BulletFinish stops the bullet and hides it before the delayed destroy.
 */
using UnityEngine;

public class LFBulletBD : LFBullet
{
    protected Vector2 mDirection;
   
    protected override void Fire(LFActor owner, LFWeaponData weaponData, int combo, Vector3 pos, float angle, LFActor target = null)
    {
        base.Fire(owner, weaponData, combo, pos, angle, target);

        var effect = GetComponent<LFEffectResourceRoot>();
        if(effect != null)
        {
            if(owner.IsProcessIsMine())
            {
                // Only the owner's process gets a collider; on other clients the bullet is only
                // visual.
                effect.AddBoxCollider(Vector3.zero, new Vector3(0.2f, LFSYSTEMCONST.mainCameraDistance, 0.4f));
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

        // The 2D heading's y drives world X and its x drives world Z; e.g. speed 10 at 60 fps
        // moves about 0.17 units per frame.
        transform.position += new Vector3(mDirection.y, 0f, mDirection.x) * Time.deltaTime * curWeaponData.speed;
    }

    protected override void BulletFinish(bool hitted)
    {
        isStart = false;

        if(mOwner.IsProcessIsMine())
        {
            MakeHitEffect(transform.position);
        }
        DestroyBullet(0.2f);

        //For local sync
        gameObject.SetActive(false);
    }

    private void MakeHitEffect(Vector3 pos)
    {
        var effect = LFGameManager.EffectPrefabs.CreateEffectRes("BD/BD_BulletHit01", pos, Vector3.zero, mOwner.photonView.viewID, 1f, true);
        if(effect != null)
        {
            var wideAttack = effect.gameObject.AddComponent<LFWideAttackZoneBDCombo>();
            if(wideAttack != null)
            {
                wideAttack.StartEffect(mOwner, pos, true, PlayerStatus.None, 0f, 0);
            }
        }
    }
}
