/*
 * Provides the base trigger zone for area attacks that are not tied to tiles, plus the per-target
 * record the zone keeps. CreateWideAttackZone spawns the effect prefab through Photon when in a
 * room, and locally otherwise, in which case it also calls StartEffect. StartEffect arms the zone
 * and clears its target list. Each frame Update calls Process, which advances curDuration; trigger
 * callbacks deal damage only while curDuration is below logicDuration, and EndEffect runs once
 * curDuration reaches lifeTime. A tile or actor is recorded in targets on its first hit and
 * skipped afterwards, unless its record is removed. Subclasses set lifeTime, logicDuration, damage
 * and crowd control before calling base.StartEffect, and they override the hit hooks.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Hit record; OnAttackBlock and OnAttackActor each fill only one of targetActor and targetBlock,
/// and GetTargetInfo matches records by reference.
/// </summary>
public class LFWideAttackTargetInfo
{
    public LFActor targetActor;
    public LFTileSet targetBlock;
    /// <summary>
    /// Set to Time.time right after the hit is applied.
    /// </summary>
    public float lastHitTime;

    public static LFWideAttackTargetInfo Create(float hittime=0f, LFActor actor=null, LFTileSet block=null)
    {
        return new LFWideAttackTargetInfo(){lastHitTime = hittime, targetActor = actor, targetBlock = block};
    }
}


/**
    타일에 종속되지 않은 공격용 트리거 존 - 캡슐
 */
public class LFWideAttackZone : MonoBehaviour
{
    /// <summary>
    /// Attacker passed to StartEffect; it is the damage source and the first argument of the
    /// attackability check.
    /// </summary>
    protected LFActor mOwner;

    /// <summary>
    /// Seconds since the zone was armed, advanced in Process.
    /// </summary>
    protected float curDuration = 0f;
    protected bool isStart = false;

    /// <summary>
    /// Crowd-control type and duration, and damage for tiles and actors. Subclasses fill these
    /// before base.StartEffect, which does not copy its own cc and damage arguments into them.
    /// </summary>
    protected PlayerStatus ccStatus;
    protected float ccDuration;
    protected int blockDamage;
    protected int actorDamage;

    protected bool isSelfDelete = false;

    /// <summary>
    /// Level passed to LFTileSet.IsHitBlock to decide whether a tile counts as a hit.
    /// </summary>
    protected int blockPassLevel = 0;

    protected List<LFWideAttackTargetInfo>    targets = new List<LFWideAttackTargetInfo>();

    /// <summary>
    /// lifeTime ends the effect, and logicDuration is the window in which triggers deal damage;
    /// both default to 1 s.
    /// </summary>
    protected float lifeTime = 1f;
    protected float logicDuration = 1f;

    public string opt;

    /// <summary>
    /// When set, bSelfTest skips the attackability check in both trigger callbacks.
    /// </summary>
    protected bool    bSelfTest = false;
    protected bool    tutorialCheck = false;

    /// <summary>
    /// In a room, the master client and the other clients use different Photon spawn calls. Both
    /// pass the owner view ID, position, cc, cc duration and damage as instantiation data, and
    /// neither calls StartEffect here; duration is used only on the offline path.
    /// </summary>
    public static GameObject CreateWideAttackZone(string filename, LFActor actor, Vector3 pos, float duration = 0f, PlayerStatus cc = PlayerStatus.None, float ccduration = 0f, int damage = 0)
    {
        GameObject effect = null;

        if (PhotonNetwork.inRoom)
        {
            if( PhotonNetwork.isMasterClient )
                effect = LFGameManager.EffectPrefabs.CreateGameObjectWithPhotonMaster(filename, pos, Vector3.zero,  new object[] { actor.photonView.viewID, pos, cc, ccduration, damage });
            else
                effect = LFGameManager.EffectPrefabs.CreateGameObjectWithPhoton(filename, pos, Vector3.zero,  new object[] { actor.photonView.viewID, pos, cc, ccduration, damage });
        }
        else
        {
            effect = LFGameManager.EffectPrefabs.CreateGameObject(filename, pos, Vector3.zero, duration);

            if (effect != null)
            {
                // 이팩트에 enemy 체크
                LFEffectResourceRoot effectRes = effect.GetComponent<LFEffectResourceRoot>();

                if (effectRes)
                    effectRes.CheckAndSetEnemyEffect(actor);


                // The component found or added with the base type is started with the caller's cc
                // and damage, and with selfdelete true.
                LFWideAttackZone effescript = effect.GetOrAddComponent<LFWideAttackZone>();

                if (effescript)
                    effescript.StartEffect(actor, pos, true, cc, ccduration, damage);
            }
        }

        return effect;
    }

