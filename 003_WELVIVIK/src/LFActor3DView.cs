/*
 * Drives an actor's 3D character model and its visual effects. OnInit builds an "rtt" holder under
 * the actor's Order child, picks a prefab path from the actor type, and creates the model either
 * locally (asset bundle or Resources) or through Photon instantiation. SetRotationObject then
 * binds the animator controller and records the first skinned-mesh material. Actor events from the
 * base view become animator calls. A single tracked coroutine handle keeps tint, blink and fade
 * effects from stacking, and UpdateLogic mirrors the status effect manager's invisibility onto
 * renderers. The Photon serialize callback streams the model's local rotation, and a lazily
 * created name view shows name, HP, life and gauge.
 */
using Photon;

using UnityEngine;

using System.Collections;

using System.Collections.Generic;



public class LFActor3DView : LFActorView, IPunObservable

{

    /// <summary>
    /// Created anew in OnInit with a 60 degree X tilt and a type-dependent scale; every renderer
    /// walk in this view looks under its children.
    /// </summary>
    public GameObject rttObj; //랜더링할 모델들을 자식으로 가지고 있는 게임오브젝트

    /// <summary>
    /// OnChangeAngle sets this object's yaw, and OnPhotonSerializeView sends or applies its local
    /// euler angles.
    /// </summary>
    public GameObject rotationObj; //회전용 게임오브젝트

    public LFPlayerNameView nameView = null;

    public LFPlayerAnimatorController animatorContoller = null;

    public GameObject fireTargetImage;
    /// <summary>
    /// Located by name under the actor; Transform.Find returns null when no such child exists,
    /// which leaves rttObj at the scene root.
    /// </summary>
    private Transform orderTrans; //캐릭터 자식중에 Order오브젝트의 트랜스폼
    /// <summary>
    /// The invisibility state last applied by UpdateLogic, compared with the status effect
    /// manager's flag so renderers are only touched on a change; ChangeColorRaw also skips tinting
    /// while it is set unless told to ignore it.
    /// </summary>
    protected bool invisibleFlag;

    /// <summary>
    /// ResetMaterial puts this back onto renderers whose current shader is a MatCap one; when null,
    /// ResetMaterial does nothing.
    /// </summary>
    protected Material orgMaterial;

    /// <summary>
    /// The one color effect StopChangeColor can cancel; effects started with nooverlap are not
    /// stored here.
    /// </summary>
    Coroutine changeColorCoroutine = null;



    /// <summary>
    /// The object is expected to carry an LFPlayerAnimatorController, because Init is called on the
    /// result directly; OnInit and OnChangeType both finish by calling this.
    /// </summary>
    public void SetRotationObject(GameObject obj)

    {

        rotationObj = obj;

        rotationObj.transform.SetParent(rttObj.transform);

        animatorContoller = rotationObj.GetComponent<LFPlayerAnimatorController>();

        animatorContoller.Init(actorObj);



        // Cleared first so a model with no skinned meshes leaves no material from a previous
        // model.
        orgMaterial = null;

        SkinnedMeshRenderer[] rs = rotationObj.GetComponentsInChildren<SkinnedMeshRenderer>();

        // GetComponentsInChildren returns an empty array when nothing matches, so the Length check
        // is what covers meshless models.
        if(rs != null && rs.Length >= 1)

        {

            orgMaterial = rs[0].material;

        }

    }



    /// <summary>
    /// StopChangeColor runs before rttObj is replaced, so a tint left from an earlier use of this
    /// view is stopped; on the first init ChangeColorRaw returns early because rttObj is still
    /// null.
    /// </summary>
    public override void OnInit(LFActor actor)

