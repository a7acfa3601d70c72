/*
 * Sets always-run, a 50 percent run-speed bonus, a 30 percent defence bonus and a set of immunity
 * and no-potion flags while active. On start, it spawns a visual parented to the owner. On the
 * owning client, that visual also becomes an attack zone with a capsule collider. On end, it
 * destroys the visual and stops any colour coroutine it holds.
 */
using UnityEngine;

public class LFPlayerEffectSuperMove : LFPlayerStatusEffectBase
{
    private LFEffectResourceRoot    powerupMoveEffect = null;
    private Transform               effectTransform = null;

    private Coroutine               colorEffectCoroutine = null;

    public LFPlayerEffectSuperMove() : base()
    {
    }

    //---------------------------------------------------------------
    //Overrides.
    //---------------------------------------------------------------
    public override void    Awake()
    {
        base.Awake();
        
        type = PlayerEffect.SuperMove;
        effectData.alwaysRun = true;
        effectData.runSpeedIncreasingPercentage = 50;
        effectData.defenceIncreasingPercentage = 30;
        effectData.airWhenHit = true;

        effectData.airImmunization = true;
        effectData.ayaImmunization = true;
        effectData.stunImmunization = true;
        effectData.downImmunization = true;
        effectData.noPotion = true;
    }
    
    protected override void  OnStartEffect(float during)
    {
        base.OnStartEffect(during);

        if (colorEffectCoroutine != null)
        {
            mOwner.View.StopChangeColor(colorEffectCoroutine);
        }

        GameObject powerupObject = LFGameManager.EffectPrefabs.CreateGameObject("LONKY/eft_character_lk_supermove");
        // If the visual cannot be created, the method returns before any zone is set up.
        if (powerupObject == null)
            return;


        powerupMoveEffect = powerupObject.GetComponent<LFEffectResourceRoot>();
        if (powerupMoveEffect != null)
        {
            // Self-deletes after the duration, and OnEndEffect removes it earlier if the effect
            // ends first.
            powerupMoveEffect.SetSelfDelete(during);
            powerupMoveEffect.CheckFollow(mOwner);

            powerupMoveEffect.CheckAndSetEnemyEffect(mOwner);

            powerupMoveEffect.transform.parent = mOwner.transform;
        }

        // Only the owning process attaches the attack zone.
        if (mOwner.IsProcessIsMine())
        {
            LFWideAttackZoneLONKYSkill zone = Util.GetOrAddComponent<LFWideAttackZoneLONKYSkill>(powerupObject);
            if (zone != null)
            {
                // Zero damage and no crowd control are passed here; the zone component decides
                // what a hit does.
                zone.StartEffect(mOwner, mOwner.transform.position, true, PlayerStatus.None, 0, 0);
                zone.AddCapsuleCollider(1.0f);
            }
        }
    }
    protected override void  OnUpdateEffect()
    {
        base.OnUpdateEffect();
    }
    protected override void  OnEndEffect()
    {
        base.OnEndEffect();
        
        if (powerupMoveEffect != null)
        {
            LFGameManager.EffectPrefabs.DestoryGameObject(powerupMoveEffect.gameObject, 0.0f);
        }
        powerupMoveEffect = null;

        if (colorEffectCoroutine != null)
        {
            mOwner.View.StopChangeColor(colorEffectCoroutine);
            colorEffectCoroutine = null;
        }
    }
    //---------------------------------------------------------------
}
