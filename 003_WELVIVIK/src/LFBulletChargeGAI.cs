/*
 * Fires a charged projectile on one of three parallel lanes chosen by networkParam, moves it
 * straight ahead at weapon speed and limits its life to a 6-unit run. Fire sets the heading,
 * lifetime, lane offset, collider and the tilt of any rotateRoots children, and Process moves it.
 * OnHit and BulletFinish stop it and spawn hit or miss effects; the miss effect appears only on
 * the owner's process.
 */
using UnityEngine;

public class LFBulletChargeGAI : LFBullet
{
    private Vector2 mDirection;

    private float spawnTime;

    private float startAngle;

    private float speed;

    public GameObject[] rotateRoots;
   
    protected override void Fire(LFActor owner, LFWeaponData weaponData, int combo, Vector3 pos, float angle, LFActor target = null)
    {
        base.Fire(owner, weaponData, combo, pos, angle, target);

        mDirection = Util.DegreeToVector2(angle).normalized;

        spawnTime = Time.time;
        startAngle = angle;


        var calAngle = new Vector3();        
        // Lifetime is the time needed to cover 6 units; e.g. speed 12 gives 0.5 seconds.
        bulletDuration = 6f / curWeaponData.speed;

        var effect = GetComponent<LFEffectResourceRoot>();
        if(effect != null)
        {
            effect.ChangeAngle(angle);
            mDirection = Util.DegreeToVector2(angle).normalized;

            // Lane 0 offsets the spawn one unit toward the heading turned -90 degrees, lane 1
            // keeps it centred and lane 2 offsets one unit toward +90. Any other value leaves
            // calAngle at zero, so the effect is moved to the world origin.
            var lane = (int)networkParam;
            if(mOwner.IsProcessIsMine())
                effect.AddCapsuleCollider(0.5f);
            
            switch (lane)
            {
                case 0:
                    angle -= 90;
                    var dir = Util.DegreeToVector2(angle).normalized;
                    var sd = Util.DegreeToVector2(startAngle).normalized;
                    calAngle = transform.position + new Vector3(dir.y, 0f, dir.x);
                    break;

                case 1:
                    sd = Util.DegreeToVector2(startAngle).normalized;
                    calAngle = transform.position;
                    break;

                case 2:
                    angle += 90;
                    dir = Util.DegreeToVector2(angle).normalized;
                    sd = Util.DegreeToVector2(startAngle).normalized;
                    calAngle = transform.position + new Vector3(dir.y, 0f, dir.x);
                    break;
            }

            effect.ChangePosition(calAngle);
        }

        if(rotateRoots != null && rotateRoots.Length > 0)
        {
            // Each root gets a fixed 60-degree world X tilt, and its children take the bullet's
            // world rotation turned a further 90 degrees about Y.
            var tangle = transform.eulerAngles;
            tangle.y += 90;
            for(int i = 0; i < rotateRoots.Length; i++)
            {
                rotateRoots[i].transform.eulerAngles = new Vector3(60f, 0f, 0f);
                for(int j = 0; j < rotateRoots[i].transform.GetChildCount(); j++)
                {
                    var child = rotateRoots[i].transform.GetChild(j);
                    if(child != null)
                    {
                        child.transform.localEulerAngles = tangle;
                    }

                }
            }
        }
    }

    public override void Process()
    {
        base.Process();

        if (!isStart) return;
       
        if (curWeaponData == null) return;
        
        transform.position += new Vector3(mDirection.y, 0f, mDirection.x) * Time.deltaTime * curWeaponData.speed;

    }

    protected override void BulletFinish(bool hitted)
    {
        isStart = false;
        // Needs an LFBulletDestorier on the same object; without one GetComponent returns null and
        // this call throws.
        GetComponent<LFBulletDestorier>().BulletFinish();
        if(mOwner.IsProcessIsMine())
            LFGameManager.EffectPrefabs.CreateEffectRes("GUY/eft_character_gi_phantommiss_behit", transform.position, Vector3.zero, mOwner.photonView.viewID, 0.2f, true);
    }

    public override void OnHit(Vector3 pos)
    {
        base.OnHit(pos);
        isStart = false;
        LFEffectResourceRoot effect = LFGameManager.EffectPrefabs.CreateEffectRes("COMMON/eft_character_common_behit", pos, Vector3.zero, mOwner.photonView.viewID, 2f, true);
    }
}
