/*
 * A lobbed mine shot that flies along a curve from its start to a landing point received as
 * networkParam, and installs a waiting attack zone where it lands. GetEndPosition is a helper that
 * computes such a point. It limits the target to moveDistance on the ground, checks it against the
 * NavMesh, and pulls it back to where a NavMesh ray is blocked when the check fails. Process moves
 * the shot before counting time. The finish spawns the install effect and zone on the owner's
 * process.
 */
using UnityEngine;
using UnityEngine.AI;



public class LFBulletLKCharge : LFBullet
{
    public static float moveDistance = 6f;

    private Vector3 destPosition;

    private Vector3 curvePoint;
    private float curveSize = 3f;

    private float totalDuration = 1.0f;
    private float deltaTime;


    public static Vector3 GetEndPosition(Vector3 pos, Vector3 target)
    {
        //우선 직선거리로 만들어냄.
        Vector3 goal = target - pos;
        goal.y = 0;
        float dis = LFBulletLKCharge.moveDistance;
        // Compares squared lengths. For example, a target 10 units away is cut to 6 units in the
        // same direction.
        if (goal.sqrMagnitude > dis * dis)
        {
            goal = goal.normalized * dis;
        }
        goal = goal + pos;
        if (!LFBulletLKCharge.CheckGoal(pos, goal))
        {
            goal = LFBulletLKCharge.GetNewGoal(pos, goal);
        }
        // Puts the result back at the launch height, because the NavMesh point may have another
        // height.
        goal.y = pos.y;
        return goal;
    }

    protected override void Fire(LFActor owner, LFWeaponData weaponData, int combo, Vector3 pos, float angle, LFActor target = null)
    {
        base.Fire(owner, weaponData, combo, pos, angle, target);
        LFEffectResourceRoot resourceRoot = GetComponent<LFEffectResourceRoot>();
        if (resourceRoot != null)
        {
            resourceRoot.ChangePosition(pos);
            resourceRoot.ChangeAngle(angle);
            // networkParam must hold a boxed Vector3 here, or the cast throws.
            destPosition = (Vector3)(networkParam);
            Debug.LogWarning("lonky :" + destPosition + ":" + startPos);
            resourceRoot.SetSelfDelete(5);
            if (LFDataManager.systemInfo.enableInverse && LFGameManager.Instance.isInverseView)
            {
                // The control point sits 3 units from the midpoint: toward Vector3.back when the
                // inverse view is on, otherwise toward Vector3.forward.
                curvePoint = (destPosition + startPos) * 0.5f + Vector3.back * curveSize;
            }
            else
            {
                curvePoint = (destPosition + startPos) * 0.5f + Vector3.forward * curveSize;
            }
            Debug.LogWarning("lonky :" + destPosition + ":" + startPos + ":" + curvePoint);
            bulletDuration = curWeaponData.maxDistance / curWeaponData.speed;
            // Used by IsHitBlock in OnTriggerEnter instead of the default 0.
            blockPassLevel = 3;
        }
    }

    /// <summary>
    /// Returns false when no NavMesh path exists, or when a NavMesh raycast from the goal back to
    /// the source stops within 1 unit of the goal.
    /// </summary>
    public static bool CheckGoal(Vector3 sour, Vector3 dest)
    {
        dest.y = 0;
        sour.y = 0;
        NavMeshHit hit;
        NavMeshPath navMeshPath = new NavMeshPath();

        if (!UnityEngine.AI.NavMesh.CalculatePath(sour, dest, UnityEngine.AI.NavMesh.AllAreas, navMeshPath))
        {
            return false;
        }

        if (UnityEngine.AI.NavMesh.Raycast(dest, sour, out hit, UnityEngine.AI.NavMesh.AllAreas))
        {
            Vector3 pos = new Vector3(hit.position.x, 0, hit.position.z);
            if ((pos - dest).magnitude <= 1)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Returns the point where a NavMesh ray from the source toward the goal is blocked, or the
    /// goal at height 0 when the ray is clear.
    /// </summary>
    public static Vector3 GetNewGoal(Vector3 sour, Vector3 desc)
    {
        desc.y = 0;
        sour.y = 0;

        NavMeshHit hit;
        if (UnityEngine.AI.NavMesh.Raycast(sour, desc, out hit, UnityEngine.AI.NavMesh.AllAreas))
        {
            return hit.position;
        }
        return desc;
    }

    public override void Process()
    {
        if (GetOwner() == null)
        {
            return;
        }
        if (gameObject.activeSelf == false)
        {
            return;
        }
        Move();
        base.Process();
    }

    private void Move()
    {
        // t runs from 0 to 1 over the lifetime, and the nested lerps trace a quadratic Bezier. At
        // t 0.5 the point is a quarter of the start, half of curvePoint and a quarter of the
        // destination.
        float t = curDuration / bulletDuration;
        Vector3 a = Vector3.Lerp(startPos, curvePoint, t);
        Vector3 b = Vector3.Lerp(curvePoint, destPosition, t);
        transform.position = Vector3.Lerp(a, b, t);
    }

    /// <summary>
    /// Empty, so touching an actor neither damages nor finishes the shot.
    /// </summary>
    override protected void OnHitActor(LFActor actor)
    {
        
    }
    
    override protected void BulletFinish(bool hitted)
    {
        Vector3 pos = transform.position;
        pos.y = 0.1f;
        // The install effect lasts for the configured install time plus one second.
        float duration = LFMasterData.Instance.GetConfigDataToFloat("CHARGE_MINELAUNCHER_MINE_INSTALL_TIME");
        if (mOwner.IsProcessIsMine())
        {
            LFEffectResourceRoot resource = LFGameManager.EffectPrefabs.CreateEffectRes("LONKY/eft_character_lk_minelauncher_install", pos, Vector3.zero, mOwner.photonView.viewID, duration+1f);
            if (resource != null)
            {
                LFWideAttackZoneLONKYChargeWait lfwideattack = Util.GetOrAddComponent<LFWideAttackZoneLONKYChargeWait>(resource.gameObject);
                if (lfwideattack)
                {
                    lfwideattack.StartEffect(mOwner, pos, true, PlayerStatus.None, 0, 0);
                }
                resource.CheckAndSetEnemyEffect(mOwner);
            }
        }

        gameObject.SetActive(false);
        isStart = false;

        DestroyBullet(0.2f, false);
    }

  
}
