/*
 * Attaches two visuals that follow the owner each frame for the effect's duration. When the effect
 * leaves through Bye, it detonates. On the owning client, detonation spawns a hit effect with a
 * capsule collider and an attack zone whose damage ratio comes from config, and it can stiffen the
 * owner. The Down status calls OnBomb(false) directly and then removes this effect.
 * IsNotRemoveEffect returns true.
 */
using UnityEngine;

public class LFPlayerEffectSelfBomber : LFPlayerStatusEffectBase
{
    private LFEffectResourceRoot headEffect = null;
    private LFEffectResourceRoot rangeEffect = null;

    public LFPlayerEffectSelfBomber() : base()
    {
    }

    //---------------------------------------------------------------
    //Overrides.
    //---------------------------------------------------------------
    public override void    Awake()
    {
        base.Awake();

        type = PlayerEffect.SelfBomber;
    }

    protected override void  OnStartEffect(float during)
    {
        base.OnStartEffect(during);

        GameObject effObject = LFGameManager.EffectPrefabs.CreateGameObject("LONKY/eft_character_lk_selfbomber_missile");
        if (effObject != null)
        {
            headEffect = effObject.GetComponent<LFEffectResourceRoot>();
            if (headEffect != null)
            {
                Transform playerPos = mOwner.transform;
                // Both visuals self-delete after the effect's duration, and OnEndEffect destroys
                // them earlier if the effect ends first.
                headEffect.SetSelfDelete(during);
                headEffect.ChangePosition(playerPos.position);
                headEffect.CheckAndSetEnemyEffect(mOwner);
            }
        }

        effObject                   = LFGameManager.EffectPrefabs.CreateGameObject("LONKY/eft_character_lk_selfbomber_active");
        if (effObject != null)
        {
            rangeEffect = effObject.GetComponent<LFEffectResourceRoot>();
            if (rangeEffect != null)
            {
                Transform playerPos = mOwner.transform;
                rangeEffect.SetSelfDelete(during);
                rangeEffect.ChangePosition(playerPos.position);
                rangeEffect.CheckAndSetEnemyEffect(mOwner);
            }
        }
    }
    protected override void  OnUpdateEffect()
    {
        base.OnUpdateEffect();
        
        // The visuals are not parented, so their positions are updated by hand every frame.
        if (headEffect != null)
        {
            headEffect.ChangePosition(mOwner.transform.position);
        }
        if (rangeEffect != null)
        {
            rangeEffect.ChangePosition(mOwner.transform.position);
        }
    }
    protected override void  Bye()
    {
        // Detonation happens before the base teardown runs.
        OnBomb();
        base.Bye();
    }

    public void             OnBomb(bool isstun = true)
    {
        // Non-owning processes spawn nothing, so only one explosion and zone are made per bomb.
        if (mOwner.IsProcessIsMine() == false)
        {
            return;
        }

        // Placed at this component's transform position and tied to the owner's photon view ID,
        // with a 5 s lifetime.
        LFEffectResourceRoot effect = LFGameManager.EffectPrefabs.CreateEffectRes("LONKY/eft_character_lk_minelauncher_behit", transform.position, Vector3.zero, mOwner.photonView.viewID, 5.0f, true);
        effect.AddCapsuleCollider(3.0f);

        LFWideAttackZoneLONKYBomb zone = Util.GetOrAddComponent<LFWideAttackZoneLONKYBomb>(effect.transform);
        // The zone gets no crowd control and zero base damage, and its damage comes from SetData
        // below.
        zone.StartEffect(mOwner, transform.position, true, PlayerStatus.None, 0, 0);
        // Turns the configured percentage into a fraction; for example, 30 becomes 0.3.
        zone.SetData(LFMasterData.Instance.GetConfigDataToFloat("CHARGE_SELFBOMBER_HPRATIO_DMG") * 0.01f);

        // The default is true; Down passes false so that the owner is not also stiffened while
        // knocked down.
        if (isstun)
        {
            mOwner.statusEffectManager.SetPlayerStatus(PlayerStatus.Stiffening, LFMasterData.Instance.GetConfigDataToFloat("CHARGE_SELFBOMBER_RIGID_WALLHIT"));            
        }
    }

    //---------------------------------------------------------------
    protected override void  OnEndEffect()
    {
        base.OnEndEffect();
        
        if (headEffect != null)
        {
            LFGameManager.EffectPrefabs.DestoryGameObject(headEffect.gameObject, 0.0f);
        }
        headEffect = null;

        if (rangeEffect != null)
        {
            LFGameManager.EffectPrefabs.DestoryGameObject(rangeEffect.gameObject, 0.0f);
        }
        rangeEffect = null;
    }
    
    public override bool    IsNotRemoveEffect()
    {
        return true;
    }

}
