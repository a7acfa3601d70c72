/*
 * A ground-level marker under an actor. Init sets scale and orientation and, for players, loads a
 * charge-attack indicator prefab chosen by race and costume charge code. Each frame Update drives
 * the charge gauge from the controller's charge percentage and shows the aimed indicator at full
 * charge. It also toggles flag-carrier markers from the rule and positions the direction effect
 * for the local actor. SetStartPos and SetChargePos feed the touch positions that aim the
 * indicator. Update does nothing until Init assigns the owner.
 */
using UnityEngine;
using System.Collections.Generic;
using LFExtensionMethods;

public class LFPlayerShadowView : MonoBehaviour
{
    protected LFActor mOwner;
    /// <summary>
    /// Set only for race my. Update follows this transform while that actor is attacking.
    /// </summary>
    protected Transform footTransform;

    // 무기 IsMine 이펙트
    public GameObject myCharEffect;

    // 무기 방향 이펙트
    public GameObject myCharDirEffect;

    public GameObject myTeamBattleFlag;
    public GameObject otherTeamBattleFlag;

    public LFFilledSprite gaugeSprite;
    public GameObject chargeAttackIndicator;
    public GameObject chargeAttackRotator;
    public GameObject chargeAttackStartObj;
    public GameObject enemyIndicator;
    public GameObject myTeamIndicator;
    public GameObject myIndicator;

    /// <summary>
    /// Set by SetIndicator. When false, Update shows or hides the enemy indicator each frame
    /// depending on the owner's visibility.
    /// </summary>
    private bool isMyteam;
    public float distance;
    /// <summary>
    /// Screen-space touch positions. Their difference gives the aim direction at full charge.
    /// </summary>
    public Vector3 curTouchPos;
    public Vector3 startTouchPos;
    private static Dictionary<string, int> kk = null;

    public void Init(LFActor owner)
    {
        mOwner = owner;

        // Reset so that only a my-race player follows a center transform.
        footTransform = null;

        if (owner.type == ActorType.Player)
        {
            LFPlayer player = owner as LFPlayer;

            if (player.raceName == "my")
            {
                footTransform = owner.GetCenterTransform();
            }

            string chargeAttackFileName = "ChargeIndicator/" + GetChargeIndicatorName(player);
            Debug.Log("chargeAttackFileName : " + chargeAttackFileName);

            // Replaces any existing indicator, so calling Init again leaves a single one under
            // this view.
            if (chargeAttackIndicator != null)
                Destroy(chargeAttackIndicator);

            // The resource path is ChargeIndicator/ plus the name from GetChargeIndicatorName. The
            // Range01 child found below is the part that is rotated and scaled when aiming.
            chargeAttackIndicator = Instantiate(Resources.Load(chargeAttackFileName)) as GameObject;
            chargeAttackIndicator.transform.SetParent(transform);
            chargeAttackIndicator.transform.localPosition = Vector3.zero;
            chargeAttackIndicator.SetActive(false);

            if (LFGameManager.Instance.isInverseView)
                chargeAttackIndicator.transform.localEulerAngles = new Vector3(-90, 0, 0);

            chargeAttackRotator = Util.FindDeepChild(chargeAttackIndicator.transform, "Range01").gameObject;

            // Race kg resets the scale to one, pp uses 0.8, and other players keep the current
            // scale. Non-player actors use 0.9.
            if (player.raceName == "kg")
                transform.localScale = Vector3.one;
            else if (player.raceName == "pp")
                transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        }
        else
        {
            transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
        }

        if (myCharEffect != null)
            myCharEffect.transform.localEulerAngles = new Vector3(-90, 0);
        if (myCharDirEffect != null)
            myCharDirEffect.SetActive(owner.IsMine);
        if (myTeamBattleFlag != null)
            myTeamBattleFlag.SetActive(false);
        if (otherTeamBattleFlag != null)
            otherTeamBattleFlag.SetActive(false);

        // With inversion enabled, the marker is offset 0.4 along z, positive in inverse view and
        // negative otherwise, and turns 180 degrees in inverse view. Otherwise it sits at the
        // parent origin.
        if (LFDataManager.systemInfo.enableInverse)
        {
            transform.localPosition = new Vector3(0, 0, LFGameManager.Instance.isInverseView ? 0.4f : -0.4f);
            transform.localEulerAngles = new Vector3(90, LFGameManager.Instance.isInverseView ? 180 : 0);
        }
        else
        {
            transform.localPosition = new Vector3(0, 0, 0);
            transform.localEulerAngles = new Vector3(90, 0);
        }

        SetIndicator();
    }