    public virtual void StartEffect(LFActor actor, Vector3 pos, bool selfdelete=false, PlayerStatus cc = PlayerStatus.None, float ccduration = 0f, int damage = 0)
    {
        // A running zone ignores further starts until EndEffect resets isStart.
        if (isStart)
            return;

        mOwner = actor;
        // Clearing targets lets a restarted zone hit the same actors and tiles again.
        targets.Clear();

        isStart = true;
        curDuration = 0f;
        isSelfDelete = selfdelete;

        gameObject.SetActive(true);

        // 이팩트 위치를 조정함 - 일단 6축을 고려하지 않은 2차원 방식
        LFEffectResourceRoot effectRes = this.GetComponent<LFEffectResourceRoot>();
        if (effectRes)
        {
            effectRes.ChangePosition(pos);

            // lifeTime is read here, so subclasses must set it before calling base; for example, a
            // lifeTime of 2 gives a 3 s self-delete.
            effectRes.SetSelfDelete(lifeTime + 1f);    // 오브젝트 생성후 최대 이펙트가 끝나는 시간
        }
    }

    /// <summary>
    /// Deactivates the object; the object is destroyed only if it was started with selfdelete.
    /// </summary>
    public virtual void EndEffect()
    {
        isStart = false;
        gameObject.SetActive(false);
        if (isSelfDelete)
            LFGameManager.EffectPrefabs.DestoryGameObject(gameObject);
    }

    protected virtual void OnTriggerEnter(Collider other)
    {
        // Hits stop once curDuration reaches logicDuration, although the object lives on until
        // lifeTime.
        if (curDuration >= logicDuration)
            return;

        LFTileSet tile = other.GetComponent<LFTileSet>();

        // A tile or fence ends processing for this collider, so an object that carries both a tile
        // component and an actor component is treated as a block.
        if (tile && tile.IsHitBlock(blockPassLevel))
        {
            OnAttackBlock(tile);
            return;
        }

        LFMapFenceItem fence = other.GetComponent<LFMapFenceItem>();

        if (fence)
        {
            // Fences go to the LFMapFenceItem overload, which does nothing in this class.
            OnAttackBlock(fence);
            return;
        }


        LFActor actor = other.GetComponent<LFActor>();

        if (actor)
        {
            // 디버그용 팀 검사 무시
            if (bSelfTest)
            {
                OnAttackActor(actor);
                return;
            }

            bool bAttackTeam = LFGameManager.Instance.Rule.IsAttackableTarget(mOwner, actor);

            if (bAttackTeam)
            {
                OnAttackActor(actor);
            }
        }
    }

    /// <summary>
    /// Unlike OnTriggerEnter, this callback does not check fences, and a tile hit does not return,
    /// so the actor check is still reached. It runs on every physics step, but OnAttackBlock and
    /// OnAttackActor skip targets already in the list.
    /// </summary>
    protected virtual void OnTriggerStay(Collider other)
    {
        if (curDuration >= logicDuration)
            return;

        LFTileSet tile = other.GetComponent<LFTileSet>();

        if (tile && tile.IsHitBlock(blockPassLevel))
        {
            OnAttackBlock(tile);
        }



        LFActor actor = other.GetComponent<LFActor>();

        if (actor)
        {
            // 디버그용 팀 검사 무시
            if (bSelfTest)
            {
                OnAttackActor(actor);
                return;
            }

            bool bAttackTeam = LFGameManager.Instance.Rule.IsAttackableTarget(mOwner, actor);

            if (bAttackTeam)
            {
                OnAttackActor(actor);
            }
        }
    }

    protected virtual void OnAttackBlock(LFMapFenceItem fenceItem)
    {

    }
    protected virtual void OnAttackBlock(LFTileSet block)
    {
        // Duplicate check: a tile already in targets gets no further hits.
        LFWideAttackTargetInfo targetInfo = GetTargetInfo(block);

        if (targetInfo != null)
            return;


        targetInfo = LFWideAttackTargetInfo.Create(0f, null, block);
        targets.Add(targetInfo);

        OnHitBlock(block);

        targetInfo.lastHitTime = Time.time;
    }

    protected virtual void OnAttackActor(LFActor actor)
    {
        LFWideAttackTargetInfo targetInfo = GetTargetInfo(actor);

        if (targetInfo != null)
            return;


        // The record is added before the hit hook runs.
        targetInfo = LFWideAttackTargetInfo.Create(0f, actor, null);
        targets.Add(targetInfo);

        OnHitActor(actor);

        targetInfo.lastHitTime = Time.time;
    }

