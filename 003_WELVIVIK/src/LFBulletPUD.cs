/*
 * Throws an NPC projectile along a curved arc to a target's ground position. It uses the
 * navigation mesh to decide whether that spot is reachable or must be pulled back to a blocking
 * edge. Fire needs a target and computes the destination, arc control point and flight time.
 * Process advances a quadratic Bezier over that time. On the owner's process, BulletFinish spawns
 * an impact effect with an area attack built from the weapon's data, then hides the bullet.
 */
using Photon;
using UnityEngine;
using UnityEngine.AI;

public class LFBulletPUD : LFBullet
{
    protected Vector2 mDirection;
   
    private Vector3 dest;

    private Vector3 curvePoint;

    private float deltaTime;

    private float curveSize = 3f;

    public override void Fire(LFWeaponBase weapon, int combo, Vector3 pos, float angle, LFActor target = null)
    {
        // Without a target nothing is initialised, not even base.Fire.
        if (target == null)
            return;

        base.Fire(weapon, combo, pos, angle, target);

        dest = target.transform.position;
        dest.y = 0f;

        var check = CheckGoal(pos, dest);                
        if (check)
        {
            // A reachable, unobstructed goal sets blockPassLevel to 3; other goals are instead
            // clamped to the navmesh.
            blockPassLevel = 3;
        }
        else
        {
            dest = GetNewGoal(pos, dest);
            dest.y = pos.y;
        }

        var temp = dest - pos;
        temp.y = 0;

        // The arc bulges 3 units toward world +Z from the midpoint, whatever the throw direction.
        curvePoint = (dest + startPos) * 0.5f + Vector3.forward * curveSize;
        
        deltaTime = 0f;

        // Flight time uses flat distance; e.g. 8 units at speed 4 takes 2 seconds.
        bulletDuration = temp.magnitude / curWeaponData.speed;
    }

    private bool CheckGoal(Vector3 sour, Vector3 dest)
    {
        dest.y = 0;
        sour.y = 0;

        NavMeshPath path = new NavMeshPath();
        if (NavMesh.CalculatePath(sour, dest, NavMesh.AllAreas, path) == false)
        {
            return false;
        }
        else
        {
            NavMeshHit hit;

            // Casting from the goal back toward the source: a navmesh edge within 1 unit of the
            // goal marks the goal unusable.
            if (NavMesh.Raycast(dest, sour, out hit, NavMesh.AllAreas))
            {
                Vector3 tarPos = new Vector3(hit.position.x, 0f, hit.position.z);
                if ((tarPos - dest).magnitude <= 1f)
                    return false;
            }
        }        

        return true;
    }

    private Vector3 GetNewGoal(Vector3 sour, Vector3 desc)
    {
        dest.y = 0;
        sour.y = 0;
        NavMeshHit hit;
        if (NavMesh.Raycast(sour, dest, out hit, NavMesh.AllAreas))
        {
            return hit.position;
        }

        return dest;
    }

    public override void Process()
    {
        base.Process();

        if (!isStart) return;
        
        deltaTime += Time.deltaTime;

        // Once the duration has passed, Move is no longer called, so the bullet rests at its last
        // point.
        if (deltaTime < bulletDuration)
        {
            Move();
        }
    }

    private void Move()
    {
        // Nested lerps form a quadratic Bezier; at t = 0.5 the point is a quarter start, half
        // control point and a quarter destination.
        var t = deltaTime / bulletDuration;

        var p0 = Vector3.Lerp(startPos, curvePoint, t);
        var p1 = Vector3.Lerp(curvePoint, dest, t);
        
        transform.position = Vector3.Lerp(p0, p1, t);
    }
    
    protected override void BulletFinish(bool hitted)
    {
        if(mOwner.IsProcessIsMine())
        {
            if (hitted)
            {
                MakeHitEffect(transform.position);
            }
            else
            {
                MakeEndEffect(transform.position);
            }
        }

        isStart = false;
        DestroyBullet(0.2f);

        //For local sync
        gameObject.SetActive(false);
    }

    private void MakeHitEffect(Vector3 pos)
    {
        // -1 is passed as the skiller id when the owner or its photon view is missing.
        int skillerID = -1;
        if(mOwner != null && mOwner.photonView != null)
        {
            skillerID = mOwner.photonView.viewID;
        }

        LFEffectResourceRoot effect = LFGameManager.EffectPrefabs.CreateEffectRes("NPC/eft_character_pu_doctor_attack_behit", pos, Vector3.zero, skillerID, 2f, true);
        LFWideAttackZonePUD zone = effect.gameObject.GetOrAddComponent<LFWideAttackZonePUD>();
        if (zone)
        {
            LFWeaponData data = weaponBase.GetWeaponData();
            zone.StartEffect(mOwner, pos, true, data.ccType, data.ccDuring, data.baseDamage);
            zone.AddBoxCollider(Vector3.zero, new Vector3(4f, LFSYSTEMCONST.mainCameraDistance, 4f));
        }
    }

    private void MakeEndEffect(Vector3 pos)
    {
        int skillerID = -1;
        if(mOwner != null && mOwner.photonView != null)
        {
            skillerID = mOwner.photonView.viewID;
        }

        LFEffectResourceRoot effect = LFGameManager.EffectPrefabs.CreateEffectRes("NPC/eft_character_pu_doctor_attack_behit", pos, Vector3.zero, skillerID, 2f, true);
        LFWideAttackZonePUD zone = effect.gameObject.GetOrAddComponent<LFWideAttackZonePUD>();
        if (zone)
        {
            LFWeaponData data = weaponBase.GetWeaponData();
            zone.StartEffect(mOwner, pos, true, data.ccType, data.ccDuring, data.baseDamage);
            zone.AddBoxCollider(Vector3.zero, new Vector3(4f, LFSYSTEMCONST.mainCameraDistance, 4f));
        }
    }

}