    /// <summary>
    /// Maps raceName and the costume's charge code to an indicator prefab name. For most races a
    /// matching charge code selects one name and any other code selects the alternate. cg has a
    /// single name, and an unlisted race returns an empty string.
    /// </summary>
    private string GetChargeIndicatorName(LFPlayer player)
    {
        Debug.Log("racename = " + player.raceName);
        switch(player.raceName)
        {
            case "cg":return "eft_ari_cg_charmingstep";

            case "lu":
                if(player.costumeData.chargecode == "lu_chargeray")
                {
                    return "eft_ari_lu_chargeray";
                }
                else
                {
                    return "eft_ari_lu_diffusionray";
                }

                case "kg":
                if(player.costumeData.chargecode == "kg_kugastorm")
                {
                    return "eft_ari_kg_kugastorm";
                }
                else
                {
                    return "eft_ari_kg_kugarush";
                }

                case "gi":
                if(player.costumeData.chargecode == "gi_phantomthrust")
                {
                    return "eft_ari_gi_phantomthrust";
                }
                else
                {
                    return "eft_ari_gi_phantommiss";
                }

                case "pl":
                if(player.costumeData.chargecode == "pl_healandgun")
                {
                    return "eft_ari_pl_healandgun";
                }
                else
                {
                    return "eft_ari_pl_paladance";
                }

                case "my":
                if(player.costumeData.chargecode == "my_sonicclaw")
                {
                    return "eft_ari_my_sonciclaw";
                }
                else
                {
                    return "eft_ari_my_whipstrike";
                }

                case "lk" :
                if(player.costumeData.chargecode == "lk_selfbomber")
                {
                    return "eft_ari_lk_selfbomber";
                }
                else
                {
                    return "eft_ari_lk_minelauncher";
                }

                case "pp":
                if(player.costumeData.chargecode == "pp_timetrap")
                {
                    return "eft_ari_pp_timetrap";
                }
                else
                {
                    return "eft_ari_pp_timetrap";
                }
        }
        return string.Empty;
    }

    public void SetIndicator()
    {
        Debug.Log("nickname : " + mOwner.userName);
        // Boss and Direct actors get no team indicator and hide the own-character effect. Every
        // other actor shows exactly one of the own, ally or enemy indicators and records whether
        // it counts as own team.
        if (mOwner.type == ActorType.Boss || mOwner.type == ActorType.Direct)
        {
            myCharEffect.SetActive(false);
            isMyteam = false;
        }
        else
        {
            if (mOwner.IsMine)
            {
                myIndicator.SetActive(true);
                enemyIndicator.SetActive(false);
                myTeamIndicator.SetActive(false);
                isMyteam = true;
            }
            else
            {
                if (LFGameManager.Instance.Rule.IsMyTeam(mOwner))
                {
                    myIndicator.SetActive(false);
                    enemyIndicator.SetActive(false);
                    myTeamIndicator.SetActive(true);
                    isMyteam = true;
                }
                else
                {
                    myIndicator.SetActive(false);
                    enemyIndicator.SetActive(true);
                    myTeamIndicator.SetActive(false);
                    isMyteam = false;
                }
            }
        }
    }

    private void SetChargeGauge()
    {
        // Runs every frame from Update. Only Player-type actors with a gauge sprite are handled.
        if (!gaugeSprite)
        {
            return;
        }

        if (mOwner.type != ActorType.Player)
        {
            return;
        }
        LFPlayer player = mOwner as LFPlayer;
        float per = mOwner.Controller.GetChargePercent();
        gaugeSprite.FillAmount = per;

        #region 차징 이펙트 출력 처리
        // Charge callbacks run only on the process that owns the player. Between 0.3 and 1 the
        // start callback fires, and at 0 or below the end callback fires. Each callback repeats
        // every frame while its range holds.
        if (per > 0.3f && per < 1.0f)
        {
            if (player.IsProcessIsMine())
                player.OnChargeAttackStart();
        }
        else if (per <= 0.0f)
        {
            if (player.IsProcessIsMine())
                player.OnChargeAttackEnd();
        }

        if (per >= 1.0f)
        {
            if (player.IsProcessIsMine())
                player.OnChargeAttackEnd();

            var curWorldPos = Camera.main.ScreenToWorldPoint(curTouchPos);
            var inputWorldPos = Camera.main.ScreenToWorldPoint(startTouchPos);

            Vector3 dir;
            bool isDirectionShot = false;
            float touchDistance = Vector3.Distance(curTouchPos, startTouchPos);
            // A drag shorter than 20 screen units counts as no drag, so the actor's current facing
            // is used instead.
            if (touchDistance < 20)
            {
                isDirectionShot = true;
            }

            dir = curWorldPos - inputWorldPos;

            // Atan2(x, -z) gives the drag angle in degrees. For example, a drag toward -z gives 0
            // and one toward +x gives 90. Inverse view adds 180 modulo 360.
            float angle = Mathf.Atan2(dir.x, -dir.z) * Mathf.Rad2Deg;

            if (LFGameManager.Instance.isInverseView)
            {
                angle = (angle + 180) % 360;
            }

            if (isDirectionShot)
            {
                // Facing-based aim negates CurrentRotation and adds 180 outside inverse view. For
                // example, a rotation of 30 gives -30 + 180 = 150.
                angle = -mOwner.CurrentRotation;

                if (!LFGameManager.Instance.isInverseView)
                    angle = (angle + 180) % 360;
            }

            chargeAttackRotator.transform.localEulerAngles = Vector3.up * -angle;

            chargeAttackIndicator.SetActiveSafe(true);

            // 설치형 쿠나이 전용
            if (player.costumeData.chargecode == "lk_minelauncher")
            {
                // For the lk_minelauncher charge code the indicator length follows the drag. The
                // xz-plane world distance is multiplied by 3, capped at 6, then divided by 5. For
                // example, a 1-unit drag gives 3 and a scale of 0.6 on y and z.
                distance = Vector3.Distance(new Vector3(curWorldPos.x,0,curWorldPos.z), new Vector3(inputWorldPos.x,0,inputWorldPos.z)) * 3;
                distance = Mathf.Min(6, distance);
                chargeAttackRotator.transform.localScale = new Vector3(1,distance / 5,distance / 5);
            }

            if (player.IsProcessIsMine())
                player.OnChargeAttackFull();
        }
        else
        {
            // Below full charge the indicator is hidden, and the owning process gets the full-end
            // callback.
            chargeAttackIndicator.SetActiveSafe(false);

            if (player.IsProcessIsMine())
                player.OnChargeAttackFullEnd();
        }
        #endregion
    }

