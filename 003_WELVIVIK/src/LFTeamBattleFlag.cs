/*
 * A flag that players capture by standing near it. While carried (ownerPlayer set), it follows its
 * owner at ground height. Otherwise, each frame CheckGainFlag picks the nearest locally controlled
 * player within 3 units whom the rule allows, calls Rule.GainTeamBattleFlag, and stops checking
 * until SetGainFlag or CancelGainFlag is called. Once gainCheckPlayer is set, the capture
 * completes through Rule.GetTeamBattleFlag after FLAGHAVETIME seconds in range, or is cancelled if
 * the player leaves. HideFlag and ShowFlag handle pick-up and drop.
 */
using UnityEngine;
using System.Collections.Generic;

public class LFTeamBattleFlag : LFEffectResourceRoot
{
    public int viewID;
    private bool bUsed = false;
    public LFPlayer ownerPlayer;
    
    // 깃발 체크 
    protected bool isHoldGainCheck;
    /// <summary>
    /// The player currently capturing the flag, set by SetGainFlag; gainCheckTime is when the
    /// capture started.
    /// </summary>
    protected LFPlayer gainCheckPlayer;
    protected float gainCheckTime;
    /// <summary>
    /// Compared with sqrMagnitude, so range checks need no square root.
    /// </summary>
    private const float GAINCHECKDIST = 9f;   // 3 * 3
    /// <summary>
    /// Seconds a capturing player must stay in range before the flag is taken.
    /// </summary>
    public const float FLAGHAVETIME = 1f;

    public void Init(int id)
    {
        viewID = id;
        bUsed = false;
        CancelGainFlag();

        LFGameManager.Instance.Rule.SetTeamBattleFlag(this);

        Vector3 rotation = Vector3.zero;
        this.transform.localEulerAngles = rotation;
    }

    private void Update()
    {
        if(this.ownerPlayer != null)
        {
            Vector3 pos = ownerPlayer.transform.position;
            // y is forced to 0 so the carried flag stays on the ground instead of following the
            // owner's height.
            pos.y = 0f;
            transform.position = pos;
        }
        else
        {
            CheckGainFlag();
        }
    }

    private void CheckGainFlag()
    {
        if (bUsed)
        {
            return;
        }

        if (this.isHoldGainCheck)
        {
            return;
        }

        if (this.gainCheckPlayer != null)
        {
            // Only the client controlling the capturing player advances or cancels the capture.
            if (!this.gainCheckPlayer.IsProcessIsMine())
                return;

            // A player who leaves range or loses eligibility sets the hold and asks the rule to
            // cancel. The hold stays on until SetGainFlag or CancelGainFlag resets it, so the
            // cancel is sent only once.
            if (!this.IsEnableGainFlag(this.gainCheckPlayer))
            {
                this.isHoldGainCheck = true;
                LFGameManager.Instance.Rule.CancelGainTeamBattleFlag(this.gainCheckPlayer);
            }
            else
            {
                // Example: capture started at 10.0 and Time.time is 11.0, so 1.0 >= 1 and the flag
                // is taken; bUsed then stops further checks.
                if (Time.time - gainCheckTime >= FLAGHAVETIME)
                {
                    GetFlag(this.gainCheckPlayer);
                    bUsed = true;
                }
            }

            return;
        }

        List<LFPlayer> players = LFGameManager.Instance.ActorManager.GetPlayerList();
        LFPlayer checkPlayer = null;
        // The first valid candidate is taken directly and a later one replaces it only if strictly
        // closer. For example, squared distances 4 and 2.25 select the second player, and a tie
        // keeps the earlier one.
        float checkDist = 10000f;
        
        for (int i = 0; i < players.Count; i++)
        {
            LFPlayer player = players[i];
            if (!player.IsProcessIsMine())
            {
                continue;
            }
            float dist = CheckGainFlagAndGetDistance(player);
            if (dist < 0f)
            {
                continue;
            }

            if (checkPlayer == null)
            {
                checkPlayer = player;
                checkDist = dist;
            }
            else
            {
                if (checkDist > dist)
                {
                    checkPlayer = player;
                    checkDist = dist;
                }
            }
        }

        if (checkPlayer != null)
        {
            // The hold stops new capture requests from being sent every frame while waiting for
            // SetGainFlag or CancelGainFlag.
            isHoldGainCheck = true;
            LFGameManager.Instance.Rule.GainTeamBattleFlag(checkPlayer);
        }
    }

    private bool IsEnableGainFlag(LFPlayer player)
    {
        if (!LFGameManager.Instance.Rule.IsEnableGetFlag(player))
        {
            return false;
        }
        Vector3 dist = player.transform.position - this.transform.position;
        dist.y = 0f;
        if (dist.sqrMagnitude > GAINCHECKDIST)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Returns the squared horizontal distance for an eligible player in range, or -1 otherwise.
    /// </summary>
    private float CheckGainFlagAndGetDistance(LFPlayer player)
    {
        if (!LFGameManager.Instance.Rule.IsEnableGetFlag(player))
        {
            return -1f;
        }

        Vector3 dist = player.transform.position - this.transform.position;
        dist.y = 0f;
        float dist2 = dist.sqrMagnitude;
        if (dist2 > GAINCHECKDIST)
        {
            return -1f;
        }

        return dist2;
    }

    private void GetFlag(LFPlayer player)
    {
        if (!player.IsProcessIsMine())
            return;

        LFGameManager.Instance.Rule.GetTeamBattleFlag(player);
    }

    
    public override void OnPhotonInstantiate(PhotonMessageInfo info)
    {
        PhotonView view = GetComponent<PhotonView>();

        if (view == null)
            return;

        Init(view.viewID);
    }

    /// <summary>
    /// Clears the rule's reference so it does not point to a destroyed flag.
    /// </summary>
    protected virtual void OnDestroy()
    {
        if (LFGameManager.Instance != null)
        {
            LFGameManager.Instance.Rule.SetTeamBattleFlag(null);
        }
    }

    public void SetGainFlag(LFPlayer player)
    {
        this.gainCheckPlayer = player;
        this.gainCheckTime = Time.time;
        this.isHoldGainCheck = false;

        bUsed = false;
    }

    public void CancelGainFlag()
    {
        this.gainCheckPlayer = null;
        this.gainCheckTime = 0f;
        this.isHoldGainCheck = false;

        bUsed = false;
    }

    /// <summary>
    /// Deactivating the object stops Update until ShowFlag runs, so any capture in progress is
    /// dropped.
    /// </summary>
    public void HideFlag(LFPlayer _ownerPlayer)
    {
        this.ownerPlayer = _ownerPlayer;
        this.gameObject.SetActive(false);
        CancelGainFlag();
    }

    public void ShowFlag(Vector3 pos)
    {
        this.ownerPlayer = null;
        this.transform.position = pos;
        bUsed = false;
        CancelGainFlag();
        this.gameObject.SetActive(true);
    }

    /// <summary>
    /// Returns how many seconds the given player has been capturing, or -1 if the flag is already
    /// taken or another player is capturing.
    /// </summary>
    public float GetPlayerFlagGainTime(LFPlayer player)
    {
        if (bUsed)
        {
            return -1f;
        }
        if (this.gainCheckPlayer == null || this.gainCheckPlayer != player)
        {
            return -1f;
        }

        return Time.time - this.gainCheckTime;
    }

    public LFPlayer GetPlayerByGainFlag()
    {
        return this.gainCheckPlayer;
    }
}
