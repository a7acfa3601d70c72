/*
 * Runs a capture mode for teams A and B, which the comments call red and blue. Only on the master
 * client, Update treats the players passed to EnterActors as present and moves control of the
 * point: a team that is alone for TAKEN_TIME seconds becomes occupyingTeam. The holder then gains
 * holding time each frame, and the first team to reach OCCUPATION_TIME triggers the finish once.
 * Teams come from slot index parity.
 */
using UnityEngine;
using System.Collections.Generic;

public class LFOccupationRule : LFGameRule
{
    /// <summary>
    /// Seconds of holding needed to win.
    /// </summary>
    const float OCCUPATION_TIME = 100f;
    /// <summary>
    /// Seconds a team must be alone to take the point.
    /// </summary>
    const float TAKEN_TIME = 5.0f;

    public PunTeams.Team occupyingTeam;

    public float blueTeamOccupyingTime;
    public float redTeamOccupyingTime;
    public bool isBattle;           //전투중인가?
    double startTime;
    bool finishSent;
    /// <summary>
    /// Set by EnterActors. Update counts every player in it as present and stops while it is null.
    /// </summary>
    List<LFPlayer> occupyingTeamPlayers;
    public double TimeSinceGameStart
    {
        get
        {
            return (PhotonNetwork.time - startTime);
        }
    }

    /// <summary>
    /// Seconds of progress for takingTeam. It drops back to 0 when the point changes hands or the
    /// taking team leaves.
    /// </summary>
    public float takingTime;
    public PunTeams.Team takingTeam;
    LFGameScene gameScene;

    /// <summary>
    /// One costume code shared by all players: RegistPlayer overwrites it, and GetPlayerCostumeCode
    /// returns it for any owner.
    /// </summary>
    string costumeCode = "gi_train";
    Dictionary<int, string> charTypes = new Dictionary<int, string>();
    /// <summary>
    /// Offline, a player can hit anyone except itself. In a room it can hit only a target on
    /// another Photon team that is neither dead nor invisible. Same-team targets and non-player
    /// attackers fall through to the base, which returns false.
    /// </summary>
    public override bool IsAttackableTarget(LFActor me, LFActor other)
    {
        if (me == other)
        {
            return false;
        }

        if(me is LFPlayer)
        {
            if (!PhotonNetwork.inRoom)
            {
                return true;
            }
            if (TeamExtensions.GetTeam(me.photonView.owner) != TeamExtensions.GetTeam(other.photonView.owner))
            {
                if (other.statusEffectManager.CurrentDie())
                {
                    return false;
                }
                if(other.statusEffectManager.HasEffect<LFPlayerEffectInvisible>())
                {
                    return false;
                }
                return true;
            }
        }

      

        return base.IsAttackableTarget(me, other);
    }

    public override bool IsMyTeam(LFActor me, LFActor other)
    {
        if (me is LFPlayer) {
            return TeamExtensions.GetTeam(me.photonView.owner) == TeamExtensions.GetTeam(other.photonView.owner);
        }
        return base.IsMyTeam(me, other);

    }

    public override bool IsMyTeam(LFActor other)
    {
        LFPlayer me = LFGameManager.Instance.ActorManager.GetMyPlayer();
        return me.team == other.team;
    }

    double lastEnterActorsAck;
    public override void EnterActors(List<LFPlayer> actors)
    {
        base.EnterActors(actors);
        this.lastEnterActorsAck = PhotonNetwork.time;

        occupyingTeamPlayers = actors;
    }

    public override void SetTeam(LFActor actor, bool isai)
    {
        // Odd slots join A and even slots join B, so slot 3 goes to A and slot 4 to B. AI players
        // get only the actor field, while humans also get the Photon team property. The team lists
        // are rebuilt after each assignment.
        LFPlayer player = actor as LFPlayer;
        //슬롯인덱스로 팀정하기
        if (player.SlotIndex % 2 == 1)
        {
            player.team = PunTeams.Team.A;
            if (!isai) TeamExtensions.SetTeam(player.photonView.owner, PunTeams.Team.A);
        }
        else
        {
            player.team = PunTeams.Team.B;
            if (!isai) TeamExtensions.SetTeam(player.photonView.owner, PunTeams.Team.B);
        }
        SetTeamActorList();
    }

    public override void GameStart(OnGameFinish gameFinishEvent)
    {
        base.GameStart(gameFinishEvent);
        gameScene = FindObjectOfType<LFGameScene>();
        isBattle = false;

        startTime = PhotonNetwork.time;
        finishSent = false;
    }

    void CheckOccupationZone()
    {

    }

