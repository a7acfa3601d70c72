/*
 * An AI-driven player actor created through Photon instantiation. OnPhotonInstantiate reads the
 * instantiation data: a negative creator means taking over a departed player's slot through
 * InitAIToPlayer, otherwise a new bot is built in slot creator through InitAI. Both setup paths
 * register the actor, load revive delays, assign an ID and team, size the hit collider, set up
 * navigation, name the actor and set its facing. In a room only the master client drives and
 * broadcasts the bot; offline it is always driven locally. OnDie runs the death sequence once and
 * arms a mode-specific revive timer.
 */
using UnityEngine;


public class LFAIPlayer : LFPlayer
{
    protected LFWeaponBase defWeaponComponent;

    public LFAIPlayer()
    {
    }

    public override int Hp
    {
        get
        {
            return base.Hp;
        }
    }

    /// <summary>
    /// Does no setup for this class; AI players are set up through InitAI or InitAIToPlayer.
    /// </summary>
    public override void Init(string costumeCode)
    {
        Debug.Log("AiPlayer Init Call Error");
    }

    public virtual void InitAI(string costumeCode, int slotindex)
    {
        LFGameManager.Instance.ActorManager.AddPlayer(this);

        // Revive delays are multiplied by 0.001 before being added to Time.time, so a stored 5000
        // becomes 5 seconds.
        this.TEAMBATTLE_REVIVE_COOL_TIME = LFMasterData.Instance.teambattleData["teambattle_01"].revivedelay * 0.001f;
        this.SQUAD_REVIVE_COOL_TIME = LFMasterData.Instance.squadData["squad_01"].revivedelay * 0.001f;
        this.SURVIVAL_REVIVE_COOL_TIME = LFMasterData.Instance.survivalData["survival_01"].revivedelay * 0.001f;
        this.STROY_REVIVE_COOL_TIME = LFMasterData.Instance.storyData["storyl_01"].revivedelay * 0.001f;

        isAI = true;
        isBoss = false;
        SlotIndex = slotindex;
        IsMine = false;
        // In a room the Photon view ID doubles as the player ID; offline the ID comes from the
        // curglobalid counter.
        if (PhotonNetwork.inRoom)
        {
            playerID = this.photonView.viewID;
        }
        else
        {
            playerID = curglobalid++;
            curglobalid++;
        }
        if(!PhotonNetwork.inRoom)
            this.photonView.viewID = ID;

        uuid = "ai_" + slotindex.ToString();

        LFGameManager.Instance.Rule.SetTeam(this, true);

        InitCommon(costumeCode, true);

        if (this.navMeshAgent == null)
        {
            this.navMeshAgent = this.GetComponent<UnityEngine.AI.NavMeshAgent>();
        }
        if (this.hitCollider == null)
        {
            // The collider is only sized when none was assigned: a width of 800 and height of 1200
            // give size (0.8, 1000, 1.2) with the centre pushed forward to z 0.42.
            this.hitCollider = this.GetComponent<BoxCollider>();
            float fw = (float)this.raceData.colider_width * 0.001f;
            float fh = (float)this.raceData.colider_height * 0.001f;

            this.hitCollider.size = new Vector3(fw, 1000f, fh);
            this.hitCollider.center = new Vector3(0f, 0f, fh * 0.35f);
        }

        SetGameObject(true);

        SetSpawn(false);

        SetNavAgent();

        userName = "AI" + (SlotIndex + 1).ToString();
        this.GetView<LFActor3DView>().SetName(false, userName, team);

        // In Squad the bot faces the world origin; Atan2(x, z) measures degrees from +z, so a bot
        // at (10, 0, 0) gets -90.
        if (LFGameManager.Instance.gameMode == LFGameManager.GameMode.Squad)
        {
            Vector3 dir = Vector3.zero - this.transform.position;
            dir.y = 0f;
            CurrentRotation = Mathf.Atan2(dir.x, dir.z) * Mathf.Rad2Deg;
        }
        else
        {
            CurrentRotation = 0f;
        }
    }

