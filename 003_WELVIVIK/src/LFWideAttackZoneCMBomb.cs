/*
 * Bomb blast zone that puts actors into the Air status for 2 s and deals damage as a percentage of
 * each target's maximum HP. Network-spawned copies arm themselves in OnPhotonInstantiate by
 * setting isStart and a radius 3.0 capsule, without calling base.StartEffect. Local copies arm
 * through StartEffect. Hits count only during the first 0.1 s and reach actors regardless of team.
 * Damage is applied only offline or on the master client.
 */
using UnityEngine;

/**
 * 점사 폭탄 공격 판정 영역 
 */
public class LFWideAttackZoneCMBomb : LFWideAttackZone
{
    public LFWideAttackZoneCMBomb()
    {
    }

    /**
     네트워크로 생성된 폭탄에 대해 액터에 대한 정보가 들어오지 않는다.
     일단 클라이언트에서 판정하기 때문에 클라이언트에서만 지속 처리됨 
     */
    public override void OnPhotonInstantiate(PhotonMessageInfo info)
    {
        base.OnPhotonInstantiate(info);
        
        lifeTime = 4f;
        logicDuration = 0.1f;

        ccStatus = PlayerStatus.Air;
        ccDuration = 2f;
        blockDamage = 50;
        actorDamage = 50;

        // Arming here bypasses base.StartEffect, so mOwner is not assigned and targets is not
        // cleared; the isStart flag then stops a later StartEffect from running.
        if (isStart == false)
        {
            isStart = true;
            curDuration = 0f;

            AddCollider();
        }
    }

    public override void StartEffect(LFActor actor, Vector3 pos, bool selfdelete = false, PlayerStatus cc = PlayerStatus.None, float ccduration = 0f, int damage = 0)
    {
        if (isStart == true)
            return;

        lifeTime = 4f;
        logicDuration = 0.1f;

        ccStatus = PlayerStatus.Air;
        ccDuration = 2f;
        blockDamage = 50;
        actorDamage = 50;

        // The collider is added before base.StartEffect, which then activates the object.
        AddCollider();

        base.StartEffect(actor, pos, selfdelete);
    }

    void AddCollider()
    {
        LFEffectResourceRoot effectRes = this.GetComponent<LFEffectResourceRoot>();
        if (effectRes != null)
        {
            effectRes.AddCapsuleCollider(3.0f);
        }
    }

    /// <summary>
    /// No team check and no tile handling: any actor that enters during the first 0.1 s is hit
    /// once.
    /// </summary>
    protected override void OnTriggerEnter(Collider other)
    {
        if (curDuration >= logicDuration)
            return;

        LFActor actor = other.GetComponent<LFActor>();

        if (actor)
        {
            OnAttackActor(actor);
        }
    }

    /// <summary>
    /// Empty, so only colliders that enter are hit.
    /// </summary>
    protected override void OnTriggerStay(Collider other)
    {

    }

    protected override void OnHitActor(LFActor target)
    {
        // Dead and invincible targets return here after OnAttackActor has already recorded them,
        // so they are not retried during this activation.
        if (target.statusEffectManager.CurrentDie())
            return;

        if (target.statusEffectManager.totalEffectData.invinclible
            || target.statusEffectManager.totalEffectData.invinclibleAndNonTarget)
            return;


        // Example: MaxHp 1000 with BOMB_HPRATIO_DMG 20 gives (int)(1000 × 20 × 0.01) = 200; the
        // cast truncates toward zero.
        int dmg = (int)(target.MaxHp * LFMasterData.Instance.GetConfigDataToFloat("BOMB_HPRATIO_DMG") * 0.01f);

        // Only the master client, or a game outside a room, applies the damage and the hit effect.
        if (!PhotonNetwork.inRoom || PhotonNetwork.isMasterClient)
        {
            // 네트워크 생성 폭탄 - 어차피 로컬에서 지속 체크 처리
            target.OnHitNonPlayer(NONPLAYERDAMAGETYPE.BOMB, dmg);

            LFEffectResourceRoot res = LFGameManager.EffectPrefabs.CreateEffectRes(
                "COMMON/eft_character_common_behit",
                target.transform.position,
                Vector3.zero,
                target.photonView.viewID,
                2f);
        }
    }
}