    float interval = 0.1f;
    public override void Update()
    {
        if (!IsGameStart)
        {
            return;
        }
        base.Update();

        if (gameScene)
        {
        }
        // Only the master client advances capture and scoring.
        if (!PhotonNetwork.isMasterClient)
        {
            return;
        }

        CheckOccupationZone();

        if (occupyingTeamPlayers == null)   // check null
        {
            return;
        }


        float deltaTime = Time.smoothDeltaTime;
        bool redOccupied = false;
        bool blueOccupied = false;



        for (int i = 0; i < occupyingTeamPlayers.Count; i++)
        {
            LFPlayer sample = occupyingTeamPlayers[i];

            if (sample.team == PunTeams.Team.B)
            {
                blueOccupied = true;
            }
            else if (sample.team == PunTeams.Team.A)
            {
                redOccupied = true;
            }
        }
        // With both teams present, taking is blocked and holding time is capped.
        isBattle = redOccupied && blueOccupied;

        #region 탈점령 구간
        // While one team holds the point, the other team gains progress only while it is alone.
        // Progress freezes while both teams are present and resets once the taker leaves.
        if (occupyingTeam == PunTeams.Team.A) {
            if (blueOccupied == true && redOccupied == false) {     //블루팀만 점유중이면
                takingTeam = PunTeams.Team.B;
                takingTime += deltaTime;
            }

            if(takingTeam == PunTeams.Team.B && blueOccupied == false) {
                takingTeam = PunTeams.Team.none;
                takingTime = 0;
            }
        }
        else if (occupyingTeam == PunTeams.Team.B) {
            if (redOccupied == true && blueOccupied == false) {
                takingTeam = PunTeams.Team.A;
                takingTime += deltaTime;
            }

            if (takingTeam == PunTeams.Team.A && redOccupied == false) {
                takingTeam = PunTeams.Team.none;
                takingTime = 0;
            }
        }
        else if(occupyingTeam == PunTeams.Team.none)
        {
            // With no holder, the first team that is alone starts progress. If the other team is
            // then alone, the taker switches and progress restarts from 0.
            if (takingTeam == PunTeams.Team.none)
            {
                if (blueOccupied == false && redOccupied == true)
                {     //레드팀만 점유중이면
                    takingTeam = PunTeams.Team.A;
                    takingTime += deltaTime;
                }
                else if (blueOccupied == true && redOccupied == false)
                {
                    takingTeam = PunTeams.Team.B;
                    takingTime += deltaTime;
                }
            }
            else if( takingTeam == PunTeams.Team.A)
            {
                if (blueOccupied == true && redOccupied == false)
                {     //블루팀만 점유중이면
                    takingTeam = PunTeams.Team.B;
                    takingTime = 0;
                }
                else if (blueOccupied == false && redOccupied == true)
                {
                    takingTime += deltaTime;
                }
            }
            else if(takingTeam == PunTeams.Team.B)
            {
                if (blueOccupied == false && redOccupied == true)
                {     //레드팀만 점유중이면
                    takingTeam = PunTeams.Team.A;
                    takingTime = 0;
                }
                else if (blueOccupied == true && redOccupied == false)
                {
                    takingTime += deltaTime;
                }
            }
        }
        #endregion

        // Zero progress clears the taker, including one just switched in with time 0, so the next
        // frame starts progress again. Progress of 5 seconds or more makes the taker the holder,
        // which takes about 250 frames of 0.02 seconds.
        if (takingTime <= 0)
        {
            takingTime = 0;
            takingTeam = PunTeams.Team.none;
        }
        else if (takingTime >= TAKEN_TIME)
        {
            occupyingTeam = takingTeam;
            takingTeam = PunTeams.Team.none;
            takingTime = 0;
        }

        #region 시간 누적
        // During a battle, a total that has reached 99 stops growing. For example, red at 99.5
        // holds still until blue leaves.
        if (occupyingTeam == PunTeams.Team.B) {
            if(blueTeamOccupyingTime < 99f || !isBattle) {
                blueTeamOccupyingTime += deltaTime;
            }
        }
        else if (occupyingTeam == PunTeams.Team.A) {
            if (redTeamOccupyingTime < 99f || !isBattle) {
                redTeamOccupyingTime += deltaTime;
            }
        }
        #endregion

        // Runs once when the limit is reached.
        if (!finishSent && blueTeamOccupyingTime >= OCCUPATION_TIME)
        {
            // Set first, so the finish happens once. The network message is sent only when a
            // callback is registered, but gameProcess becomes Finish either way. If both teams
            // reach the limit on the same frame, blue wins because it is checked first.
            finishSent = true;
            //승리 처리(블루팀)
            if (onGameFinish != null)
            {
                onGameFinish(0, PunTeams.Team.B);
                LFNetworkManager.Instance.SendGameFinish(PunTeams.Team.B);
            }
            LFGameManager.Instance.gameProcess = LFGameManager.GameProcess.Finish;
        }
        else if (!finishSent && redTeamOccupyingTime >= OCCUPATION_TIME)
        {
            finishSent = true;
            //승리 처리(레드팀)
            if (onGameFinish != null)
            {
                onGameFinish(0, PunTeams.Team.A);
                LFNetworkManager.Instance.SendGameFinish(PunTeams.Team.A);
            }
            LFGameManager.Instance.gameProcess = LFGameManager.GameProcess.Finish;
        }
        SendData();

    }

    float lastSentTime = 0;
    void SendData()
    {
        if (lastSentTime + interval < Time.time)
        {
            lastSentTime = Time.time;
        }
    }
    public override string ToString()
    {
        return "LFOccupationRule";
    }

    //스폰 지점 구하기
    public override LFMapTrigger GetSpawn(bool bRevive, int index, PunTeams.Team team = PunTeams.Team.none)
    {
        //스폰지점 바로찾기
        LFMapComponent mapComponent = LFGameManager.Instance.curMap;
        if (!mapComponent)
        {
            return null;
        }
        // Always the indexed spawn; bRevive and team are not used.
        return mapComponent.GetPlayerSpawn(index);
    }

    public override void RegistPlayer(LFPlayer player, string costumecode)
    {
        costumeCode = costumecode;
    }

    public override string GetPlayerCostumeCode(LFPlayer owner)
    {
        return costumeCode;
    }
}