    public void InitAIToPlayer(int oldplayerid, int oldslotindex, string oldUuid)
    {
        LFRulePlayerData playerData = LFGameManager.Instance.Rule.GetPlayerData(oldplayerid);
        if (playerData == null)
        {
            Debug.LogError("InitAIToPlayer : Old Player Data Not Find :" + oldplayerid);
            return;
        }


        LFGameManager.Instance.ActorManager.AddPlayer(this);

        this.TEAMBATTLE_REVIVE_COOL_TIME = LFMasterData.Instance.teambattleData["teambattle_01"].revivedelay * 0.001f;
        this.SQUAD_REVIVE_COOL_TIME = LFMasterData.Instance.squadData["squad_01"].revivedelay * 0.001f;
        this.SURVIVAL_REVIVE_COOL_TIME = LFMasterData.Instance.survivalData["survival_01"].revivedelay * 0.001f;
        this.STROY_REVIVE_COOL_TIME = LFMasterData.Instance.storyData["storyl_01"].revivedelay * 0.001f;

        isAI = true;
        isBoss = false;
        SlotIndex = oldslotindex;
        IsMine = false;
        if (PhotonNetwork.inRoom)
        {
            playerID = this.photonView.viewID;
        }
        else
        {
            playerID = curglobalid++;
            curglobalid++;
        }
        if (!PhotonNetwork.inRoom)
            this.photonView.viewID = ID;

        string costumeCode = playerData.getCurrentCostume();

        uuid = "ai_" + SlotIndex.ToString();

        LFGameManager.Instance.Rule.SetTeam(this, true);

        InitCommon(costumeCode, true);

        if (this.navMeshAgent == null)
        {
            this.navMeshAgent = this.GetComponent<UnityEngine.AI.NavMeshAgent>();
        }
        if (this.hitCollider == null)
        {
            this.hitCollider = this.GetComponent<BoxCollider>();
            float fw = (float)this.raceData.colider_width * 0.001f;
            float fh = (float)this.raceData.colider_height * 0.001f;

            this.hitCollider.size = new Vector3(fw, 1000f, fh);
            this.hitCollider.center = new Vector3(0f, 0f, fh * 0.35f);
        }

        SetGameObject(true);

        SetSpawn(false);

        SetNavAgent();

        userName = playerData.userName;
        this.GetView<LFActor3DView>().SetName(false, userName, team);

        if (LFGameManager.Instance.gameMode == LFGameManager.GameMode.Squad)
        {
            Vector3 dir = Vector3.zero - this.transform.position;
            dir.y = 0f;
            CurrentRotation = Mathf.Atan2(dir.x, dir.z) * Mathf.Rad2Deg;
        }
        else
        {
            CurrentRotation = 0f;
        }

        LFGameManager.Instance.Rule.ChangePlayerToAI(this, oldplayerid);
    }



    public override void OnPhotonInstantiate(PhotonMessageInfo info)
    {
        PhotonView view = this.GetComponent<PhotonView>();
        if (view == null)
            return;

        object[] objData = view.instantiationData;
        // Index 1 holds the creator; for takeovers indexes 2 to 4 carry the old player ID, slot
        // and uuid, otherwise index 2 is the costume code.
        int creator = (int)objData[1];

        this.photonPlayerID = -1;

        if (creator < 0)
        {
            InitAIToPlayer((int)objData[2], (int)objData[3], objData[4].ToString());
            return;
        }

        if (PhotonNetwork.SendMonoMessageTargets != null)
            PhotonNetwork.SendMonoMessageTargets.Add(this.gameObject);

        string costumeCode = (string)objData[2];
        this.mCostumeLevel = 1;
        this.mCharLevel = 1;

        mGrade = LFMasterData.Instance.GetCostumeGrade(costumeCode);

        // A non-negative creator value serves as the bot's slot index.
        InitAI(costumeCode, creator);

        // Registration with the rule comes after InitAI, which has already assigned the player ID
        // and team.
        LFGameManager.Instance.Rule.RegistPlayer(this, costumeCode);

        Debug.Log("Create AI :" + this.playerID);
    }

    public override void OnMasterClientSwitched(PhotonPlayer newMasterClient)
    {
        // Only the client that has just become master takes over driving the bot.
        if (PhotonNetwork.player != newMasterClient)
            return;

        Debug.LogWarning("switch Master Is Mine");

        // The existing Controller is removed before SetGameObject and SetNavAgent run again.
        Destroy(Controller);
        Controller = null;
        if (this.navMeshAgent != null)
        {
            this.navMeshAgent.enabled = true;
        }

        SetGameObject(true);

        SetNavAgent();
    }