    {

        StopChangeColor();



        base.OnInit(actor);



        orderTrans = actor.transform.Find("Order");



        string code = actor.actorCostumeCode;

        string filepath = GetFilePath();



        Debug.Log(filepath);

        rttObj = new GameObject("rtt");

        rttObj.transform.SetParent(orderTrans);

        rttObj.transform.localPosition = Vector3.zero;

        // The whole model is tilted 60 degrees on X through this holder, so rotations applied
        // later to rotationObj are local to the tilt.
        rttObj.transform.localEulerAngles = Vector3.right * 60.0f;



        //world position lock

        LFPlayerRotateOffset playerRotateOffset = Util.GetOrAddComponent<LFPlayerRotateOffset>(rttObj);

        if (playerRotateOffset != null)

        {

            playerRotateOffset.Init(actorObj);

        }







        // Costume code "cg" gets scale 1.6 and every other code 1.2; the model inherits it once
        // SetRotationObject parents it here.
        if (code == "cg")

            rttObj.transform.localScale = Vector3.one * 1.6f;

        else

            rttObj.transform.localScale = Vector3.one * 1.2f;





        // Direct actors always create their model locally, as does every actor when sync creation
        // is off; otherwise only the photonView owner instantiates over the network, and other
        // clients create nothing here.
        if ((actor.type == ActorType.Direct || LFGameManager.IsCreateObjectWithSync() == false))

        {

            if(LFDataManager.systemInfo.useAssetBundles)

            {

                // Takes the last path segment as the asset name. With no '/' the index is -1 and
                // the whole path is kept.
                int index = filepath.LastIndexOf('/');

                string resourceName = filepath.Substring(index + 1, filepath.Length - index - 1);

                string bundleName = resourceName;



                // Example: "AssetBundle/Character/Pc/abc_01" gives resourceName "abc_01" and
                // index2 3. If "abc" is in CharacterName.nameString, the bundle becomes "abc";
                // otherwise the bundle name stays "abc_01".
                int index2 = resourceName.LastIndexOf('_');

                // Names without an underscore, or starting with one, keep the bundle name equal to
                // the resource name.
                if(index2 > 0)

                {

                    string characterName = resourceName.Substring(0, index2);

                    for(int i=0;i<CharacterName.nameString.Length;i++)

                    {

                        if(CharacterName.nameString[i].Equals(characterName.ToLower()))

                        {

                            bundleName = bundleName.Substring(0, index2);



                            break;

                        }

                    }





                }

                



                // Both the bundle and the asset name are lowercased before lookup, whatever the
                // case in the costume or model data.
                rotationObj = LFGameManager.Resource.GetAssetPreLoad<GameObject>(bundleName.ToLower(), resourceName.ToLower());

            }

            else

            {

                rotationObj = Instantiate(Resources.Load(filepath)) as GameObject;

            }

            rotationObj.transform.localPosition = Vector3.zero;

            SetRotationObject(rotationObj);

        }

        else if (actor.photonView.isMine && LFGameManager.IsCreateObjectWithSync() == true)

        {

            // Master Client used for AI Prefabs

            if (actorObj.isAI && PhotonNetwork.inRoom && !PhotonNetwork.isMasterClient)

                return;



            // NPCs face their spawn trigger's rotation; other actors use identity.
            Quaternion rot = Quaternion.identity;

            if (actor.type == ActorType.Npc)

            {

                LFNpc npc = actor as LFNpc;

                rot = npc.spawnTrigger.transform.rotation;

            }



            // The actor's PhotonView id travels as instantiation data alongside the model.
            object[] objs = new object[] { actor.photonView.viewID };

            // On the master client, AI models are created as room-owned scene objects instead of
            // objects owned by this player.
            if (actorObj.isAI && PhotonNetwork.isMasterClient)

            {

                rotationObj = PhotonNetwork.InstantiateSceneObject(filepath, rttObj.transform.position, rot, 0, objs);

            }

            else

            {

                rotationObj = PhotonNetwork.Instantiate(filepath, rttObj.transform.position, rot, 0, objs);

            }

            rotationObj.transform.localPosition = Vector3.zero;

            SetRotationObject(rotationObj);

        }



        //쉐도우 초기화

        if (shadowView != null)

        {

            // Initialized after the model exists, so shadowView.Init sees the new model.
            shadowView.Init(actor);

        }



        // The target marker always starts hidden; OnFireTarget shows it.
        if(fireTargetImage != null)

        {

            fireTargetImage.SetActive(false);

        }



        if (fireTargetImage != null)

        {

            // Costume code "kg" gets a 1.2 marker scale and all others 1.
            if (code == "kg")

            {

                fireTargetImage.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);

            }

            else

            {

                fireTargetImage.transform.localScale = Vector3.one;

            }

        }

    }



    /// <summary>
    /// Swaps the model for the actor's new type while keeping the existing rttObj holder and its
    /// scale. Unlike OnInit, Direct actors are not forced onto the local path here, and a non-owner
    /// with sync creation on changes nothing.
    /// </summary>
    public override void OnChangeType(LFActor actor)

    {

        base.OnChangeType(actor);



        string code = actor.actorCostumeCode;

        string filepath = GetFilePath();



        //컨트롤 캐릭터면 CreateObject를 별다른 이유가 없다면 시도.

        if (actorObj.photonView.isMine && LFGameManager.IsCreateObjectWithSync() == true)

        {

            if (actorObj.isAI && PhotonNetwork.inRoom && !PhotonNetwork.isMasterClient)

                return;





            // The old network model is removed through Photon before the replacement is
            // instantiated with identity rotation.
            PhotonNetwork.Destroy(rotationObj);



            // Master Client used for AI Prefabs

            object[] objs = new object[] { actor.photonView.viewID };



            if (actorObj.isAI && PhotonNetwork.isMasterClient)

            {

                rotationObj = PhotonNetwork.InstantiateSceneObject(filepath, rttObj.transform.position, Quaternion.identity, 0, objs);

            }

            else

            {

                rotationObj = PhotonNetwork.Instantiate(filepath, rttObj.transform.position, Quaternion.identity, 0, objs);

            }



            rotationObj.transform.localPosition = Vector3.zero;

            SetRotationObject(rotationObj);

        }

        else if (LFGameManager.IsCreateObjectWithSync() == false)

        {

            //Destroy

            LFGameManager.EffectPrefabs.DestoryGameObject(rotationObj, 0f);



            //Create



            if(LFDataManager.systemInfo.useAssetBundles)

            {

                int index = filepath.LastIndexOf('/');

                string resourceName = filepath.Substring(index + 1, filepath.Length - index - 1);

                string bundleName = resourceName;



                int index2 = resourceName.LastIndexOf('_');

                if (index2 > 0)

                {

                    string characterName = resourceName.Substring(0, index2);

                    for (int i = 0; i < CharacterName.nameString.Length; i++)

                    {

                        if (CharacterName.nameString[i].Equals(characterName.ToLower()))

                        {

                            bundleName = bundleName.Substring(0, index2);



                            break;

                        }

                    }





                }

                rotationObj = LFGameManager.Resource.GetAssetPreLoad<GameObject>(bundleName.ToLower(), resourceName.ToLower());

            }

            else

            {

                rotationObj = Instantiate(Resources.Load(filepath), rttObj.transform.position, Quaternion.identity) as GameObject;

            }

            // The new model is parented here and again inside SetRotationObject.
            rotationObj.transform.SetParent(rttObj.transform);

            rotationObj.transform.localPosition = Vector3.zero;

            SetRotationObject(rotationObj);

        }



        //쉐도우 초기화

        if (shadowView != null)

        {

            shadowView.Init(actor);

        }

    }



    /// <summary>
    /// Builds "AssetBundle/Character/" plus a type folder and model code; e.g. a Player with
    /// costume resource "x" gives "AssetBundle/Character/Pc/x". ret copies the base path before the
    /// folder is appended, so unmatched types return the bare base path. A boss past its first
    /// phase whose phase list is empty also gets the bare base path.
    /// </summary>
    private string GetFilePath()

    {

        string path = "AssetBundle/Character/";

        string ret = path;

        switch (actorObj.type)

        {

            case ActorType.Player:

                LFPlayer myActor = actorObj as LFPlayer;

                path += "Pc/";

                ret = string.Format("{0}{1}", path, myActor.costumeData.resource);

                break;

            case ActorType.Npc:

                LFNpc npc = actorObj as LFNpc;

                path += "Npc/";

                ret = string.Format("{0}{1}", path, npc.npcData.modelcode);

                break;

            case ActorType.Boss:

                LFBossPlayer boss = actorObj as LFBossPlayer;

                path += "Boss/";

                // Bosses past the first phase use the model of the first entry in the current
                // phase data list.
                if (boss.customLogic.bossPhase > BossPhaseMode.FirstPhase)

                {

                    if (boss.customLogic.curbossPhaseDataList.Count > 0)

                        ret = string.Format("{0}{1}", path, boss.customLogic.curbossPhaseDataList[0].modelcode);

                }

                else

                {

                    ret = string.Format("{0}{1}", path, boss.bossData.modelcode);

                }

                break;

            case ActorType.Direct:

                // Direct actors use their costume code directly under the base folder, with no
                // type folder.
                ret = string.Format("{0}{1}", path, actorObj.actorCostumeCode);

                break;

        }

        return ret;

    }



    /// <summary>
    /// Only LFPlayer actors are handled; others return after the base update.
    /// </summary>
    public override void UpdateLogic(float delta)

    {

        base.UpdateLogic(delta);



        LFPlayer player = actorObj as LFPlayer;

        if (player == null || rttObj == null)

            return;



        if (player.statusEffectManager.invisibleFlag == false && player.statusEffectManager.CurrentDie() == false)

        {

            // Only the first renderer found is checked. When the actor is alive and visible but
            // that renderer is off, setting the local flag to true makes the comparison below see
            // a change. The loop then re-enables the renderers and restores full alpha.
            Renderer renderer = rttObj.GetComponentInChildren<Renderer>();

            if(renderer != null && renderer.enabled == false)

            {

                Debug.Log("player renderer error : " + player.IsMine);

                invisibleFlag = true;           //렌더러가 꺼져있는 상태로 문제 발생시 강제로 풀어줌.

            }

            

        }

        else if (player.statusEffectManager.CurrentDie())

        {

            // While dead, renderers are left alone so the death fade is not undone.
            return;

        }



        if (invisibleFlag == player.statusEffectManager.invisibleFlag)

            return;



        // From here on, this runs once per change of the invisibility state.
        invisibleFlag = player.statusEffectManager.invisibleFlag;



        Renderer[] rs = rttObj.GetComponentsInChildren<Renderer>();



        for (int i = 0; i < rs.Length; i++)

        {

            // Renderers with several materials use their last one; that material is the one
            // recolored.
            Material mat = rs[i].materials[0];

            if(rs[i].materials.Length > 1)

            {

                mat = rs[i].materials[rs[i].materials.Length-1];

            }



            if(mat != null)

            {

                // The owner, or a viewer whose local player can see invisible actors, sees the
                // model half transparent (alpha 128 of 255) with a hidden outline. Everyone else
                // has the renderer switched off.
                if (player.IsMine || LFGameManager.Instance.ActorManager.GetMyPlayer().statusEffectManager.totalEffectData.canSeeInvisible)

                {

                    // MatCap shaders are excluded from recoloring here and in ChangeColorRaw and
                    // EndGlow.
                    if (!mat.shader.name.Contains("MatCap"))

                    {

                        mat.color = new Color32(255, 255, 255, (byte)(invisibleFlag ? 128 : 255));

                        mat.SetFloat("_ColorFactor", 1);

                        mat.SetColor("_OutlineColor", new Color32(0, 0, 0, (byte)(invisibleFlag ? 0 : 255)));

                    }



                    if (!invisibleFlag)

                        rs[i].enabled = true;

                }

                else

                {

                    rs[i].enabled = !invisibleFlag;

                }

            }

        }

    }



    /// <summary>
    /// Creates the name view on first use; SetHp, SetLife and SetGauge do the same, while ShowKill
    /// expects it to exist already.
    /// </summary>
    public void SetName(bool isMine, string playerName, PunTeams.Team team)

    {

        if (nameView == null)

            CreateNameView();

        nameView.SetName(actorObj, isMine, playerName, team);

        if(shadowView != null)

        {

            shadowView.SetIndicator();

        }

    }

    public void ShowName(bool Show)

    {

        if (nameView != null)

        {

            nameView.gameObject.SetActive(Show);

        }

    }



    public void ShowHpBar(bool show)

    {



        if (nameView != null)

        {

            nameView.ShowHpbar(show);

        }

    }



    public void SetHp(int max, int cur)

    {

        if (nameView == null)

            CreateNameView();



        nameView.SetHp(max, cur);

    }

    public void SetLife(int count)

    {

        if (nameView == null)

            CreateNameView();



        nameView.SetLife(count);

    }



    public void SetGauge(float val)

    {

        // Inside a room only the owning client updates its gauge; outside a room every call goes
        // through.
        if (!actorObj.photonView.isMine && PhotonNetwork.inRoom)

            return;



        if (nameView == null)

            CreateNameView();



        nameView.SetGauge(val);

    }



    public void ShowKill()

    {

        nameView.ShowKill();

    }





    private void CreateNameView()

    {

        // The name prefab is instantiated without a parent, which is why OnDestroy removes it
        // explicitly.
        GameObject go = Instantiate(Resources.Load("Prefabs/UI/PlayerName")) as GameObject;

        nameView = go.GetComponent<LFPlayerNameView>();

        nameView.transform.localScale = Vector3.one;

    }



    public override void OnChangeAngle(float angle)

    {

        base.OnChangeAngle(angle);



        LFPlayer player = actorObj as LFPlayer;

        if (rotationObj)

        {

            // Only yaw is set, relative to rttObj, so the holder's 60 degree tilt is preserved.
            rotationObj.transform.localEulerAngles = Vector3.up * angle;

        }

    }



    public override void OnMove()

    {

        base.OnMove();



        PlayMove();

    }



    public override void OnRun()

    {

        base.OnRun();



        PlayRun();

    }



    public override void OnStop()

    {

        base.OnStop();



        PlayIdle();

    }



    public override void OnAttack()

    {

        base.OnAttack();



        PlayAttack();

    }



    public override void OnAttack(int comboCount)

    {

        base.OnAttack(comboCount);



        if (!animatorContoller)

            return;



        // Movement is cleared before the combo attack starts, as in PlayAttack and
        // PlayChargeAttack.
        animatorContoller.SetMove(false);

        animatorContoller.PlayAttack(comboCount);

    }



    public override void OnChargeAttack()

    {

        base.OnChargeAttack();

        PlayChargeAttack();

    }



    public override void OnAttackCancel()

    {

        base.OnAttackCancel();



        if (animatorContoller != null)

        {

            animatorContoller.AttackCancel();

        }

    }



    public override void OnDie()

    {

        base.OnDie();



        PlayDie();

    }

    public override void OnKnockBack()

    {

        base.OnKnockBack();



        PlayKnockBack();

        // Uses nooverlap, so the flash (white, factor 0, 0.2 s) runs untracked and does not cancel
        // a tracked effect; it only reaches LFPlayer actors.
        ChangeColor(Color.white, 0.2f, false, true);    //임시 맞는 느낌 경직과 함께 출력해줌.

    }





    public override void OnSkillUse(int id)

    {

        base.OnSkillUse(id);



        if (!animatorContoller)

            return;



        animatorContoller.Skill();

    }



    public override void OnDown()

    {

        base.OnDown();



        if (!animatorContoller)

            return;



        animatorContoller.Down();

    }



    public override void OnFireMove()

    {

        base.OnFireMove();



        if (!animatorContoller)

            return;



        animatorContoller.FireMove();

    }



    public override void OnRush()

    {

        base.OnRush();



        if (!animatorContoller)

            return;



        animatorContoller.Rush();

    }



    public override void OnWinning()

    {

        base.OnWinning();



        if (!animatorContoller)

            return;



        animatorContoller.Winning();

    }



    public override void OnExhaust()

    {

        base.OnExhaust();



        if (!animatorContoller)

            return;



        animatorContoller.Exhaust();

    }



    public override void OnBossEnd()

    {

        base.OnBossEnd();



        if (!animatorContoller)

            return;



        animatorContoller.BossEnd();

    }



    public override void OnAya()

    {

        base.OnAya();



        if (!animatorContoller)

            return;



        animatorContoller.Aya();

    }



    public override void OnStun()

    {

        base.OnStun();



        if (!animatorContoller)

            return;



        animatorContoller.StunAction();

    }



    public override void OnAir()

    {

        base.OnAir();



        if (!animatorContoller)

            return;



        animatorContoller.Air();

    }



    void PlayKnockBack()

    {

        if (!animatorContoller)

            return;



        animatorContoller.KnockBack();

    }



    void PlayAttack()

    {

        if (!animatorContoller)

            return;



        animatorContoller.SetMove(false);

        animatorContoller.PlayAttack1();

    }



    void PlayChargeAttack()

    {

        if (!animatorContoller)

            return;



        animatorContoller.SetMove(false);

        animatorContoller.PlayAttack3();

    }



    public void PlayMove()

    {

        if (!animatorContoller)

            return;



        animatorContoller.SetMove(true);

        animatorContoller.SetRun(false);

    }



    public void PlayRun()

    {

        if (!animatorContoller)

            return;



        animatorContoller.SetMove(true);

        animatorContoller.SetRun(true);

    }



    public void PlayIdle()

    {

        if (!animatorContoller)

            return;



        animatorContoller.SetMove(false);

        animatorContoller.SetRun(false);

    }



    public override void PlayAnimation(string triggerName)

    {

        if (!animatorContoller)

            return;



        animatorContoller.SetMove(false);

        animatorContoller.SetRun(false);

        animatorContoller.SetTrigger(triggerName);

    }



    public override void PlayForceAnimation(string stateName)

    {

        if (!animatorContoller)

            return;



        animatorContoller.SetMove(false);

        animatorContoller.SetRun(false);

        animatorContoller.SetPlay(stateName);

    }





    /// <summary>
    /// ApplyStatusIdle runs only when an animator controller is bound; PlayIdle's flag reset runs
    /// first either way.
    /// </summary>
    public override void ForceIdle()

    {

        PlayIdle();

        if (!animatorContoller)

            return;



        animatorContoller.ForceIdle();

        actorObj.statusEffectManager.ApplyStatusIdle();    //강제 종료시 무조건 1회.

    }



    /// <summary>
    /// Looks the controller up among this view's children rather than using animatorContoller, and
    /// always calls ApplyStatusIdle.
    /// </summary>
    public void RealForceIdle() //강제로 일시 디버프 /버프 효과에 사용됨

    {

        GetComponentInChildren<LFPlayerAnimatorController>().RealForceIdle();

        actorObj.statusEffectManager.ApplyStatusIdle();    //강제 종료시 무조건 1회.

    }



    public void PlayDie()

    {

        Debug.Log("Start PlayerDie");

        //순서가 중요함  animatorController.Die()가 가장 마지막에 들어가야함.

        StopChangeColor(); //컬러 변경도 죽을때 출력 안되도록



        // Name and shadow are hidden even when no animator is bound, but without one the method
        // returns before Die and the fade.
        if (nameView != null)

        {

            nameView.gameObject.SetActive(false);

        }



        if (shadowView != null)

        {

            shadowView.gameObject.SetActive(false);

        }



        if (!animatorContoller)

            return;



        animatorContoller.Die();

        OnFireTarget(false);



        switch (actorObj.type)

        {

            // The local player fades over 1 second after a 2 second delay; other players and NPCs
            // fade in 0.1 seconds at once. Bosses are not faded.
            case ActorType.Player:

                if (actorObj.IsMine)

                    Fade(2.0f, 1.0f);  // 테스트 이전처럼 죽을때 사라짐 : 비활성화

                else

                    Fade(0.0f, 0.1f);  // 죽을때 사라짐 : 비활성화

                break;



            case ActorType.Npc:

                Fade(0.0f, 0.1f);  // 죽을때 사라짐 : 비활성화

                break;



            case ActorType.Boss:

                break;

        }



    }

    /// <summary>
    /// Renderers are re-enabled first, reversing the SetRenderer(false) at the end of FadeCo,
    /// before glow, tint and material are reset.
    /// </summary>
    public override void PlayRevive()

    {

        SetRenderer(true);



        EndGlow();

        StopChangeColor();

        ResetMaterial();



        if (nameView != null)

        {

            nameView.gameObject.SetActive(true);

        }



        if (shadowView != null)

        {

            shadowView.gameObject.SetActive(true);

        }



        if (!animatorContoller)

            return;



        animatorContoller.ForceIdle();

    }



    void SetRenderer(bool tf)

    {

        Renderer[] rs = rttObj.GetComponentsInChildren<Renderer>();



        for (int i = 0; i < rs.Length; i++)

        {

            rs[i].enabled = tf;

        }

    }



    /// <summary>
    /// Clears glow and tint, turns every skinned renderer back on, and puts orgMaterial back only
    /// on those using a MatCap shader. It ends with a white, factor-1 tint that ignores the
    /// invisibility flag.
    /// </summary>
    public void ResetMaterial()

    {

        if (orgMaterial == null)

            return;



        EndGlow();

        StopChangeColor();



        //기존 플레이어 색이 변경되어있거나 상태이상이 남아있다면 리셋해준다.

        SkinnedMeshRenderer[] rs = rotationObj.GetComponentsInChildren<SkinnedMeshRenderer>();

        for (int i = 0; i < rs.Length; i++)

        {

            rs[i].enabled = true;



            if (rs[i].material.shader.name.Contains("MatCap") && orgMaterial != null)

            {

                rs[i].material = orgMaterial;

            }

        }





        ChangeColorRaw(Color.white, 1, true);

    }



    void KnockBack()

    {

        if (!animatorContoller)

            return;



        animatorContoller.KnockBack();

    }



    void IPunObservable.OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)

    {

        // The writer sends the model's local euler angles only when it has a model, and the reader
        // likewise consumes a value only when it has one.
        if (stream.isWriting)

        {

            if (rotationObj)

            {

                Vector3 angle = (rotationObj.transform.localEulerAngles);

                stream.SendNext(angle);

            }

        }

        else

        {

            //시각적 컨트롤의 경우 체그하지 않음.

            if (rotationObj)

            {

                LFPlayer player = actorObj as LFPlayer;

                var rotation = (Vector3)stream.ReceiveNext();



                // Inverse players receive the rotation turned half round; e.g. a received yaw of
                // 30 is applied as 210.
                if (LFDataManager.systemInfo.enableInverse && player.IsInversePlayer())

                    rotation.y += 180;



                rotationObj.transform.localEulerAngles = rotation;

            }

        }

    }



    public override void OnPhotonInstantiate(PhotonMessageInfo info)

    {

        base.OnPhotonInstantiate(info);



        PhotonView pv = GetComponent<PhotonView>();

    }



    /// <summary>
    /// StopAllCoroutines also ends untracked nooverlap effects and repeats, so the fade becomes the
    /// only running color coroutine and the tracked handle.
    /// </summary>
    public override Coroutine Fade(float delay, float duration)

    {

        StopChangeColor();

        StopAllCoroutines();



        changeColorCoroutine = StartCoroutine(FadeCo(delay, duration));

        return changeColorCoroutine;

    }



    public override Coroutine ChangeColorAnimation(Color startColor, Color endColor, float duration)

    {

        if (actorObj == null || rttObj == null)

            return null;



        if (actorObj.statusEffectManager.CurrentDie())

            return null;



        if ( (actorObj.statusEffectManager.HasEffect<LFPlayerEffectImmutabilityPALA>() == true) || actorObj.statusEffectManager.invisibleFlag)

            return null;



        StopChangeColor();



        return changeColorCoroutine;

    }



    /// <summary>
    /// Returns null without effect for non-player actors, a missing rttObj, a dead actor, the
    /// immutability effect or invisibility. With nooverlap the tint runs untracked beside any
    /// tracked one; otherwise it replaces the tracked effect. transparent selects factor 1, and
    /// otherwise factor 0.
    /// </summary>
    public override Coroutine ChangeColor(Color color, float duration, bool transparent = true, bool nooverlap = false)

    {

        LFPlayer player = actorObj as LFPlayer;

        if (player == null || rttObj == null)

            return null;



        if (player.statusEffectManager.CurrentDie())

            return null;



        //무적버프는 급격한 공속버프 공진과 같은 컬러 체인지가 보이지 않도록 처리.

        if ( (player.statusEffectManager.HasEffect<LFPlayerEffectImmutabilityPALA>() == true) || player.statusEffectManager.invisibleFlag)

            return null;



        if (nooverlap)

        {

            StartCoroutine(ChangeColorCo(color, duration, transparent));

            return null;

        }



        StopChangeColor();

        changeColorCoroutine = StartCoroutine(ChangeColorCo(color, duration, transparent));



        return changeColorCoroutine;

    }



    /// <summary>
    /// Same gates as ChangeColor; the untracked nooverlap form always passes a zero delay, so the
    /// caller's delay only applies to tracked repeats.
    /// </summary>
    public override Coroutine ChangeColorRepeat(Color color, float duration, float repeat, bool nooverlap = false, float delay = 0f)

    {

        LFPlayer player = actorObj as LFPlayer;

        if (player == null || rttObj == null)

            return null;



        if (player.statusEffectManager.CurrentDie())

            return null;



        if ( (player.statusEffectManager.HasEffect<LFPlayerEffectImmutabilityPALA>() == true) || player.statusEffectManager.invisibleFlag)

            return null;



        if (nooverlap)

        {

            StartCoroutine(ChangeColorRepeatCo(color, duration, repeat, 0f));

            return null;

        }



        StopChangeColor();

        changeColorCoroutine = StartCoroutine(ChangeColorRepeatCo(color, duration, repeat, delay));



        return changeColorCoroutine;

    }



    /// <summary>
    /// Sets color and _ColorFactor on every non-MatCap material of every renderer under rttObj.
    /// Callers pass true as the last argument to tint even while invisible.
    /// </summary>
    void ChangeColorRaw(Color color, float factor, bool notcheckInvisibleFlag = false)

    {

        if (notcheckInvisibleFlag == false && invisibleFlag == true)

            return;



        if (rttObj == null)

            return;



        Renderer[] rs = rttObj.GetComponentsInChildren<Renderer>();



        for (int i = 0; i < rs.Length; i++)

        {

            if (rs[i] == null || rs[i].materials == null || rs[i].materials.Length <= 0)

                continue;



            for (int j = 0; j < rs[i].materials.Length; j++)

            {

                if (rs[i].materials[j] != null && !rs[i].materials[j].shader.name.Contains("MatCap"))

                {

                    rs[i].materials[j].color = color;

                    rs[i].materials[j].SetFloat("_ColorFactor", factor);

                }

            }

        }

    }



    /// <summary>
    /// A caller may pass the handle it received; a handle that is no longer the tracked one is
    /// ignored, so a stale handle cannot stop a newer effect. Nothing is reset for non-player or
    /// dead actors.
    /// </summary>
    public override void StopChangeColor(Coroutine stop = null)

    {

        if (stop != null && stop != changeColorCoroutine)

            return;



        LFPlayer player = actorObj as LFPlayer;

        if (player == null || rttObj == null)

            return;



        if (player.statusEffectManager.CurrentDie())

            return;



        if (changeColorCoroutine != null)

        {

            StopCoroutine(changeColorCoroutine);

            ChangeColorRaw(Color.white, 1.0f, true);    //원래색으로 강제 설정.

            changeColorCoroutine = null;

        }

    }



    /// <summary>
    /// Calls written as StopChangeColor() bind to this overload, because C# prefers a candidate
    /// that needs no default arguments. It resets the tint even when no coroutine is running and
    /// bypasses the player and death checks.
    /// </summary>
    void StopChangeColor()

    {

        if (changeColorCoroutine != null)

        {

            StopCoroutine(changeColorCoroutine);

        }

        ChangeColorRaw(Color.white, 1.0f, true);    //원래색으로 강제 설정.

        changeColorCoroutine = null;

    }



    /// <summary>
    /// Example: with duration 1 and a 0.25 s frame, alpha becomes 0.75, then keeps falling until
    /// delta reaches duration. Renderers are then switched off; a zero duration skips straight to
    /// that.
    /// </summary>
    IEnumerator FadeCo(float delay, float duration)

    {

        Debug.Log("Start Fade Co");

        yield return new WaitForSeconds(delay);



        float delta = 0;



        ChangeColorRaw(Color.white, 1f, true);

        while (delta < duration)

        {

            yield return null;

            delta += Time.deltaTime;



            float alpha = 1 - delta / duration;

            ChangeColorRaw(new Color(1, 1, 1, alpha), 1f, true);

        }



        SetRenderer(false);



        changeColorCoroutine = null;

    }



    /// <summary>
    /// Uses the invisibility-respecting form of ChangeColorRaw, so neither tint nor restore is
    /// applied while the local flag is set.
    /// </summary>
    IEnumerator ChangeColorCo(Color color, float duration, bool transparent = true)

    {

        ChangeColorRaw(color, transparent ? 1f : 0f);



        yield return new WaitForSeconds(duration);



        ChangeColorRaw(Color.white, 1f);



        changeColorCoroutine = null;

    }



    /// <summary>
    /// Without delay the tint alternates color (factor 0) and white (factor 1) every repeat
    /// seconds. E.g. duration 1 and repeat 0.25 switches at 0, 0.25, 0.5 and 0.75, then ends white.
    /// With a delay, each cycle shows color for repeat seconds and white for delay seconds. Both
    /// durations count toward the total.
    /// </summary>
    IEnumerator ChangeColorRepeatCo(Color color, float duration, float repeat, float delay = 0f)

    {

        bool initFlag = false;

        float curtime = 0.0f;



        if (delay <= 0f)

        {

            while (curtime < duration)

            {

                ChangeColorRaw(initFlag ? Color.white : color, initFlag ? 1f : 0f);



                yield return new WaitForSeconds(repeat);

                curtime += repeat;



                initFlag = !initFlag;

            }

        }

        else

        {

            while (curtime < duration)

            {

                ChangeColorRaw(color, 0f);



                yield return new WaitForSeconds(repeat);

                curtime += repeat;



                ChangeColorRaw(Color.white, 1f);



                yield return new WaitForSeconds(delay);

                curtime += delay;

            }

        }



        ChangeColorRaw(Color.white, 1f);



        changeColorCoroutine = null;

    }



    /// <summary>
    /// The name view lives outside this object's hierarchy, so it is destroyed here with this view.
    /// </summary>
    void OnDestroy()

    {

        if (nameView != null)

        {

            GameObject.Destroy(nameView.gameObject);

            nameView = null;

        }

    }



    public override void OnFireTarget(bool enable)

    {

        if (fireTargetImage == null)

            return;





        // Cancelling the pending hide makes repeated calls restart the one-second window; passing
        // false hides the marker immediately.
        if (IsInvoking("CancelFireTarget"))

            CancelInvoke("CancelFireTarget");



        fireTargetImage.SetActive(enable != false ? true : false);



        if (enable)

            Invoke("CancelFireTarget", 1.0f);

    }



    private void CancelFireTarget()

    {

        fireTargetImage.SetActive(false);

    }



    /// <summary>
    /// ForceMove sets move on and run off, while ForceRun sets move off and run on; both first
    /// force the controller to idle.
    /// </summary>
    public void ForceMove()

    {

        if (!animatorContoller)

            return;



        animatorContoller.ForceIdle();

        animatorContoller.SetMove(true);

        animatorContoller.SetRun(false);

    }

    public void ForceRun()

    {

        if (!animatorContoller)

            return;



        animatorContoller.ForceIdle();

        animatorContoller.SetMove(false);

        animatorContoller.SetRun(true);

    }



    /// <summary>
    /// Adds the glow component on first use; an already lit glow keeps its color and intensity.
    /// </summary>
    public override void StartGlow(Color glowcolor, float glowintensity = 1.7f)

    {

        if (animatorContoller == null)

            return;



        var shaderGlow = animatorContoller.gameObject.GetComponent<shaderGlow>();

        if (null == shaderGlow)

            shaderGlow = animatorContoller.gameObject.AddComponent<shaderGlow>();



        if (shaderGlow.highlighted)

            return;



        shaderGlow.glowColor = glowcolor;

        shaderGlow.glowIntensity = glowintensity;

        shaderGlow.lightOn();

    }



    public override void EndGlow()

    {

        if (animatorContoller == null)

            return;



        var shaderGlow = animatorContoller.gameObject.GetComponent<shaderGlow>();

        if (null == shaderGlow)

            return;



        // After the glow is switched off, non-MatCap materials are set to render queue 3000,
        // Unity's transparent queue start.
        shaderGlow.lightOff();



        Renderer[] rs = rttObj.GetComponentsInChildren<Renderer>();



        for (int i = 0; i < rs.Length; i++)

        {

            if (rs[i] == null || rs[i].materials == null || rs[i].materials.Length <= 0)

                continue;



            for (int j = 0; j < rs[i].materials.Length; j++)

            {

                if (rs[i].materials[j] != null && !rs[i].materials[j].shader.name.Contains("MatCap"))

                {

                    rs[i].materials[j].renderQueue = 3000;

                }

            }

        }

    }



    /// <summary>
    /// Does nothing until a model with an animator controller has been bound.
    /// </summary>
    public override void ResetAnimation()

    {

        if (animatorContoller == null)

            return;



        animatorContoller.ResetTriggerAndBool();

    }

}