    public void SetStartPos(Vector3 pos)
    {
        // Both positions are set so the drag length starts at zero.
        startTouchPos = pos;
        curTouchPos = pos;
    }

    public void SetChargePos(Vector3 pos)
    {
        curTouchPos = pos;
    }

    void Update()
    {
        if (mOwner == null)
            return;

        if (LFGameManager.Instance.Rule == null)
            return;

        bool alpha = false;

        // alpha marks dead actors, and invisible actors on processes that do not own them.
        if (mOwner.statusEffectManager.CurrentDie() == true)
        {
            alpha = true;
        }

        if (mOwner.statusEffectManager.IsInvisible() == true && !mOwner.IsProcessIsMine())
        {
            alpha = true;
        }

        SetAlpha(alpha);

        SetChargeGauge();

        // The enemy indicator is hidden while a non-allied owner is dead or invisible to this
        // process.
        if (enemyIndicator != null && !isMyteam)
            enemyIndicator.SetActiveSafe(!alpha);

        LFPlayer player = mOwner as LFPlayer;

        // For my-race players, while attacking, the marker follows the center transform on x and z
        // at its own height. Otherwise it snaps back to the parent origin.
        if (player != null && player.raceName == "my" && footTransform != null)
        {
            if (mOwner.statusEffectManager.IsAttacking())
            {
                Vector3 position = footTransform.position;
                position.y = transform.position.y;
                transform.position = position;
            }
            else
            {
                transform.localPosition = Vector3.zero;
            }
        }

        // Flag carriers show the ally or enemy flag according to their team, and non-carriers show
        // neither.
        bool hasFlag = LFGameManager.Instance.Rule.HasFlagPlayer(mOwner);
        if (hasFlag)
        {
            if (LFGameManager.Instance.Rule.IsMyTeam(mOwner))
            {
                myTeamBattleFlag.SetActiveSafe(true);
                otherTeamBattleFlag.SetActiveSafe(false);
            }
            else
            {
                myTeamBattleFlag.SetActiveSafe(false);
                otherTeamBattleFlag.SetActiveSafe(true);
            }
        }
        else
        {
            myTeamBattleFlag.SetActiveSafe(false);
            otherTeamBattleFlag.SetActiveSafe(false);
        }

        UpdateMyCharDirEffect();

        CheckDown();
    }

    private void CheckDown()
    {
    }

    private void UpdateMyCharDirEffect()
    {
        // Only the local actor's direction effect moves.
        if (mOwner == null || !mOwner.IsMine || myCharDirEffect == null)
            return;

        // The effect is placed with an x radius of 1 and a z radius of 0.8 at height 10, and
        // turned to CurrentRotation minus 90, or plus 90 in inverse view.
        float rotation_delta = -90f;
        if (LFDataManager.systemInfo.enableInverse && LFGameManager.Instance.isInverseView)
            rotation_delta = 90;

        Vector2 dir = Util.DegreeToVector2(mOwner.CurrentRotation + rotation_delta);
        Vector3 position = Vector3.zero;
        position.x = dir.x * 1f;
        position.z = -dir.y * 0.8f;
        position.y = 10;
        myCharDirEffect.transform.localPosition = position;
        myCharDirEffect.transform.localEulerAngles = new Vector3(0, mOwner.CurrentRotation + rotation_delta, 0);
    }

    public void SetAlpha(bool tf)
    {
    }
}
