/*
 * Shared helper base for AI behaviours. Init stores the owner and pulls its LFAIPlayerData from
 * the controller class that matches the actor type. Every helper measures from the owner's
 * transform, so Init must run first. Offsets have y zeroed, so height never counts. Movement
 * helpers turn headings into ground offsets, probe eight headings for a reachable spot outside
 * warning areas, pick story-mode destinations and read navmesh path corners.
 */
using UnityEngine;
using System.Collections.Generic;

public class LFAIBase
{
    //T 오너 객체
    protected LFActor mOwner;

    /// <summary>
    /// Blackboard shared with the owner's controller; it is left unset when the actor type matches
    /// no case in Init.
    /// </summary>
    protected LFAIPlayerData mAIData;

    public LFAIBase()
    {
        
    }

    public virtual void Init(LFActor owner)
    {
        mOwner = owner;

        // Each actor type keeps its AI data on a different controller class, so the cast is chosen
        // by type before aiData is read.
        switch (owner.type)
        {
            case ActorType.Player:
                {
                    LFAIController controller = owner.Controller as LFAIController;
                    mAIData = controller.aiData;
                }
                break;
            case ActorType.Npc:
                {
                    LFNpcAIController controller = owner.Controller as LFNpcAIController;
                    mAIData = controller.aiData;
                }
                break;
            case ActorType.Boss:
                {
                    LFBossController controller = owner.Controller as LFBossController;
                    mAIData = controller.aiData;
                }
                break;
        }
    }

    protected float getOtherPlayerDist(LFActor other)
    {
        return getOtherPlayerOffset(other).magnitude;
    }

    protected Vector3 getOtherPlayerOffset(LFActor other)
    {
        Vector3 offsetvector = other.transform.position - mOwner.transform.position;
        // Zeroing y keeps every distance helper on the ground plane.
        offsetvector.y = 0;

        return offsetvector;
    }

    protected float getPosDist(Vector3 pos)
    {
        return getPosOffset(pos).magnitude;
    }

    protected Vector3 getPosOffset(Vector3 pos)
    {
        Vector3 offsetvector = pos - mOwner.transform.position;
        offsetvector.y = 0;

        return offsetvector;
    }

    /// <summary>
    /// Shifts the heading by -90 and converts it with Util.DegreeToVector2, mapping the 2D y onto
    /// negative z. The result is scaled to length offset and always has y of zero.
    /// </summary>
    protected Vector3 GetOffsetPosByDir(float dir, float offset)
    {
        Vector2 v2pos = Util.DegreeToVector2(dir - 90);
        return new Vector3(v2pos.x, 0, -v2pos.y).normalized * offset;
    }

    protected Vector3 GetNextMovePos(Vector3 pos, float angle, float radius, bool checkblock = true, bool checkwarning = true)
    {
        float[] degreeList = new float[] { 0f, -45f, 45f, -90f, 90f, -135f, 135f, 180 };

        // A random sign mirrors the probe list so either side may be tried first; with angle 30
        // and sign -1, the order starts 30, 75, -15, 120.
        float rightLeft = Random.Range(0, 2) == 0 ? 1 : -1;

        bool find = false;
        Vector3 pos2 = Vector3.zero;

        for (int i = 0; i < degreeList.Length; i++)
        {
            Vector3 offsetpos2 = GetOffsetPosByDir(angle + (degreeList[i] * rightLeft), radius);

            if (checkwarning && LFGameManager.Instance.curMap != null && LFGameManager.Instance.curMap.IsInWarningArea(pos + offsetpos2, radius))
            {
                continue;
            }

            // NavMesh.Raycast returns true when the straight line to the candidate is interrupted
            // on the navmesh.
            if (checkblock && UnityEngine.AI.NavMesh.Raycast(pos, pos + offsetpos2, out UnityEngine.AI.NavMeshHit ablehit, UnityEngine.AI.NavMesh.AllAreas))
            {
                continue;
            }

            find = true;
            pos2 = pos + offsetpos2;
            break;
        }

        if (find)
        {
            return pos2;
        }

        // When all eight headings are rejected, the straight-ahead spot is returned without
        // checks.
        return pos + GetOffsetPosByDir(angle, radius);
    }

    /// <summary>
    /// Returns the flat-nearest living opponent's position, else the story goal. It returns
    /// Vector3.zero when there is neither or the goal lies within 1 unit.
    /// </summary>
    protected Vector3 GetNextMovePosStory(Vector3 pos)
    {
        float mindist = float.MaxValue;
        Vector3 movepos = Vector3.zero;

        List<LFActor> teams = LFGameManager.Instance.Rule.OtherTeamList;
        for (int i = 0; i < teams.Count; i++)
        {
            if (teams[i] == null || teams[i].transform == null)
                continue;

            if (teams[i].statusEffectManager.CurrentDie())
                continue;

            Vector3 tpos = teams[i].transform.position;

            Vector3 v3 = teams[i].transform.position - pos;
            v3.y = 0.0f;
            float dist = v3.sqrMagnitude;

            if (dist < mindist)
            {
                movepos = tpos;
                mindist = dist;
            }
        }

        // Zero here means no opponent was picked.
        if(movepos == Vector3.zero)
        {
            LFStoryRule rule = LFGameManager.Instance.Rule as LFStoryRule;
            if (rule != null)
            {
                movepos = rule.GoalPos;

                Vector3 v3 = movepos - pos;
                v3.y = 0.0f;

                if(v3.magnitude < 1f)
                {
                    movepos = Vector3.zero;
                }
            }
        }


        return movepos;
    }

    /// <summary>
    /// Probes like GetNextMovePos but returns the accepted heading, or the input angle if none
    /// passes.
    /// </summary>
    protected float GetNextMoveAngle(Vector3 pos, float angle, float radius, bool checkblock = true, bool checkwarning = true)
    {
        float[] degreeList = new float[] { 0f, -45f, 45f, -90f, 90f, -135f, 135f, 180 };

        float rightLeft = Random.Range(0, 2) == 0 ? 1 : -1;

        bool find = false;
        float degree = 0f;

        for (int i = 0; i < degreeList.Length; i++)
        {
            Vector3 offsetpos2 = GetOffsetPosByDir(angle + (degreeList[i] * rightLeft), radius);

            if (checkwarning && LFGameManager.Instance.curMap != null && LFGameManager.Instance.curMap.IsInWarningArea(pos + offsetpos2, radius))
            {
                continue;
            }

            if (checkblock && UnityEngine.AI.NavMesh.Raycast(pos, pos + offsetpos2, out UnityEngine.AI.NavMeshHit ablehit, UnityEngine.AI.NavMesh.AllAreas))
            {
                continue;
            }

            find = true;
            degree = angle + (degreeList[i] * rightLeft);
            break;
        }

        if (find)
        {
            return degree;
        }

        return angle;
    }

    /// <summary>
    /// Returns the next navmesh corner toward target, or target itself (with y forced to 0) when no
    /// path is found.
    /// </summary>
    public Vector3 CalculateNextPos(Vector3 target)
    {
        target.y = 0;
        //전진 시도해서 장애물 검사
        UnityEngine.AI.NavMeshPath path = new UnityEngine.AI.NavMeshPath();
        if (!this.mOwner.navMeshAgent.CalculatePath(target, path))
            return target;

        // Two corners are only start and end, so the target lies in a straight line.
        if (path.corners.Length <= 2)
            return target;

        return path.corners[1];
    }

}
