/*
 * AIPlayerConfig holds static tuning ranges. LFAIPlayerData is the blackboard that AI processes
 * read and write: status, target actor, position or item, team lists, radii and flags.
 */
using UnityEngine;
using System.Collections.Generic;

public class AIPlayerConfig
{
    public static float maxAttackViewRange = 6f;
    public static float addAttackViewRange = 1f;

    public static float keepAttackTargetRange = -2f;
}

public class LFAIPlayerData
{
    public AIPlayerStatus status;
    public AIPlayerStatus oldstatus;
    public LFActor targetPlayer;
    public LFActor oldTargetPlayer;
    public Vector3 targetPosition = Vector3.zero;
    public Vector3 oldTargetPosition = Vector3.zero;
    public bool immediateThink;
    public float thinkElapsedTime;
    public List<LFActor> ourteams = new List<LFActor>();
    public List<LFActor> otherteams = new List<LFActor>();
    public float viewRadius;
    public float attackKeepRadius;
    public float attackRadius;
    public bool isAttackPathFinding;

    public bool isinWarning;
    public bool isinBomb;


    public int targetItemId;
    public int oldTargetItemId;

    /// <summary>
    /// Copies the current status, target player, position and item ID into the old fields before
    /// clearing. targetItemId itself is left as is; the team lists are emptied and the radii and
    /// flags zeroed.
    /// </summary>
    public void Reset()
    {
        oldstatus = status;
        oldTargetPlayer = targetPlayer;
        oldTargetPosition = targetPosition;

        status = AIPlayerStatus.None;

        targetPlayer = null;
        targetPosition = Vector3.zero;

        immediateThink = false;
        thinkElapsedTime = 0f;

        ourteams.Clear();
        otherteams.Clear();

        viewRadius = 0f;
        attackRadius = 0f;
        attackKeepRadius = 0f;

        isinWarning = false;
        isinBomb = false;

        oldTargetItemId = targetItemId;
        this.isAttackPathFinding = false;
    }
}
