/*
 * Base for AI process steps. The default UpdateLogic returns false, so the controller keeps
 * walking the list. Its helpers turn a planar offset into a heading angle and then drive the owner
 * through Controller.Accel to move or through OnAttack to attack.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;


public class LFAIProcessBase : LFAIBase
{
    public LFAIProcessBase() : base()
    {
    }

    public override void Init(LFActor owner)
    {
        base.Init(owner);
    }

    public virtual bool UpdateLogic(float delta)
    {
        return false;
    }

    protected bool MoveToPlayer(LFActor target)
    {
        return MoveToPosition(target.transform.position);
    }

    /// <summary>
    /// Returns true when the move is settled, meaning the owner is within 0.1 of the target or the
    /// nav-mesh ray to it is blocked. Returns false while the owner is still steering or cannot
    /// move.
    /// </summary>
    protected bool MoveToPosition(Vector3 target)
    {
        if (!mOwner.statusEffectManager.AbleMove())
            return false;

        // The height is flattened before computing the offset and casting the ray.
        target.y = 0.0f;

        Vector3 pos = getPosOffset(target);
        if (pos.magnitude <= 0.1f)
            return true;

        NavMeshHit hit;
        if(NavMesh.Raycast(mOwner.transform.position, target, out hit, -1))
        {
            return true;
        }

        // Atan2(x, z) measures degrees clockwise from +Z. An offset of (-1, 0, 0) gives -90, which
        // wraps to 270.
        float angle = Mathf.Atan2(pos.x, pos.z) * Mathf.Rad2Deg;
        if (angle < 0.0f)
            angle += 360.0f;
        
        mOwner.Controller.Accel(angle);
        return false;
    }

    /// <summary>
    /// Returns true only when OnAttack was issued. Failures return false: the owner cannot attack,
    /// the rule forbids the target, or the nav-mesh line is blocked.
    /// </summary>
    protected bool AttackToPlayer(LFActor target)
    {
        if (!mOwner.statusEffectManager.AbleAttack())
            return false;

        if (!LFGameManager.Instance.Rule.IsAttackableTarget(this.mOwner, target))
            return false;

        {
            NavMeshHit hit;
            if (NavMesh.Raycast(mOwner.transform.position, mAIData.targetPlayer.transform.position, out hit, -1))
            {
                return false;
            }
        }

        Vector3 pos = getOtherPlayerOffset(target);

        float angle = Mathf.Atan2(pos.x, pos.z) * Mathf.Rad2Deg;
        if (angle < 0.0f)
            angle += 360.0f;

        mOwner.OnAttack(angle);
        return true;
    }
}
