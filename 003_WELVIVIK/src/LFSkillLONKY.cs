/*
 * Runs the LONKY active skill, four mines thrown outward that explode at their landing points.
 * UseSkill empties the charge and starts SkillStartCo, which waits on cOnUseSkill and then calls
 * OnBomb at each stored landing point. cOnUseSkill applies the skill status, throws the mines
 * through CreateBombEffects, ends the status after one second and waits until the explosion time
 * has passed since the throw. Only the SkillStartCo path explodes the mines; OnUseSkill throws
 * them without calling OnBomb.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LFSkillLONKY : LFSkillBase
{
    Coroutine skillCoroutine = null;
    Coroutine useSkillCoroutine = null;

    protected GameObject[] bombEffects = null;
    protected Vector3[] bombPositions = null;

    public LFSkillLONKY()
    {
    }

    void Awake()
    {
    }

    public override void Start()
    {
        base.Start();
    }

    public override bool UseSkill()
    {
        if(skillCoroutine != null || RemainSkillTime > 0)
        {
            return false;
        }

        base.UseSkill();
        skillCoroutine = StartCoroutine(SkillStartCo());

        return true;
    }

    public override void OnUseSkill(LFActor target)
    {
        useSkillCoroutine = StartCoroutine(cOnUseSkill());
    }

    /// <summary>
    /// Throws one effect along each of +x, -x, +z and -z. Each starts 0.1 from the owner, tweens
    /// out to distance over moveduration and removes itself after duration. The landing points are
    /// kept in bombPositions for OnBomb.
    /// </summary>
    void CreateBombEffects(float distance, float moveduration = 0.2f, float duration = 2.0f)
    {
        ClearBombEffects();

        Vector3[] dir1 = new Vector3[4]
        {
            new Vector3(1, 0, 0),
            new Vector3(-1, 0, 0),
            new Vector3(0, 0, 1),
            new Vector3(0, 0, -1),
        };
        bombEffects = new GameObject[4];
        bombPositions = new Vector3[4];

        for (int i=0; i<dir1.Length; ++i)
        {
            Vector3 startpos = transform.position + dir1[i] * 0.1f;
            Vector3 pos = transform.position + dir1[i] * distance;
            GameObject obj = LFGameManager.EffectPrefabs.CreateGameObject("LONKY/eft_character_lk_active_bomb", startpos, Vector3.zero, 2.0f);
            LFEffectResourceRoot root = obj.GetComponent<LFEffectResourceRoot>();
            if (root)
            {
                root.SetSelfDelete(duration);
                root.CheckAndSetEnemyEffect(mOwner);
            }

            bombEffects[i] = obj;

            TweenPosition.Begin(obj, moveduration, pos);

            bombPositions[i] = pos;
        }
    }

    void ClearBombEffects()
    {
        if (bombEffects != null)
        {
            for (int i = 0; i < bombEffects.Length; ++i)
            {
                GameObject effect = bombEffects[i];
                LFGameManager.EffectPrefabs.DestoryGameObject(effect);
            }
        }
        bombEffects = null;
        bombPositions = null;
    }

    IEnumerator cOnUseSkill()
    {
        // Leftover effects from an earlier throw are destroyed, while bombPositions is left for
        // CreateBombEffects to replace.
        if (bombEffects != null)
        {
            for (int i = 0; i < bombEffects.Length; ++i)
            {
                GameObject effect = bombEffects[i];
                LFGameManager.EffectPrefabs.DestoryGameObject(effect);
            }
            bombEffects = null;
        }

        mOwner.CurrentRotation = 180;
        mOwner.statusEffectManager.ApplySkill();

        if (mOwner.IsMine)
        {
            LFCameraFollow2D follow2D = Camera.main.GetComponent<LFCameraFollow2D>();
            if (follow2D)
                follow2D.StartSkillAnimation(0.1f, 0.7f, 0.1f);
        }

        yield return new WaitForSeconds(0.1f);

        //distance / bullet speed == duration
        //distance 일정, bullet speed로 날아가는 시간을 조정
        float bombmoveduration = (2.0f / LFMasterData.Instance.GetConfigDataToFloat("ACTIVE_LK_BULLET_SPEED"));
        float boomduration = LFMasterData.Instance.GetConfigDataToFloat("ACTIVE_LK_MINE_EXPLOSION_TIME");
        // The flight distance is fixed at 2, so a configured bullet speed of 10 gives 2 / 10 = 0.2
        // seconds of flight.
        CreateBombEffects(2.0f, bombmoveduration, boomduration);

        yield return new WaitForSeconds(1.0f);
        mOwner.statusEffectManager.OnEndSkill();

        //bomb 투척 이후에 폭발하는 시점 까지 기다리기
        yield return new WaitForSeconds(boomduration - 1.0f);

        // With the 1-second wait before OnEndSkill, the total since the throw equals boomduration:
        // with boomduration 3 the last wait is 2 seconds, matching the effects' self-delete time.
        useSkillCoroutine = null;
    }

    IEnumerator SkillStartCo()
    {
        useSkillCoroutine = StartCoroutine(cOnUseSkill());
        yield return useSkillCoroutine;

        // Four matches the directions used in CreateBombEffects.
        for (int i = 0; i < 4; ++i)
        {
            OnBomb(bombPositions[i]);
        }

        skillCoroutine = null;
    }

    public void OnBomb(Vector3 pos)
    {
        // Only the process owner creates the damaging explosions.
        if(mOwner.IsProcessIsMine() == false)
            return;

        LFEffectResourceRoot effectroot = LFGameManager.EffectPrefabs.CreateEffectRes("LONKY/eft_character_lk_minelauncher_behit",pos, Vector3.zero, mOwner.photonView.viewID, 5.0f);
        effectroot.AddCapsuleCollider(2);
        LFWideAttackZoneLONKYBomb lonkyBomb = Util.GetOrAddComponent<LFWideAttackZoneLONKYBomb>(effectroot.transform);

        lonkyBomb.StartEffect(mOwner, pos, true);

        // The config value is a percentage, so 20 becomes 0.2.
        lonkyBomb.SetData(LFMasterData.Instance.GetConfigDataToFloat("ACTIVE_LK_HPRATIO_DMG") * 0.01f);
    }

    public override void OnClearSkill()
    {
        if(skillCoroutine != null)
        {
            StopCoroutine(skillCoroutine);
            skillCoroutine = null;
        }
        if (useSkillCoroutine != null)
        {
            StopCoroutine(useSkillCoroutine);
            useSkillCoroutine = null;
            // Only called when cOnUseSkill was cut short. Stopping SkillStartCo early also skips
            // OnBomb, so no explosion happens.
            mOwner.statusEffectManager.OnEndSkill();
        }
    }
}
