/*
 * Team battle base zone that awards points to a flag carrier of its own team while that player
 * stays inside it. Init registers the trigger with LFTeamBattleRule as its team's base. The
 * collider callbacks latch one player by photon view id, and LateUpdate builds up enterTime and
 * pays out each time it reaches INC_POINT_DURATION. ResetEnterPlayer clears the latch, view id and
 * timer together when the player leaves, drops the flag or can no longer be found.
 */
using UnityEngine;

public class LFTeamBattleBaseTrigger : LFTrigger
{
    PunTeams.Team triggerTeam;
    private bool enableTrigger;
    /// <summary>
    /// Only one player is tracked at a time; enterPlayerViewId and enterTime are 0 whenever
    /// isEnterPlayer is false.
    /// </summary>
    private bool isEnterPlayer;
    private int enterPlayerViewId;
    private float enterTime;

    public override void Init(LFMapTrigger maptrigger)
    {
        base.Init(maptrigger);

        enableTrigger = true;
        ResetEnterPlayer();
        // Any value other than TEAM_A maps to team B.
        triggerTeam = maptrigger.triggerTeam == LFMapTrigger.TEAM.TEAM_A ? PunTeams.Team.A : PunTeams.Team.B;
        
        var rule = LFGameManager.Instance.Rule as LFTeamBattleRule;
        if (rule != null)
        {
            rule.SetBase(this.triggerTeam, this);
        }

        this.mapTriggerType = MapTriggerType.TEAMBATTLEBASE;
    }

    /// <summary>
    /// The player is looked up by view id every frame, so a player that no longer exists or no
    /// longer holds a flag is released here.
    /// </summary>
    void LateUpdate()
    {
        if (!enableTrigger)
        {
            return;
        }

        var rule = LFGameManager.Instance.Rule as LFTeamBattleRule;
        if (rule == null)
        {
            return;
        }

        if (!enableTrigger || !isEnterPlayer)
        {
            ResetEnterPlayer();
            return;
        }

        LFPlayer enterPlayer = LFGameManager.Instance.ActorManager.GetPlayer(enterPlayerViewId);

        // 플레이어 이탈
        if (enterPlayer == null || !LFGameManager.Instance.Rule.HasFlagPlayer(enterPlayer))
        {
            ResetEnterPlayer();
            return;
        }

        // A player who is neither idle nor moving keeps the latch but restarts the timer from
        // zero, so the whole period must be spent in those states.
        if (!CheckInFlag(enterPlayer))
        {
            enterTime = 0;
            return;
        }

        // 포인트 증가
        enterTime += Time.deltaTime;
        
        // Points come every INC_POINT_DURATION seconds of continuous stay, then the timer
        // restarts; e.g. with a duration of 1 and 0.25 s frames, the fourth frame reaches 1.0 and
        // pays out.
        if (enterTime >= LFTeamBattleRule.INC_POINT_DURATION)
        {
            if (enterPlayer != null)
            {
                var score = LFTeamBattleRule.INC_POINT_VALUE;

                // Outside the Normal phase each period is worth double, e.g. 2 x INC_POINT_VALUE.
                if (rule.curPhase != LFTeamBattleRule.PHASE.Normal)
                {
                    score = LFTeamBattleRule.INC_POINT_VALUE * 2;
                }

                LFGameManager.Instance.Rule.AddTeamBattlePoint(enterPlayer, score);
                enterTime = 0;
            }
            else
            {
                ResetEnterPlayer();
            }
        }
    }

    protected override void OnTriggerEnter(Collider collision)
    {
        // 이미 들어 왔다.
        if (isEnterPlayer)
        {
            return;
        }

        var player = collision.gameObject.GetComponent<LFPlayer>();

        // Only a player that passes IsProcessIsMine and is on this base's team can be latched.
        if (player == null || !player.IsProcessIsMine() || player.team != this.triggerTeam)
        {
            return;
        }

        // Flag 보유여부
        if (!LFGameManager.Instance.Rule.HasFlagPlayer(player))
        {
            return;
        }

        isEnterPlayer = true;
        enterTime = 0f;
        enterPlayerViewId = player.photonView.viewID;
    }
    
    /// <summary>
    /// Mirrors OnTriggerEnter, so a player already standing in the zone is latched as soon as they
    /// hold a flag.
    /// </summary>
    protected override void OnTriggerStay(Collider collision)
    {
        // 이미 들어 왔다.
        if (isEnterPlayer)
        {
            return;
        }

        var player = collision.gameObject.GetComponent<LFPlayer>();

        if (player == null || !player.IsProcessIsMine() || player.team != this.triggerTeam)
        {
            return;
        }

        // Flag 보유여부
        if (!LFGameManager.Instance.Rule.HasFlagPlayer(player))
        {
            return;
        }

        isEnterPlayer = true;
        enterTime = 0f;
        enterPlayerViewId = player.photonView.viewID;
    }

    protected override void OnTriggerExit(Collider collision)
    {
        if (!isEnterPlayer)
        {
            return;
        }

        var player = collision.gameObject.GetComponent<LFPlayer>();

        // Only the latched player's exit clears the latch; other colliders leaving are ignored.
        if (player == null || player.photonView.viewID != enterPlayerViewId)
        {
            return;
        }

        ResetEnterPlayer();
    }

    /// <summary>
    /// True only for a latched, non-null player whose status effect manager reports idle or
    /// moving/running.
    /// </summary>
    bool CheckInFlag(LFPlayer enterPlayer)
    {
        if (!isEnterPlayer)
        {
            return false;
        }

        if (enterPlayer == null)
        {
            return false;
        }

        if (!enterPlayer.statusEffectManager.IsIdle() && !enterPlayer.statusEffectManager.IsMoveOrRun())
        {
            return false;
        }

        return true;
    }

    void ResetEnterPlayer()
    {
        this.isEnterPlayer = false;
        this.enterTime = 0f;
        this.enterPlayerViewId = 0;
    }

    /// <summary>
    /// These keys let LFTriggerManager.GetTriggerWithKey find a team's base; the last return is
    /// reached only if triggerTeam is neither A nor B, which Init never assigns.
    /// </summary>
    public override string GetTriggerKey()
    {
        if (this.triggerTeam == PunTeams.Team.A)
        {
            return "teambattlebaseA";
        }
        else if (this.triggerTeam == PunTeams.Team.B)
        {
            return "teambattlebaseB";
        }

        return "teambattlebase";
    }
}