    //pvp지만 bot은 마스터가 움직이기 때문에 플레이어와 상태가 달라진다.
    public override bool IsSendNetwork()
    {
        if (!PhotonNetwork.inRoom)
            return false;

        if (!PhotonNetwork.isMasterClient)
            return false;

        return true;
    }

    /// <summary>
    /// True offline; in a room, only on the master client.
    /// </summary>
    public override bool IsProcessIsMine()
    {
        if (PhotonNetwork.inRoom)
        {
            if (!PhotonNetwork.isMasterClient)
                return false;
        }
        return true;
    }

    public override void OnDie()
    {
        // Guards against running the death sequence twice, since the Die status is applied below.
        if (this.statusEffectManager.CurrentDie())
            return;

        this.View.OnDie();

        Singleton<LFNetworkManager>.Instance.SendDieMessage(this.photonView.viewID);

        //다이 상태로 변경
        statusEffectManager.ApplyStatus(PlayerStatus.Die, 1.0f);
        statusEffectManager.AllEffectRemove(true);

        //스킬들을 모두 날림
        LFSkillBase[] skillbase = GetComponents<LFSkillBase>();
        for (int i = 0; i < skillbase.Length; i++)
        {
            Destroy(skillbase[i]);
        }

        DropTeamBattleFlag();

        // Only the driving client clears the fire-target marker and arms the revive timer; other
        // modes leave mReviveTime untouched.
        if (IsProcessIsMine())
        {
            if (currentFireTarget != null)
            {
                currentFireTarget.View.OnFireTarget(false);
                currentFireTarget = null;
            }

            if (LFGameManager.Instance.gameMode == LFGameManager.GameMode.Survival)
            {
                mReviveTime = Time.time + SURVIVAL_REVIVE_COOL_TIME;
            }
            else if (LFGameManager.Instance.gameMode == LFGameManager.GameMode.TeamBattle)
            {
                mReviveTime = Time.time + TEAMBATTLE_REVIVE_COOL_TIME;
            }
            else if (LFGameManager.Instance.gameMode == LFGameManager.GameMode.Squad)
            {
                mReviveTime = Time.time + SQUAD_REVIVE_COOL_TIME;
            }
            else if (LFGameManager.Instance.gameMode == LFGameManager.GameMode.Story)
            {
                mReviveTime = Time.time + STROY_REVIVE_COOL_TIME;
            }
        }

        this.GetView<LFActor3DView>().nameView.ShowDie();

        // When the rule reports game over, the revive time is cleared and the actor deactivated,
        // so it does not come back.
        isGameOver = LFGameManager.Instance.Rule.DiePlayer(this);
        if (isGameOver)
        {
            mReviveTime = 0;
            isActive = false;
        }
    }

    /// <summary>
    /// Returns the AI's attack target only while this client drives the bot, the controller is an
    /// LFAIController and its status is ATTACK; otherwise it returns null.
    /// </summary>
    protected override LFActor CheckSemiAuto2()
    {
        if (!IsProcessIsMine())
            return null;

        LFAIController controller = this.Controller as LFAIController;

        if (controller == null)
            return null;

        if (controller.aiData.status != AIPlayerStatus.ATTACK)
            return null;

        return controller.aiData.targetPlayer;
    }

    public override void SetWeapon()
    {
        base.SetWeapon();

        // The first weapon component after base setup serves as the default weapon for attack
        // range.
        defWeaponComponent = this.weaponComponent[0];
    }


    public override float GetAttackDistance()
    {
        // Before SetWeapon has run, the attack range reads as 0.
        if (defWeaponComponent == null)
            return 0f;

        return defWeaponComponent.GetAttackDistance(0);
    }

    //AI 플레이어는 렌더에 따라 슬립 모드를 실행 시키지 않는다.
    public override bool GetSleepModeFlag()
    {
        return false;
    }

    void Update()
    {
        // Holding LeftShift logs the bot's Photon view owner state and master status at error
        // level.
        if (Input.GetKeyDown(KeyCode.LeftShift))
        {
            Debug.LogError("AI PhotonView :" +
            this.name + ":" +
            this.photonView.ownerId + ":" +
            this.photonView.isOwnerActive + ":" +
            PhotonNetwork.isMasterClient + ":" +
            PhotonNetwork.networkingPeer.mActors.ContainsKey(this.photonView.ownerId));
        }
    }
}
