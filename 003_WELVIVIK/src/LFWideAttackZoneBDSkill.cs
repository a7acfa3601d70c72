/*
 * Skill zone that stiffens struck actors for 2 s, counts hits for 2 s and ends at 3 s. Actor
 * damage is scaled from the owner's attack and skill value. Damage is dealt only on the owning
 * process, while the hit visual is created on every client.
 */
using UnityEngine;


public class LFWideAttackZoneBDSkill : LFWideAttackZone
{
    public LFWideAttackZoneBDSkill()
    {
    }

    public override void StartEffect(LFActor actor, Vector3 pos, bool selfdelete = false, PlayerStatus cc = PlayerStatus.None, float ccduration = 0f, int damage = 0)
    {
        lifeTime = 3f;
        logicDuration = 2f;

        ccStatus = PlayerStatus.Stiffening;
        ccDuration = 2.0f;


        LFPlayer player = (LFPlayer)actor;
        if (player != null)
        {
            blockDamage = 50;
            // Example: GetDamage 200 with value_01 50000 gives 200 × 50000 × 0.00001 = 100 after
            // rounding.
            actorDamage = Mathf.RoundToInt(player.GetDamage() * player.skill.skillData.value_01 * 0.001f * 0.01f);
        }
        else
        {
            blockDamage = 50;
            actorDamage = 50;
        }

        base.StartEffect(actor, pos, selfdelete);
    }

    protected override void OnHitActor(LFActor target)
    {
        if (mOwner.IsProcessIsMine())
        {
            // Same hit as the base OnHitActor, but only on the owning process.
            target.OnHit(mOwner, actorDamage, ccStatus, ccDuration);
        }

        CreateHitEffect(mOwner, target);
    }

    /// <summary>
    /// The hit visual is spawned at the origin, and LFBDSKillHit.StartEffect receives the owner and
    /// the target.
    /// </summary>
    void CreateHitEffect(LFActor owner, LFActor target)
    {
        GameObject gameObject = LFGameManager.EffectPrefabs.CreateGameObject("BD/BD_SkillHit", Vector3.zero, Vector3.zero);

        if (gameObject)
        {
            LFBDSKillHit hit = gameObject.GetComponent<LFBDSKillHit>();

            if (hit)
                hit.StartEffect(owner, target);
        }
    }
}
