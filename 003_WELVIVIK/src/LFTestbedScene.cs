/*
 * Runs a test scene where UI buttons swap the local player's character and costume, spawn or
 * remove a boss and an NPC, apply status effects, and trigger boss attacks. A text label lists the
 * effect resources tied to the current selection. Button handlers switch which button panels are
 * visible. The actor fields are not taken from the spawn calls; Update picks them up from the
 * actor manager on later frames. selectCharacter and selectCostume are joined into a code name
 * shared by the character and costume handlers, and SetDescription or SetBossDescription rewrites
 * the label after each change.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LFTestbedScene : LFGameScene
{
    public UILabel descriptionLabel;
    /// <summary>
    /// These three are filled lazily by Update; null means the actor has not appeared yet or has
    /// been destroyed.
    /// </summary>
    private LFPlayer player;
    private LFBossPlayer bossPlayer;
    private LFNpc npc;

    public GameObject statusBtnSet;
    public GameObject bossPatternSet;
    public GameObject costumeSet;
    public GameObject npcSet;
    public GameObject desc;

    /// <summary>
    /// Joined with selectCostume into code names such as "lu_origin"; OnLoadMap overwrites this
    /// starting value.
    /// </summary>
    private string selectCharacter = "lu";
    private string selectCostume = "origin";

    /// <summary>
    /// Added once in OnLoadMap and reused for every NPC spawn, so OnClickNpc depends on OnLoadMap
    /// having run.
    /// </summary>
    private LFMonsterSpawnTrigger spawnTrigger;

    protected override void Awake()
    {
        base.Awake();
    }

    public override void OnLoadMap()
    {
        base.OnLoadMap();
        // The player may not exist yet at this point; Update keeps retrying while the field is
        // null.
        this.player = LFGameManager.Instance.ActorManager.GetMyPlayer();
        // Keeps the text before the last underscore: LastIndexOf returns 2, so Substring(0, 2)
        // gives "gi".
        this.selectCharacter = "gi_train".Substring(0, "gi_train".LastIndexOf("_"));
        this.statusBtnSet.SetActive(true);
        this.costumeSet.SetActive(true);
        this.bossPatternSet.SetActive(false);

        // The bit goes into a shared static mask, and nothing in this scene clears it again.
        LFBitMask.Set(ref LFGLOBETestFlag.eGlobgetestDefine, LFGLOGETESTDEFINE.BOSSAIOFF);

        // Reuses a trigger already on this object if there is one, instead of adding a second.
        spawnTrigger = transform.GetOrAddComponent<LFMonsterSpawnTrigger>();
    }

    public override void GameReadyGo()
    {
        base.GameReadyGo();
    }

    /// <summary>
    /// Returns without changes until the player exists, so clicks made before the player appears
    /// are dropped rather than queued.
    /// </summary>
    public void OnClickCharacter(string character)
    {
        if(this.player == null)
        {
            return;
        }

        this.selectCharacter = character;
        // Example: character "kg" with the current costume "origin" gives "kg_origin".
        string codeName = this.selectCharacter + "_" + this.selectCostume;

        // This character ignores the chosen costume and always maps to one fixed code.
        if(this.selectCharacter == "cg")
        {
            codeName = "cg_devils1";
        }

        this.player.ChangeType(codeName);
        SetDescription(codeName);

        // Resets facing so each swapped character is seen from the same angle.
        this.player.CurrentRotation = 0f;
        this.statusBtnSet.SetActive(true);
        this.costumeSet.SetActive(true);
        this.bossPatternSet.SetActive(false);
        this.npcSet.SetActive(false);
    }

    /// <summary>
    /// Acts as a toggle: removes the boss if one is tracked, otherwise spawns the given type.
    /// </summary>
    public void OnClickBoss(string type)
    {
        if(this.bossPlayer != null)
        {
            // The field is not nulled here; Unity's equality treats the destroyed object as null
            // once destruction completes, after which Update reads ActorManager.BossPlayer again.
            Destroy(this.bossPlayer.gameObject);
            this.statusBtnSet.SetActive(true);
            this.costumeSet.SetActive(true);
            this.bossPatternSet.SetActive(false);
            this.npcSet.SetActive(false);
        }
        else
        {
            Vector3 pos = Vector3.zero;
            pos.y = 0f;
            // Spawns at the world origin; bossPlayer is filled in by Update, not by this call's
            // result.
            LFGameManager.Instance.CreateBossPlayer(type, pos);
            // An empty code clears the label: "" splits into one empty segment that matches no
            // case.
            SetDescription(string.Empty);
            this.statusBtnSet.SetActive(false);
            this.costumeSet.SetActive(false);
            this.bossPatternSet.SetActive(true);
            this.npcSet.SetActive(false);
        }
    }

    public void OnClickNpcToggle()
    {
        if(this.npc != null)
        {
            Destroy(this.npc.gameObject);
            this.statusBtnSet.SetActive(true);
            this.costumeSet.SetActive(true);
            this.npcSet.SetActive(false);
        }
        else
        {
            // With no NPC present, the toggle spawns this fixed NPC code.
            this.OnClickNpc("pu_soccer_gunner");
        }
    }

    public void OnClickNpc(string type)
    {
        // Only one NPC is kept: any current one is destroyed before the new spawn.
        if(this.npc != null)
        {
            Destroy(this.npc.gameObject);
        }

        Vector3 pos = Vector3.zero;
        pos.y = 0f;

        // The shared trigger carries the enemy code and spawn position into CreateNpc, so both
        // must be set before that call.
        spawnTrigger.enemyCode = type;
        spawnTrigger.transform.position = pos;

        // this.npc is set later by Update from the first entry of the NPC list.
        LFGameManager.Instance.CreateNpc(spawnTrigger);


        SetDescription(string.Empty);
        statusBtnSet.SetActive(true);
        costumeSet.SetActive(false);
        bossPatternSet.SetActive(false);
        npcSet.SetActive(true);

    }

    /// <summary>
    /// Keeps the current character part and swaps only the costume part, building the code name the
    /// same way as OnClickCharacter.
    /// </summary>
    public void OnClickCostume(string costume)
    {
        this.selectCostume = costume;
        string codeName = this.selectCharacter + "_" + this.selectCostume;

        if (this.selectCharacter == "cg")
        {
            codeName = "cg_devils1";
        }

        this.player.ChangeType(codeName);
        SetDescription(codeName);

        this.player.CurrentRotation = 0f;
        this.statusBtnSet.SetActive(true);
        this.costumeSet.SetActive(true);
        this.bossPatternSet.SetActive(false);
        this.npcSet.SetActive(false);
    }

    public void OnClickDescOnOff()
    {
        desc.SetActive(!desc.activeSelf);
    }

    /// <summary>
    /// Each frame, fills any missing actor reference from the actor manager, so actors spawned by
    /// the button handlers become usable a frame or more after the click.
    /// </summary>
    protected override void Update()
    {
        base.Update();

        if(this.player == null)
        {
            this.player = LFGameManager.Instance.ActorManager.GetMyPlayer();

            // Unity's bool conversion is true only for a live object, so the label is set once, on
            // the frame the player is first found.
            if (this.player)
            {
                SetDescription(player.actorCostumeCode);
            }
        }

        if(this.bossPlayer == null)
        {
            this.bossPlayer = LFGameManager.Instance.ActorManager.BossPlayer;

            if(this.bossPlayer != null)
            {
                // Runs only on the frame the boss is first found, so its fire target is whichever
                // player was known at that moment, null included.
                this.bossPlayer.currentFireTarget = this.player;
            }
        }

        if (this.npc == null)
        {
            List<LFNpc> npcList = LFGameManager.Instance.ActorManager.GetNpcList();

            if (npcList.Count > 0)
            {
                // Only the first NPC in the list is tracked.
                this.npc = npcList[0];
            }
        }

        // Pins this object to its parent's origin every frame.
        transform.localPosition = Vector3.zero;
    }

    public void OnClickStatus(string status)
    {
        LFActor target;

        // A tracked NPC takes priority, so status buttons affect the NPC instead of the player
        // whenever one exists.
        if (this.npc)
        {
            target = this.npc;
        }
        else
        {
            target = this.player;
        }
        
        // Status strings not listed below do nothing.
        switch (status)
        {
            case "stun":
                target.statusEffectManager.ApplyStatus(PlayerStatus.Stun);
                break;
            case "fire":
                target.statusEffectManager.ApplyStatus(PlayerStatus.FireMove);
                break;
            case "aya":
                target.statusEffectManager.ApplyStatus(PlayerStatus.Aya);
                break;
            case "air":
                target.statusEffectManager.ApplyStatus(PlayerStatus.Air);
                break;
            case "stiffen":
                target.statusEffectManager.ApplyStatus(PlayerStatus.Stiffening);
                break;
            case "win":
                target.statusEffectManager.ApplyStatus(PlayerStatus.Winning);
                break;
            case "attack1":
                // Attacks in the direction the target currently faces.
                target.OnAttack(target.CurrentRotation);
                break;
            case "skill":
                // Fires the skill in slot 0.
                target.Controller.SkillUse(0);
                break;
        }
    }

    /// <summary>
    /// Does nothing without a tracked boss or with null data; data.strkey picks the action and
    /// data.value gives the attack number.
    /// </summary>
    public void OnClickBossPattern(LFUIData data)
    {
        if(this.bossPlayer == null)
        {
            return;
        }

        if(data == null)
        {
            return;
        }

        string key = data.strkey;
        int attackNumber = data.value;

        switch (key)
        {
            case "attack":
                // Aims from the boss toward the player, so the attack is directed at the player's
                // current position.
                float targetAngle = Util.GetDegreeFromVectors(this.bossPlayer.transform.position, this.player.transform.position);                
                this.bossPlayer.OnAttackByAngle(attackNumber, targetAngle);
                // The attack key is built from the two fields, e.g. "attack" with value 3 gives
                // "attack3" for the boss description lookup.
                SetBossDescription(this.bossPlayer.bossData.Bosscode, key + attackNumber);
                break;
            case "end":
                // Removing the boss from the actor manager before destroying it, then nulling the
                // field, lets Update and OnClickBoss see no boss immediately.
                LFGameManager.Instance.ActorManager.RemoveActor(this.bossPlayer);
                Destroy(this.bossPlayer.gameObject);
                this.bossPlayer = null;

                this.statusBtnSet.SetActive(true);
                this.costumeSet.SetActive(true);
                this.bossPatternSet.SetActive(false);
                break;
        }
    }

    private void SetDescription(string code)
    {
        // Only the part before the first underscore is matched against the race cases: "kg_origin"
        // splits into "kg" and "origin", giving the "kg" lines.
        string[] codes = code.Split('_');
        string raceCode = codes[0];
        string result = string.Empty;

        switch (raceCode)
        {
            case "lu":
                result += "normal start : LIU/eft_character_lu_attack_fire\n";
                result += "normal bullet : LIU/eft_character_lu_attack_missile\n";
                result += "skill marker : LIU/eft_character_lu_active_focus\n";
                result += "skill bullet : LIU/eft_character_lu_active_fire\n";
                result += "skill hit effect : LIU/eft_character_lu_active_behit\n";
                break;
            case "kg":
                result += "normal bullet : KUGA/eft_character_kg_attack_fire\n";
                result += "skill effect : KUGA/eft_character_kg_active_fire\n";
                break;
            case "lk":
                result += "normal bullet : LONKY/eft_character_lk_attack_missile\n";
                result += "skill effect : LONKY/eft_character_lk_supermove\n";
                break;
            case "my":
                result += "normal bullet : COMMON/eft_character_common_bullet_melee\n";
                result += "normal hit : MIYO/eft_character_my_attack\n";
                result += "skill trap : MIYO/eft_character_my_active_mine\n";
                result += "skill effect : MIYO/eft_character_my_active_fire\n";
                break;
            case "gi":
                result += "normal bullet : GUY/eft_character_gi_attack_missile (2개)\n";
                result += "skill effect : GUY/eft_character_gi_active\n";
                break;
            case "pp":
                result += "normal bullet : POPO/eft_character_pp_attack_missile\n";
                result += "normal hit : POPO/eft_character_pp_attack_behit\n";
                result += "skill effect : POPO/eft_character_pp_active\n";
                break;
            case "pl":
                result += "normal bullet : PALA/eft_character_pl_attack_missile\n";
                result += "normal hit : PALA/eft_character_pl_attack_behit\n";
                result += "skill effect : PALA/eft_character_pl_active_fire\n";
                break;
            case "cg":
                result += "normal bullet : BD/BD_Bullet01\n";
                result += "normal hit : BD/BD_BulletHit01\n";
                result += "skill effect : BD/BD_Skill\n";
                result += "skill hit effect : BD/BD_SkillHit\n";
                result += "skill hit stolen heal : BD/BD_SkillHeal\n";
                result += "chargeing rush effect : BD/BD_RUSH\n";
                result += "charge end effect : BD/BD_Combo3\n";
                result += "charge hit : BD/BD_Combo3Hit";
                break;
            case "attack1":
                result += "attack1 start : BOSS/DV2/eft_boss_kg_punch\n";
                result += "attack1 hit : COMMON/eft_character_common_behit\n";
                break;
            case "attack2":
                result += "attack2 bullet: BOSS/DV2/eft_boss_kg_stom_bullet\n";
                result += "attack2 bullet zone : BOSS/DV2/eft_boss_kg_stom\n";
                result += "attack2 hit : COMMON/eft_character_common_behit\n";
                break;
            case "attack3":
                result += "attack3 start : BOSS/DV2/eft_boss_kg_wrath\n";
                result += "attack3 hit : COMMON/eft_character_common_behit\n";
                break;
            case "attack4":
                result += "attack4 start: BOSS/DV2/eft_boss_kg_rush\n";
                result += "attack4 hit : BOSS/DV2/eft_boss_kg_rush_behit\n";
                break;
            case "attack5":
                result += "attack5 bullet : BOSS/DV2/eft_boss_kg_energyball_missile\n";
                result += "attack5 hit : BOSS/DV2/eft_boss_kg_energyball_behit\n";
                break;
        }

        // The whole code is matched a second time and any extra lines are appended after the race
        // lines. "BU_201" matches no race case through "BU", but it matches here.
        switch (code)
        {
            case "BU_201":
                result += "charge start : LIU/eft_character_lu_chargeray_fire\n";
                result += "charge bullet : LIU/eft_character_lu_attack_missile (5개)\n";
                break;
            case "TG_201":
                result += "charge effect : KUGA/eft_character_kg_kugarush\n";
                result += "charge hit effect : KUGA/eft_character_kg_kugarush_behit\n";
                break;
            case "KR_201":
                result += "charge bomb : LONKY/eft_character_lk_minelauncher_missile\n";
                result += "charge installed effect : LONKY/eft_character_lk_minelauncher_install\n";
                result += "charge noti effect : LONKY/eft_character_lk_minelauncher_active\n";
                result += "charge bomb effect : LONKY/eft_character_lk_minelauncher_behit\n";
                break;
            case "CT_201":
                result += "charge bullet : COMMON/eft_character_common_bullet_melee\n";
                result += "charge hit : MIYO/eft_character_my_whipstrike\n";
                break;
            case "MK_201":
                result += "charge bullet : GUY/eft_character_gi_phantommiss_missile (3개)\n";
                result += "charge hit : GUY/eft_character_gi_phantommiss_behit\n";
                break;
            case "PP_201":
                result += "charge bullet : POPO/eft_character_pp_bigflame_missile\n";
                result += "charge hit : POPO/eft_character_pp_bigflame_behit\n";
                break;
            case "IP_201":
                result += "charge heal aura : PALA/eft_character_pl_paladance_weapone\n";
                break;
            case "BU_104":
                result += "charge bullet : LIU/eft_character_lu_chargeray_missile\n";
                result += "charge hit : LIU/eft_character_lu_chargeray_behit\n";
                break;
            case "TG_104":
                result += "charge effect : KUGA/eft_character_kg_kugastorm_bullet\n";
                result += "charge zone effect : KUGA/eft_character_kg_kugastorm\n";
                break;
            case "KR_104":
                result += "charge bomb : LONKY/eft_character_lk_minelauncher_missile\n";
                result += "charge installed effect : LONKY/eft_character_lk_minelauncher_install\n";
                result += "charge noti effect : LONKY/eft_character_lk_minelauncher_active\n";
                result += "charge bomb effect : LONKY/eft_character_lk_minelauncher_behit\n";
                break;
            case "CT_104":
                result += "charge rush heart : MIYO/eft_character_my_sonciclaw\n";
                result += "charge end heart : MIYO/eft_character_my_sonciclaw_behit\n";
                break;
            case "MK_104":
                result += "charge bullet : GUY/eft_character_gi_phantomthrust_missile\n";
                result += "fever when hit enemy : COMMON/eft_character_common_fever\n";
                break;
            case "PP_104":
                result += "charge bullet : POPO/eft_character_pp_timetrap_missile\n";
                result += "charge hit : POPO/eft_character_pp_timetrap_behit\n";
                break;
            case "IP_104":
                result += "charge bullet : PALA/eft_character_pl_healandgun_missile (3개)\n";
                result += "charge hit : PALA/eft_character_pl_healandgun_behit\n";
                break;
        }

        // When neither switch matches, the label is set to an empty string.
        this.descriptionLabel.text = result;
    }

    /// <summary>
    /// Looks up effect lines by boss code and then by attack key; an unknown boss or attack leaves
    /// the label empty.
    /// </summary>
    private void SetBossDescription(string code, string attack)
    {
        string result = string.Empty;

        switch (code)
        {
            case "BOSS_DV2":
                switch (attack)
                {
                    case "attack1":
                        result += "attack1 start : BOSS/DV2/eft_boss_kg_punch\n";
                        result += "attack1 hit : COMMON/eft_character_common_behit\n";
                        break;
                    case "attack2":
                        result += "attack2 bullet: BOSS/DV2/eft_boss_kg_stom_bullet\n";
                        result += "attack2 bullet zone : BOSS/DV2/eft_boss_kg_stom\n";
                        result += "attack2 hit : COMMON/eft_character_common_behit\n";
                        break;
                    case "attack3":
                        result += "attack3 start : BOSS/DV2/eft_boss_kg_wrath\n";
                        result += "attack3 hit : COMMON/eft_character_common_behit\n";
                        break;
                    case "attack4":
                        result += "attack4 start: BOSS/DV2/eft_boss_kg_rush\n";
                        result += "attack4 hit : BOSS/DV2/eft_boss_kg_rush_behit\n";
                        break;
                    case "attack5":
                        result += "attack5 bullet : BOSS/DV2/eft_boss_kg_energyball_missile\n";
                        result += "attack5 hit : BOSS/DV2/eft_boss_kg_energyball_behit\n";
                        break;
                }
                break;
            case "BOSS_BlackHand":
                switch (attack)
                {
                    case "attack1":
                        result += "attack1 start : BOSS/BOSS_BlackHand/eft_boss_bh_stomp\n";
                        result += "attack1 hit : COMMON/eft_character_common_behit\n";
                        break;
                    case "attack2":
                        result += "attack2 bullet: BOSS/BOSS_BlackHand/eft_boss_bh_lurker_bullet\n";
                        result += "attack2 bullet zone : BOSS/BOSS_BlackHand/eft_boss_bh_lurker\n";
                        result += "attack2 hit : COMMON/eft_character_common_behit\n";
                        break;
                    case "attack3":
                        result += "attack3 start : BOSS/BOSS_BlackHand/eft_boss_bh_snatch\n";
                        result += "attack3 hit : COMMON/eft_character_common_behit\n";
                        break;
                    case "attack4":
                        result += "attack4 start: BOSS/BOSS_BlackHand/eft_boss_bh_seize\n";
                        result += "attack4 hit : COMMON/eft_character_common_behit\n";
                        break;
                }
                break;
        }

        this.descriptionLabel.text = result;
    }
}
