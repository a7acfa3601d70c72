/*
 * Sends a thrust projectile 5 units out along a curve and back to its owner along a second curve,
 * hitting each actor and block at most once per throw. Fire builds the outgoing cubic Bezier and
 * resets the hit lists and smoke. Process advances time and calls MoveForward until the duration
 * passes. OnReachDest then rebuilds the curve toward the owner, and MoveBack follows it until
 * OnReachFinish ends the bullet. Hitting any actor swaps the smoke visual and grants the owner
 * Fever at the end.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LFBulletPhantomThrust : LFBullet
{
    private Vector2 mDirection;

    private Vector3 dest;
    private float distance;

    private Vector3 curvePoint1;
    private Vector3 curvePoint2;

    private float deltaTime;

    private float totalDuration;

    private bool reachDest;

    private bool bulletFinish;

    private float startCurveDirAngle;

    private GameObject normalSmoke;

    private GameObject hitSmoke;

    public List<LFActor> hitActors = new List<LFActor>();
    public List<LFTileSet> hitBlocks = new List<LFTileSet>();

    private bool hitEnemy;

    protected override void Fire(LFActor owner, LFWeaponData weaponData, int combo, Vector3 pos, float angle, LFActor target = null)
    {
        base.Fire(owner, weaponData, combo, pos, angle, target);

        hitActors.Clear();
        hitBlocks.Clear();

        deltaTime = 0f;
        mDirection = Util.DegreeToVector2(angle).normalized;
        startCurveDirAngle = angle + 90;
        var dir = Util.DegreeToVector2(startCurveDirAngle).normalized;

        startPos.y = 0f;
        distance = 5f;
        // Both legs use this duration; e.g. speed 10 gives 0.5 seconds out and 0.5 seconds back.
        totalDuration = distance / weaponData.speed;

        dest = startPos + new Vector3(mDirection.y, 0f, mDirection.x) * distance;
        // The bend sits 4 units ahead (0.8 of 5) and 1.5 units to the heading's +90 side; with
        // both control points equal, the arc leans that way.
        curvePoint1 = startPos + new Vector3(mDirection.y, 0f, mDirection.x) * distance * 0.8f + new Vector3(dir.y, 0f, dir.x) * 1.5f;

        curvePoint2 = curvePoint1;
        reachDest = false;

        bulletFinish = false;

        hitEnemy = false;

        // The smoke children are looked up only when not already cached.
        if(!normalSmoke)
        {
            normalSmoke = transform.Find("Mid/smoke_1").gameObject;
        }
        if(!hitSmoke)
        {
            hitSmoke = transform.Find("Mid/smoke_2").gameObject;
        }
        hitSmoke.SetActive(false);
        normalSmoke.SetActive(true);
    }

    private void MoveForward()
    {
        var t = deltaTime / totalDuration;

        if(t > 1f)
        {
            OnReachDest();
            return;
        }

        transform.position = CalculateCubicBezierPoint(t, startPos, curvePoint1, curvePoint2, dest);
    }

    private void OnReachDest()
    {
        reachDest = true;

        // The return leg starts wherever the bullet is now. Its end is read from the owner's live
        // position each frame in MoveBack, so the bullet follows a moving owner.
        startPos = transform.position;

        Vector2 sourcePos = new Vector2(mOwner.transform.position.x, mOwner.transform.position.z);
        Vector2 currentPos = new Vector2(transform.position.x, transform.position.z);
        Vector3 dir = (sourcePos - currentPos).normalized;

        //back
        Vector2 dir2 = Util.DegreeToVector2(startCurveDirAngle + 180).normalized;

        deltaTime = 0f;
        curvePoint1 = startPos + new Vector3(dir.x, 0f, dir.z) * distance * 0.2f + new Vector3(dir2.y, 0f, dir2.x) * 2f;

        curvePoint2 = curvePoint1;
    }

    private void MoveBack()
    {
        var t = deltaTime / totalDuration;

        if(t > 1f)
        {
            OnReachFinish();
            return;
        }

        transform.position = CalculateCubicBezierPoint(t, startPos, curvePoint1, curvePoint2, mOwner.transform.position);
    }

    private void OnReachFinish()
    {
        bulletFinish = true;
        GetComponent<LFBulletDestorier>().BulletFinish();
        if(hitEnemy)
        {
            mOwner.statusEffectManager.GetEffect(PlayerEffect.Fever, LFMasterData.Instance.GetConfigDataToFloat("BF_FEVER_REMAIN_TIME"));
        }
    }

    public override void Process()
    {
        // curWeaponData and isStart are tested before base.Process, so base.Process does not run
        // while the bullet is stopped.
        if (curWeaponData == null) return;


        if (!isStart) return;

        base.Process();

        deltaTime += Time.deltaTime;

        if(reachDest && !bulletFinish)
        {
            MoveBack();
        }
        else
        {
            MoveForward();
        }
    }

    private Vector3 CalculateCubicBezierPoint(float t, Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3)
    {
        // Cubic Bezier with uu = 1 - t; e.g. t = 0.5 gives weights 0.125, 0.375, 0.375 and 0.125
        // for p0 to p3.
        float uu = 1 - t;
        float tt = t * t;

        float uuuu = uu * uu;
        float uuu = uuuu * uu;
        float ttt = tt * t;

        Vector3 p = uuu * p0;
        p = p + (3 * uuuu * t * p1);
        p = p + (3 * uu * tt * p2);
        p = p + (ttt * p3);

        return p;
    }

    protected override void OnHitActor(LFActor actor)
    {
        // Each actor is handled once per throw, so the outward and return passes never hit it
        // twice; Fire clears the lists.
        if(hitActors.Contains(actor))
        {
            return;
        }
        base.OnHitActor(actor);
        hitEnemy = true;

        normalSmoke.SetActive(false);
        hitSmoke.SetActive(true);

        hitActors.Add(actor);


        var effect = LFGameManager.EffectPrefabs.CreateEffectRes("GUY/eft_character_gi_phantomthrust_behit", actor.transform.position, Vector3.zero, mOwner.photonView.viewID, 2f, true);
    }

    protected override void OnHitBlock(LFTileSet tileset)
    {
        if(hitBlocks.Contains(tileset))
        {
            return;
        }
        base.OnHitBlock(tileset);
        hitBlocks.Add(tileset);

        var effect = LFGameManager.EffectPrefabs.CreateEffectRes("GUY/eft_character_gi_phantomthrust_behit", tileset.transform.position, Vector3.zero, mOwner.photonView.viewID, 2f, true);
    }

    /// <summary>
    /// Left empty; this bullet ends through OnReachFinish instead.
    /// </summary>
    protected override void BulletFinish (bool hitted)
    {
        // do nothing
    }
}
