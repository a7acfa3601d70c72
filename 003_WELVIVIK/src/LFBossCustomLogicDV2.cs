/*
 * Custom logic for this boss. It maps attack types 1 to 5 to OnAttack calls and weapons, shows an
 * indicator for each type, runs the attack 3 leap, and plays the entry and phase-change sequences.
 * The MASKOFF and BERSERKER phase keys start PhaseChangeDirectCo, which holds the boss in Direct
 * mode, blocks input and moves it to x 0, z 0 with a leap and landing. At the end it sets the new
 * phase and reopens pattern checking. bossAttack3Co and bossPhaseCo each hold a running coroutine:
 * each coroutine waits while the other's handle is set, and a second one of the same kind is
 * refused.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LFBossCustomLogicDV2 : LFBossCustomLogicBase
{
    Coroutine bossAttack3Co;
    Coroutine bossPhaseCo;
    public GameObject fireIndicator;
    /// <summary>
    /// Aura effect kept so that OnPhaseChangeAnim can destroy it before creating another.
    /// </summary>
    protected LFEffectResourceRoot phase3AureEffect;

    public LFBossCustomLogicDV2()
        : base()
    {
    }

    public override void Init(LFBossPlayer player)
    {
        base.Init(player);
    }

    public override void RegistBossLogic()
    {
        LFBossAIThinkDV2Factory.RegistThink(bossPlayer);
        LFBossAIProcessDV2Factory.RegistProcess(bossPlayer);
    }

    public override void OnAttackByTarget(int type, LFActor target)
    {
        if (null == target)
        {
            bossPlayer.aiPatternCheck = true;
            Debug.Log("LFBossCustomLogicDV2::OnAttackByTarget - target == nullr");
            return;
        }

        Vector3 dir = target.transform.position - bossPlayer.transform.position;
        dir.y = 0;
        float angle = Util.Vector2ToDegree(new Vector2(dir.x, dir.z).normalized);
        // Only type 1 records the levelled target point and angle used to place indicator 1.
        if (type == 1)
        {
            bossPlayer.attackTargetPosition = target.transform.position;
            bossPlayer.attackTargetPosition.y = bossPlayer.transform.position.y;
            bossPlayer.attackTargetAngle = angle;
        }
        OnAttackByAngle(type, angle);
    }

    public override void OnAttackByAngle(int type, float angle)
    {
        if (type == 1)
        {
            bossPlayer.OnAttack(type, angle);
        }
        else if (type == 2)
        {
            // 윈드 스톰
            bossPlayer.OnAttack(type, angle);
        }

        else if (type == 3) 
        {
            // 대지분쇄
            bossPlayer.OnAttack(type, angle);
            // OnCustomEvent turns the attack3 key into PlayAttack3, the leap.
            bossPlayer.SendCustomEvent("attack3", 0);
        }

        else if (type == 4)
        {
            // 어쎌트찰지
            bossPlayer.OnAttack(type, angle);
        }

        else if (type == 5)
        {
            // 마력구체
            bossPlayer.OnAttack(type, angle);
        }
    }

    public override void SetWeapon()
    {
        // Slot i holds attack i+1 and is set up with index i.
        bossPlayer.weaponComponent = new LFWeaponBase[5];
        bossPlayer.weaponComponent[0] = bossPlayer.gameObject.AddComponent<LFWeaponBossDV2Attack1>();
        bossPlayer.weaponComponent[1] = bossPlayer.gameObject.AddComponent<LFWeaponBossDV2Attack2>();
        bossPlayer.weaponComponent[2] = bossPlayer.gameObject.AddComponent<LFWeaponBossDV2Attack3>();
        bossPlayer.weaponComponent[3] = bossPlayer.gameObject.AddComponent<LFWeaponBossDV2Attack4>();
        bossPlayer.weaponComponent[4] = bossPlayer.gameObject.AddComponent<LFWeaponBossDV2Attack5>();

        for (int i = 0; i < bossPlayer.weaponComponent.Length; ++i)
        {
            bossPlayer.weaponComponent[i].SetWeapon(LFWeaponBase.WeaponType.Projectile, bossPlayer, i);
        }
    }

    public override void OnCustomEvent(string type, int param)
    {
        switch (type)
        {
            case "attack3":
                PlayAttack3();
                break;
        }
    }

    public override LFPlayerStatusEffectBase GetRushEffect()
    {
        return Util.GetOrAddComponent<LFPlayerStatusEffectRushDV2Attack4>(bossPlayer.transform);
    }

    public override float OnShowIndicator(int param, float angle)
    {
        if (!bossPlayer.IsProcessIsMine())
            return 0;

        OnHideIndicator();

        Vector3 createpos = bossPlayer.transform.position;
        if (param == 1)
        {
            createpos = bossPlayer.attackTargetPosition;
            bossPlayer.CurrentRotation = angle;
        }
        else if (param == 5)
        {
            createpos = bossPlayer.transform.position;
            createpos.z += 2;
            Vector2 dir = Util.DegreeToVector2(bossPlayer.CurrentRotation);
            dir = dir.normalized * 4;
            createpos += new Vector3(dir.y, 0, dir.x);
        }


        // Defaults to 1 second; otherwise Anticipation_time is in thousandths, so 800 gives 0.8.
        // The effect outlives it by 2 seconds, and the hide call runs at readyTime.
        float readyTime = 1;
        LFBossPatternInfo patternData = bossPlayer.customLogic.GetPatternData(param);
        if (null != patternData)
            readyTime = (float)patternData.patternData.Anticipation_time * 0.001f;
        LFEffectResourceRoot res = LFGameManager.EffectPrefabs.CreateEffectRes("BOSS/DV2/INDICATOR/" + GetIndicatorName(param),
            createpos,
            Util.AngleToEulerAngles(angle),
            bossPlayer.photonView.viewID,
            readyTime + 2, //인디케이터 붙어있다가 최종 공격 끝나고 사라지는 시간
            true);

        if (null != res)
        {
            fireIndicator = res.gameObject;
        }
        bossPlayer.Invoke("OnHideIndicator", readyTime);
        return readyTime;
    }

    string GetIndicatorName(int param)
    {
        switch (param)
        {
            case 1:
                return "eft_ari_boss_kg_punch";
            case 2:
                return "eft_ari_boss_kg_strom";
            case 3:
                return "eft_ari_boss_kg_wrath";
            case 4:
                return "eft_ari_boss_kg_rush";
            case 5:
                return "eft_ari_boss_kg_energeball";
        }

        return string.Empty;
    }

    public override void OnHideIndicator()
    {
        if (null != fireIndicator)
        {
            LFGameManager.EffectPrefabs.DestoryGameObject(fireIndicator, 0);
            fireIndicator = null;
        }
    }

    public override void OnAnimEvent(string key, string param)
    {
        if (key == "showindicator")
        {
            OnShowIndicator(int.Parse(param), bossPlayer.CurrentRotation);
        }
        // Both phase-change events pass the phase as text to OnPhaseChangeAnim; int.Parse throws
        // if the param is not a number.
        if (key == "changestart")
        {
            OnPhaseChangeAnim(int.Parse(param), true);
        }
        if (key == "changeend")
        {
            OnPhaseChangeAnim(int.Parse(param), false);
        }
    }

    void PlayAttack3()
    {
        // Only one leap runs at a time; the coroutine clears bossAttack3Co when it finishes.
        if (null != bossAttack3Co)
            return;

        bossAttack3Co = bossPlayer.StartCoroutine(Attack3Co());
    }

    IEnumerator Attack3Co()
    {
        // The leap waits until any phase-change sequence has finished.
        while (bossPhaseCo != null)
            yield return null;

        float curtime = 0;
        float jumpduration = 0.5f;
        float jumpdistance = 4;

        Collider collider = bossPlayer.gameObject.GetComponent<Collider>();
        LFActor3DView view = bossPlayer.View as LFActor3DView;
        GameObject rotationobj = view.rttObj;
        Vector3 oldlocalpos = rotationobj.transform.localPosition;
        Vector3 pos = oldlocalpos;
        yield return new WaitForSeconds(0.3f);

        // Transform sync stays off while the model is displaced and the boss is moved, and is
        // turned back on after landing.
        bossPlayer.EnableTransformSync(false);

        // Rise: dist grows linearly to 4 over 0.5 seconds, and the model's local z offset is dist
        // squared. At curtime 0.25 the offset is 4, and it ends near 16.
        while (curtime < jumpduration)
        {
            curtime += Time.deltaTime;
            float dist = curtime * jumpdistance / jumpduration;
            pos.z = oldlocalpos.z + dist * dist;
            rotationobj.transform.localPosition = pos;
            yield return null;
        }

        // While the model is raised, the boss is moved to x 0, z 0, keeping its y, and turned to
        // 180 before the indicator.
        pos = bossPlayer.transform.position;
        pos = new Vector3(0, pos.y, 0);
        bossPlayer.transform.position = pos;
        bossPlayer.CurrentRotation = 180;
        yield return new WaitForSeconds(0.5f);

        OnShowIndicator(3, bossPlayer.CurrentRotation);
        yield return new WaitForSeconds(1);
        bossPlayer.PlayAnimation("jumpend", false);
        jumpduration = 0.3f;
        curtime = 0;
        // Fall: the offset is 16 minus dist squared, with dist reaching 4 over 0.3 seconds, so it
        // goes from 16 to about 0. The old position is restored exactly afterwards because the
        // last frame can overshoot.
        while (curtime < jumpduration)
        {
            curtime += Time.deltaTime;
            float dist = curtime * jumpdistance / jumpduration;
            pos.z = oldlocalpos.z + jumpdistance * jumpdistance - dist * dist;
            rotationobj.transform.localPosition = pos;
            yield return null;
        }

        LFCameraFollow2D mainCamera = Camera.main.GetComponent<LFCameraFollow2D>();
        if (mainCamera != null)
        {
            mainCamera.OnShakeCamera(0.5f, 0, 0.5f, 0.5f);
        }
        bossPlayer.EnableTransformSync(true);
        rotationobj.transform.localPosition = oldlocalpos;
        // Reopens pattern checking and frees the handle so another leap can start.
        bossPlayer.aiPatternCheck = true;
        bossAttack3Co = null;
    }

    public override void ChangePhase(string phasetype)
    {
        base.ChangePhase(phasetype);
        // Only the owning process applies the change locally and, when in a room, sends it to the
        // other clients.
        if (bossPlayer.IsProcessIsMine())
        {
            if (PhotonNetwork.inRoom)
            {
                Singleton<LFNetworkManager>.Instance.SendBossChangePhase(phasetype);
            }
            OnChangePhase(phasetype);
        }
    }

    public override void OnChangePhase(string phasekey)
    {
        // Ignored while a phase sequence is running. Unknown keys start no sequence but are still
        // passed to the Rule.
        if (null != bossPhaseCo)
            return;

        if (phasekey == "BOSS_DV2_MASKOFF")
        {
            currentPhase = 2;
            bossPhaseCo = bossPlayer.StartCoroutine(PhaseChangeDirectCo(currentPhase));
            
        }
        else if (phasekey == "BOSS_DV2_BERSERKER")
        {
            currentPhase = 3;
            bossPhaseCo = bossPlayer.StartCoroutine(PhaseChangeDirectCo(currentPhase));
        }
        LFGameManager.Instance.Rule.OnChangePhase(phasekey);
    }

    IEnumerator PhaseChangeDirectCo(int phase)
    {
        // The phase sequence waits until any running leap has finished.
        while(bossAttack3Co != null)
            yield return null;

        // The previous phase decides whether the boss type changes. bossPhase stays Direct, which
        // blocks the think step, until the end of the sequence.
        BossPhaseMode prevPhase = bossPhase;
        bossPhase = BossPhaseMode.Direct;
        float curtime = 0;
        float jumpduration = 0.5f;
        float jumpdistance = 4;

        Collider collider = bossPlayer.gameObject.GetComponent<Collider>();
        LFActor3DView view = bossPlayer.View as LFActor3DView;
        GameObject rotationobj = view.rttObj;
        Vector3 oldlocalpos = rotationobj.transform.localPosition;
        Vector3 pos = oldlocalpos;

        bossPlayer.EnableTransformSync(false);

        LFGameScene gameScene = LFGameManager.Instance.uiScene as LFGameScene;
        LFChargeControlPanel chargeControlPanel = null;
        // Input is blocked only when the UI scene is an LFGameScene; the same panel is unblocked
        // at the end.
        if (gameScene != null)
        {
            chargeControlPanel = gameScene.inputControlPanel as LFChargeControlPanel;
            chargeControlPanel.BlockInput(true);
        }

        bossPlayer.PlayAnimation("phase_ready", false);
        yield return new WaitForSeconds(0.3f);

        while (curtime < jumpduration)
        {
            curtime += Time.deltaTime;
            float dist = curtime * jumpdistance / jumpduration;
            pos.z = oldlocalpos.z + dist * dist;
            rotationobj.transform.localPosition = pos;
            yield return null;
        }

        pos = bossPlayer.transform.position;
        pos = new Vector3(0, pos.y, 0);
        bossPlayer.transform.position = pos;
        bossPlayer.CurrentRotation = 180;
        LFActor myplayer = LFGameManager.Instance.ActorManager.GetMyPlayer();

        LFCameraFollow2D mainCamera = Camera.main.GetComponent<LFCameraFollow2D>();
        if (mainCamera != null)
        {
          mainCamera.StartCoroutine(mainCamera.CameraMoveDirectCo(mainCamera.transform.position, pos, 2, false));
        }

        // The boss switches to the BOSS_DV2 type for phase 2, or for phase 3 when coming straight
        // from the first phase, so skipping phase 2 still changes the type.
        if (phase == 2 || (prevPhase == BossPhaseMode.FirstPhase && phase == 3))
        {
            bossPlayer.ChangeType("BOSS_DV2");
            LFStoryGameScene scene = LFGameManager.Instance.uiScene as LFStoryGameScene;
            if (scene != null)
            {
                scene.OnChangeBoss(true);
            }
        }

        yield return new WaitForSeconds(3);

        // Phase 2 ends the glow, and phase 3 starts a red glow.
        if (phase == 2)
        {
            bossPlayer.PlayAnimation("phase1", false);
            bossPlayer.GetView<LFActor3DView>().EndGlow();
        }
        else if (phase == 3 )
        {
            bossPlayer.PlayAnimation("phase2", false);
            bossPlayer.GetView<LFActor3DView>().StartGlow(Color.red, 1.7f);
        }

        jumpduration = 0.3f;
        curtime = 0;
        while (curtime < jumpduration)
        {
            curtime += Time.deltaTime;
            float dist = curtime * jumpdistance / jumpduration;
            pos.z = oldlocalpos.z + jumpdistance * jumpdistance - dist * dist;
            rotationobj.transform.localPosition = pos;
            yield return null;
        }

        rotationobj.transform.localPosition = oldlocalpos;
        bossPlayer.EnableTransformSync(true);
        OnJumpEnd(phase);
        
        // After landing, phase 2 waits 0.1, 1.4 and 1.6 seconds around the colour change and
        // effect, 3.1 in all; phase 3 waits 3.
        if (phase == 2)
        {
            yield return new WaitForSeconds(0.1f); //mecanim 쓸떄는 필요없는방어 코드, legacy에서는 필요
            view.ChangeColor(Color.white, 1.5f);
            yield return new WaitForSeconds(1.4f);

            Vector3 fxpos = bossPlayer.transform.position;
            LFGameManager.EffectPrefabs.CreateGameObject("BOSS/DV2/eft_boss_kg_phase_chage01",
                fxpos, Vector3.zero, 2);

            yield return new WaitForSeconds(1.6f);

        }
        else
        {
            yield return new WaitForSeconds(3);
        }

        if( chargeControlPanel != null)
        {
            chargeControlPanel.BlockInput(false);
        }
        if (mainCamera != null)
        {
            mainCamera.StartCoroutine(mainCamera.CameraMoveDirectCo(mainCamera.transform.position, myplayer.transform.position,2, true));
        }
        // The int phase is cast to BossPhaseMode, so the values 2 and 3 must match that enum.
        bossPhase = (BossPhaseMode)phase;
        bossPlayer.aiPatternCheck = true;
        bossPhaseCo = null;
    }

    /// <summary>
    /// Landing effect that lasts 3 seconds, plus a camera shake.
    /// </summary>
    void OnJumpEnd(int phase)
    {
        Vector3 pos = bossPlayer.transform.position;
        LFGameManager.EffectPrefabs.CreateGameObject("BOSS/DV2/eft_boss_kg_jump",
           pos, Vector3.zero, 3);
        
        LFCameraFollow2D mainCamera = Camera.main.GetComponent<LFCameraFollow2D>();
        if (mainCamera != null)
        {
            mainCamera.OnShakeCamera(0.5f, 0, 0.5f, 0.5f);
        }
    }

    /// <summary>
    /// Each call first destroys the current aura, and only phase 3 creates anything. The start
    /// event creates a ready effect and a repeating white colour flash. The end event creates a 2
    /// second fire effect and a long-lived aura. Both kept effects follow the spine bone.
    /// </summary>
    void OnPhaseChangeAnim(int phase, bool isstart)
    {
        if (phase3AureEffect != null)
        {
            LFGameManager.EffectPrefabs.DestoryGameObject(phase3AureEffect.gameObject, 0);
        }

        phase3AureEffect = null;
        if (phase != 3)
            return;

        Transform spinebone = Util.FindDeepChild(bossPlayer.transform, "Bip001 Spine");
        Vector3 fxpos = spinebone.position;
        if (isstart)
        {
            GameObject go = LFGameManager.EffectPrefabs.CreateGameObject("BOSS/DV2/eft_boss_kg_phase_chage02_ready",
             fxpos, Vector3.zero, 100);
            if(go)
            {
                phase3AureEffect = go.GetComponent<LFEffectResourceRoot>();
                if(phase3AureEffect != null)
                    phase3AureEffect.SetFollow(spinebone);
            }

            LFActor3DView view = bossPlayer.View as LFActor3DView;
            view.ChangeColorRepeat(Color.white, 2f, 0.2f);
        }
        else
        {
            LFGameManager.EffectPrefabs.CreateGameObject("BOSS/DV2/eft_boss_kg_phase_chage02_fire",
                fxpos, Vector3.zero, 2);

            GameObject go = LFGameManager.EffectPrefabs.CreateGameObject("BOSS/DV2/eft_boss_kg_phase_chage02_aura",
             fxpos, Vector3.zero, 10000);
            if (go)
            {
                phase3AureEffect = go.GetComponent<LFEffectResourceRoot>();
                if (phase3AureEffect != null)
                    phase3AureEffect.SetFollow(spinebone);
            }

        }
    }

    /// <summary>
    /// Entry sequence: waits until the boss is active, keeps it in Direct mode, shows the model and
    /// drops it from above, then sets FirstPhase.
    /// </summary>
    public override IEnumerator StartDirectCo()
    { 
        while (!bossPlayer.IsActive)
        {
           yield return null;
        }

        bossPhase = BossPhaseMode.Direct;
        float curtime = 0;
        float jumpduration = 0.5f;
        float jumpdistance = 16;
        LFActor3DView view = bossPlayer.View as LFActor3DView;

        GameObject rotationobj = view.rttObj;
        Vector3 oldlocalpos = rotationobj.transform.localPosition;
        rotationobj.SetActive(true);

        Vector3 pos = oldlocalpos + new Vector3(0, 0, jumpdistance);
        rotationobj.transform.localPosition = pos;
        // One frame passes with the model active before its renderers are enabled.
        yield return null;
        SkinnedMeshRenderer[] renderers = rotationobj.GetComponentsInChildren<SkinnedMeshRenderer>();

        for (int i = 0; i < renderers.Length; ++i)
            renderers[i].enabled = true;

        bossPlayer.CurrentRotation = 180;
        bossPlayer.PlayAnimation("phase1", false);
        jumpduration = 0.3f;
        curtime = 0;
        // The descent uses jumpdistance 16, so the offset is 16 squared minus dist squared and
        // falls from 256 to about 0 over 0.3 seconds. The start position is then restored exactly.
        while (curtime < jumpduration)
        {
            curtime += Time.deltaTime;
            float dist = curtime * jumpdistance / jumpduration;
            pos.z = oldlocalpos.z + jumpdistance * jumpdistance - dist * dist;
            rotationobj.transform.localPosition = pos;
            yield return null;
        }
        rotationobj.transform.localPosition = oldlocalpos;
        OnJumpEnd(1);

        bossPhase = BossPhaseMode.FirstPhase;
    }
}