    protected virtual void OnHitBlock(LFTileSet target)
    {
        target.OnHitedBlock(blockDamage, mOwner);
    }

    protected virtual void OnHitActor(LFActor target)
    {
        target.OnHit(mOwner, actorDamage, ccStatus, ccDuration);
    }


    /// <summary>
    /// Linear search by reference over one record per object struck since StartEffect.
    /// </summary>
    LFWideAttackTargetInfo GetTargetInfo(LFTileSet block)
    {
        for (int i = 0; i < targets.Count; ++i)
        {
            if (targets[i].targetBlock == block)
                return targets[i];
        }

        return null;
    }

    protected LFWideAttackTargetInfo GetTargetInfo(LFActor actor)
    {
        for (int i = 0; i < targets.Count; ++i)
        {
            if (targets[i].targetActor == actor)
                return targets[i];
        }

        return null;
    }

    /// <summary>
    /// Removes only the first record for actor, which lets that actor be hit again in this
    /// activation.
    /// </summary>
    protected void RemoveTargetInfo(LFActor actor)
    {
        for (int i = 0; i < targets.Count; ++i)
        {
            if (targets[i].targetActor == actor)
            {
                targets.Remove(targets[i]);
                return;
            }
        }
    }

    protected void Update()
    {
        if (!gameObject.activeSelf)
            return;

        // 개체 생성후 해당 이팩트의 액터가 null이고 SleepMode인 경우를 대비한 처리
        if (LFGameManager.IsCreateObjectWithSync() && mOwner != null && mOwner.GetSleepModeFlag())
        {
            LFGameManager.EffectPrefabs.DestoryGameObject(gameObject, 0.1f);
            gameObject.SetActive(false);
            return;
        }

        Process();
    }

    public virtual void Process()
    {
        if (isStart == false)
            return;

        // Example: with lifeTime 1 and logicDuration 0.5, hits count for the first 0.5 s and
        // EndEffect runs at 1 s.
        curDuration += Time.deltaTime;

        if (curDuration >= lifeTime)
        {
            EndEffect();
        }
    }

    /// <summary>
    /// Keeps the radius and centre of the capsule the effect prefab already has.
    /// </summary>
    public void AddCapsuleCollider()
    {
        CapsuleCollider coll = transform.GetOrAddComponent<CapsuleCollider>();
        AddCapsuleCollider(coll.radius, coll.center);
    }

    public void AddCapsuleCollider(float radius)
    {
        AddCapsuleCollider(radius, Vector3.zero);
    }

    public void AddCapsuleCollider(float radius, Vector3 center)
    {
        CapsuleCollider coll =  transform.GetOrAddComponent<CapsuleCollider>();

        coll.radius = radius;
        // The height equals the main camera distance and direction 1 is the Y axis, so the capsule
        // spans that distance along Y.
        coll.height = LFSYSTEMCONST.mainCameraDistance;
        coll.direction = 1;
        coll.center = center;
        coll.isTrigger = true;

        // Unity sends trigger messages only when one of the two colliders has a Rigidbody; making
        // it kinematic without gravity keeps physics from moving the zone.
        Rigidbody body = transform.GetOrAddComponent<Rigidbody>();
        body.isKinematic = true;
        body.useGravity = false;
        body.angularDrag = 0f;
    }

    /// <summary>
    /// Same setup as the capsule version, but it returns the box so the caller can adjust it
    /// further.
    /// </summary>
    public BoxCollider AddBoxCollider(Vector3 center, Vector3 size)
    {
        BoxCollider coll = transform.GetOrAddComponent<BoxCollider>();

        coll.center = center;
        coll.size = size;   
        coll.isTrigger = true;

        Rigidbody body = transform.GetOrAddComponent<Rigidbody>();

        body.isKinematic = true;
        body.useGravity = false;
        body.angularDrag = 0f;

        return coll;
    }

    /// <summary>
    /// Network-spawned copies move their effect root to the spawned transform position. StartEffect
    /// is not called here, so isStart stays false unless a subclass sets it.
    /// </summary>
    public virtual void OnPhotonInstantiate(PhotonMessageInfo info)
    {
        // 이팩트 위치를 조정함 - 일단 6축을 고려하지 않은 2차원 방식
        LFEffectResourceRoot effectRes = this.GetComponent<LFEffectResourceRoot>();
        if (effectRes)
        {
            effectRes.ChangePosition(transform.position);
        }
    }
}
