/*
 * A floating name plate that tracks an actor on screen. Each frame it projects the owner's
 * position, pushed forward by a per-race distance, through the main camera into UI camera space.
 * SetName must run first: it assigns the owner, picks green, blue or orange styling for own,
 * allied or other actors, sets up lives by game mode and hides the template objects. SetHp
 * animates the HP bar. Damage, Heal, ShowKill and the potion methods clone the hidden templates as
 * popups and record each clone, so Revive can destroy them all at once.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using LFExtensionMethods;

public class LFPlayerNameView : MonoBehaviour
{
    public LFActor mOwner;
    public GameObject hpbarRoot;
    public UILabel nameLabel;
    public UISlider hpSlider;
    public UISlider hpRedSlider;
    public Animator hitAnimator;
    public UILabel hpLabel;
    public GameObject life;
    public UILabel lifeLabel;
    public GameObject nameRoot;
    public UISlider gaugeSlider;

    public GameObject playerDamageObject;
    public GameObject playerCriDamageObject;
    public GameObject enemyDamageObject;
    public GameObject enemyCriDamageObject;
    public GameObject playerHealObject;
    public UISprite criSprite;
    public UISprite dashSprite;
    public UISprite missSprite;
    public UISprite killSprite;
    public GameObject potionGameObject;
    public UISprite dieSprite;
    public UISprite hp1Sprite;
    public UISprite hp2Sprite;
    public UISprite skillSprite;
    public UISprite atkPotionSprite;
    public UISprite spdPotionsprite;
    public float dist;
    public UISprite targetImg;

    public Transform rootTrans;

    public GameObject getShieldEffect;
    /// <summary>
    /// Seconds the shield pickup effect has been visible. Update hides the effect once this reaches
    /// 2 in Squad mode, and ShowKill resets it.
    /// </summary>
    protected float getShieldEffectTime;
    /// <summary>
    /// The running tween of the red trailing HP bar, or null when none is running, so SetHp can
    /// retarget an existing tween instead of starting another.
    /// </summary>
    Tweener hitBarTween = null;

    /// <summary>
    /// 스윙모드 테스트용
    /// </summary>
    private bool sleepModeTestFlag = true;
    /// <summary>
    /// The last sleep-mode value written into the name label. SetTestName rewrites the label only
    /// when the owner's flag differs from it.
    /// </summary>
    protected bool testIsSleepMode = false;
    protected string testPlayerName = string.Empty;
    protected PhotonPlayer testPhotonPlayer = null;

    /// <summary>
    /// The newest potion icons. Both potion methods destroy whichever icon exists before creating a
    /// new one, so only the latest icon remains.
    /// </summary>
    private GameObject curAtkObject;
    private GameObject curSpdObject;
    /// <summary>
    /// Every cloned popup, kept so RemoveAllStatusObjects can destroy them. Entries may already be
    /// destroyed, which is why that method checks each one for null.
    /// </summary>
    private List<GameObject> statusObjects = new List<GameObject>();

    void Awake()
    {
        // The red bar stays hidden except while SetHp is animating an HP loss.
        hpRedSlider.gameObject.SetActive(false);
        
        getShieldEffect.SetActive(false);
        getShieldEffectTime = 0;
    }

    void Update()
    {
        // There is nothing to track until SetName assigns an owner.
        if (mOwner == null)
            return;

        SetDist();
        Vector3 screen_pos = mOwner.transform.position;
        // Example: an owner at (0,0,0) with dist 2.1 projects the point (0,0,2.1) to a screen
        // point. The UI camera then maps that screen point back into its own world space, and z is
        // zeroed so the label stays on the UI plane.
        screen_pos = Camera.main.WorldToScreenPoint(screen_pos + Vector3.forward * dist);

        Vector3 cur_pos = UICamera.mainCamera.ScreenToWorldPoint(screen_pos);
        cur_pos.z = 0;
        transform.position = cur_pos;

        // The name root is hidden when the owner is dead, or when a non-allied owner is in a
        // transparency block or invisible. Allies stay visible in those two cases.
        bool alpha = false;

        if (mOwner.statusEffectManager.CurrentDie() == true)
        {
            alpha = true;
        }
        if (mOwner.statusEffectManager.inTransparencyBlock == true && !LFGameManager.Instance.Rule.IsMyTeam(mOwner))
        {
            alpha = true;
        }
        if (mOwner.statusEffectManager.IsInvisible() == true && !LFGameManager.Instance.Rule.IsMyTeam(mOwner))
        {
            alpha = true;
        }
        SetAlpha(alpha);

        // The shield pickup effect is timed only in Squad mode, where ShowKill turns it on. It
        // switches off after 2 seconds of accumulated frame time.
        if(LFGameManager.Instance.gameMode == LFGameManager.GameMode.Squad)
        {
            if(getShieldEffect.activeSelf)
            {
                getShieldEffectTime += Time.deltaTime;
                if(getShieldEffectTime >= 2f)
                {
                    getShieldEffect.SetActive(false);
                    getShieldEffectTime = 0;
                }
            }
        }

        // 테스트용 코드
        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            Damage(100, true, false, false);
        }
        
        // 스윙모드 테스트용 코드
        if (sleepModeTestFlag)
            SetTestName();
    }

    /// <summary>
    /// Stores the name and, for non-AI actors, the Photon owner, then forces a first label write
    /// through SetTestName(true). Update keeps calling SetTestName every frame while the test flag
    /// is set.
    /// </summary>
    private void InitTestName(string playerName)
    {
        testPlayerName = playerName;
        testIsSleepMode = false;
        testPhotonPlayer = null;
        // (Ai가 아닌 경우에만)
        if (!mOwner.isAI)
            testPhotonPlayer = mOwner.photonView.owner;

        // 테스트 이름 세팅
        SetTestName(true);
    }

    // 스윙 테스트용 코드
    private void SetTestName(bool bFirst = false)
    {
        // Offline, or for AI actors, the label keeps whatever SetName wrote.
        if (PhotonNetwork.inRoom == false)
        {
            return;
        }

        if (mOwner.isAI == true)
        {
            return;
        }

        // 모드 세팅
        bool nextIsSleepMode = mOwner.GetSleepModeFlag();
        // Only the first call or a change of the flag rewrites the label. For example, the flag
        // turning true shows the name with the <S> prefix, and turning false removes it.
        if (!bFirst && nextIsSleepMode == testIsSleepMode)
            return;
        testIsSleepMode = nextIsSleepMode;
        nameLabel.gameObject.SetActive(true);
        nameLabel.text = nextIsSleepMode ? "<S>" + testPlayerName : testPlayerName;
    }

    /// <summary>
    /// Must be called before Update and the popup methods, because it assigns the mOwner that they
    /// dereference.
    /// </summary>
    public void SetName(LFActor owner, bool mine, string playerName, PunTeams.Team team)
    {
        Debug.Log(playerName + " : " + team);
        mOwner = owner;
        UISprite filledsprite = hpSlider.foregroundWidget as UISprite;

        bool my_team = false;
        // Team rules: in the lobby every actor counts as allied. Offline, only team A is allied.
        // In a room, Story mode treats Player-type actors as allies, and other modes compare the
        // team with the local Photon player's team.
        if (LFGameManager.Instance.currentScene == LFGameManager.CurrentScene.Lobby)
        {
            my_team = true;
        }
        else if (!PhotonNetwork.inRoom)
        {
            if (team != PunTeams.Team.none && team == PunTeams.Team.A)
            {
                my_team = true;
            }
        }
        else
        {
            if (LFGameManager.Instance.gameMode == LFGameManager.GameMode.Story)
            {
                my_team = (owner.type == ActorType.Player);
            }
            else
            {
                my_team = (team != PunTeams.Team.none && team == PhotonNetwork.player.GetTeam());
            }
        }

        // Lives: Survival starts the label at 3. Story takes the remaining lives from the story
        // rule's per-player data when that data is found. Other modes leave the label unchanged.
        switch (LFGameManager.Instance.gameMode)
        {
            case LFGameManager.GameMode.Survival:
                SetLife(3);
                break;

            case LFGameManager.GameMode.TeamBattle:
                break;

            case LFGameManager.GameMode.Squad:
                break;

            case LFGameManager.GameMode.Story:
                LFStoryRule storyRule = LFGameManager.Instance.Rule as LFStoryRule;
                if (storyRule != null)
                {
                    LFPlayer player = owner as LFPlayer;
                    if (player != null)
                    {
                        LFStoryPlayerData spd = storyRule.GetStoryPlayerData(player.ID);
                        if (spd != null)
                        {
                            SetLife(spd.remainLife);
                        }
                    }
                }
                break;

            default:
                break;
        }
        // The life counter is hidden in TeamBattle and Squad, in the lobby, and for any non-player
        // actor.
        if (LFGameManager.Instance.gameMode == LFGameManager.GameMode.TeamBattle ||
            LFGameManager.Instance.gameMode == LFGameManager.GameMode.Squad ||
            LFGameManager.Instance.currentScene == LFGameManager.CurrentScene.Lobby || owner.type != ActorType.Player)
        {
            life.SetActive(false);
        }

        nameLabel.gameObject.SetActive(true);
        nameLabel.text = playerName;
        // The own actor is green, allies blue and others orange. The HP bar sprite follows the
        // same three-way choice.
        nameLabel.color = mine ? LFColorDefine.GREEN : (my_team ? LFColorDefine.BLUE : LFColorDefine.ORANGE);
        lifeLabel.color = mine ? LFColorDefine.GREEN : (my_team ? LFColorDefine.BLUE : LFColorDefine.ORANGE);
        filledsprite.spriteName = mine ? "gage_my" : (my_team ? "gage_team" : "gage_enemy");
        // These objects are templates that the popup methods clone, so the originals stay hidden.
        missSprite.gameObject.SetActive(false);
        killSprite.gameObject.SetActive(false);
        enemyCriDamageObject.SetActive(false);
        enemyDamageObject.SetActive(false);
        playerDamageObject.SetActive(false);
        playerCriDamageObject.SetActive(false);
        playerHealObject.SetActive(false);
        targetImg.gameObject.SetActive(false);
        gameObject.SetActive(true);
        SetDist();

        // 스윙 테스트용 코드
        if (sleepModeTestFlag)
            InitTestName(playerName);
    }

    public void SetHp(int max, int cur)
    {
        // The ratio of current to max HP, for example 30 of 120 gives 0.25. max must be non-zero
        // for the ratio to be meaningful.
        float ratio = (float)cur / (float)max;

        // hit bar
        if (hpSlider.value > ratio)
        {
            hpRedSlider.gameObject.SetActive(true);

            var from = hpSlider.value;
            var to = ratio;

            // If a drop is already animating, the tween is retargeted from the red bar's current
            // value to the new ratio, so two tweens never fight over the bar.
            if (hitBarTween != null)
            {
                hitBarTween.ChangeValues(hpRedSlider.value, to, 0.5f);
            }
            else
            {
                hitBarTween = DOTween.To(x => hpRedSlider.value = x, from, to, 0.5f).SetDelay(0.2f).OnComplete(() =>
                {
                    hpRedSlider.gameObject.SetActive(false);
                    hitBarTween = null;
                });
            }

            // Sets the hit animation flag only when it is not already set.
            bool hit = hitAnimator.GetBool(LFAnimatorHash.on);

            if (hit == false)
            {
                hitAnimator.SetBool(LFAnimatorHash.on, true);
            }
        }

        // The main bar jumps straight to the new ratio, so increases never show the red bar.
        hpSlider.value = ratio;
        hpLabel.text = cur.ToString();
    }

    public void SetLife(int count)
    {
        // Example: a count of 3 shows as X3.
        lifeLabel.text = "X" + count;
    }

    public void SetTargetImg()
    {
        // SetName hides this marker again on the next setup.
        targetImg.gameObject.SetActive(true);
        switch (mOwner.type)
        {
            case ActorType.Player:
                break;
            case ActorType.Npc:
                break;
            case ActorType.Boss:
                break;
        }
    }

    public void ShowKill()
    {
        // Clones the kill sprite as a popup that rises to local y 123 over one second.
        var killObject = Instantiate(killSprite.gameObject, killSprite.transform.parent);
        killObject.SetActive(true);
        killObject.transform.DOLocalMoveY(123, 1);
        statusObjects.Add(killObject);

        if(LFGameManager.Instance.gameMode == LFGameManager.GameMode.Squad)
        {
            // Toggling the shield effect off and then on restarts it even if it was already
            // showing, and the timer starts again from zero.
            getShieldEffect.SetActive(false);
            getShieldEffect.SetActive(true);
            getShieldEffectTime = 0;
            LFSoundManager.Instance.Play(SoundName.GetShild);
        }
    }

    public void Damage(int damage, bool isCritical, bool isAvoid, bool isDashAttack)
    {
        // A zero hit that was not avoided shows nothing. A miss is shown whatever the damage
        // value.
        if (!isAvoid && damage == 0)
            return;

        if (isAvoid)
        {
            var g = Instantiate(missSprite.gameObject, missSprite.transform.parent);
            g.SetActive(true);
            g.transform.DOLocalMoveY(100, 1);
            statusObjects.Add(g);
        }
        else
        {
            // The popup template depends on whether the owner is the local player's actor and
            // whether the hit was critical, which gives four variants.
            GameObject src = null;
            if (mOwner.IsMine)
            {
                if (isCritical)
                    src = playerCriDamageObject;
                else
                    src = playerDamageObject;
            }
            else
            {
                if (isCritical)
                    src = enemyCriDamageObject;
                else
                    src = enemyDamageObject;
            }

            var g = Instantiate(src, src.transform.parent);
            // LFDamageComponent.Set both activates the clone and writes the amount.
            g.GetComponent<LFDamageComponent>().Set(damage);
            statusObjects.Add(g);
        }
    }

    public void Heal(int value)
    {
        // Zero heals show nothing. Any other value clones the heal template, writes the amount and
        // floats it to local y 100 over one second.
        if (value == 0)
            return;

        var g = Instantiate(playerHealObject, playerHealObject.transform.parent);
        g.GetComponent<LFDamageComponent>().Set(value);
        g.transform.DOLocalMoveY(100, 1);
        statusObjects.Add(g);
    }

    public void ShowPotion(bool hp1, bool hp2, bool skill)
    {
        var g = Instantiate(potionGameObject, potionGameObject.transform.parent);
        // The popup shows only the sprites whose flags are true, through LFHPComponent.Set.
        g.GetComponent<LFHPComponent>().Set(hp1, hp2, skill);
        g.transform.DOLocalMoveY(123, 1);
        statusObjects.Add(g);
    }

    public void ShowDie()
    {
    }

    public void Revive()
    {
        // Clears every popup still alive, including the potion icons.
        RemoveAllStatusObjects();
    }

    public void ShowSpeedPotion()
    {
        // Destroys any current potion icon of either kind before showing the new one.
        if (curAtkObject != null)
        {
            Destroy(curAtkObject);
        }
        if(curSpdObject != null)
        {
            Destroy(curSpdObject);
        }

        var g = Instantiate(spdPotionsprite.gameObject, spdPotionsprite.transform.parent);
        g.SetActive(true);
        curSpdObject = g;
        statusObjects.Add(g);
    }

    public void ShowAttackPotion()
    {
        if(curAtkObject != null)
        {
            Destroy(curAtkObject);
        }
        if(curSpdObject != null)
        {
            Destroy(curSpdObject);
        }

        var g = Instantiate(atkPotionSprite.gameObject, atkPotionSprite.transform.parent);
        g.SetActive(true);
        curAtkObject = g;
        statusObjects.Add(g);
    }

    public void RemoveAllStatusObjects()
    {
        // Destroy is skipped for entries that are already gone, and the list is cleared afterwards
        // so it starts empty again.
        for (int i = 0; i < statusObjects.Count; ++i)
        {
            if (statusObjects[i] != null)
                Destroy(statusObjects[i]);
        }
        statusObjects.Clear();
    }

    public void SetAlpha(bool tf)
    {
        // true hides the name root and false shows it. A missing root is ignored.
        if (nameRoot != null)
            nameRoot.SetActiveSafe(!tf);
    }

    private void SetDist()
    {
        // Sets the forward offset used by Update. It defaults to 2.1 and is overridden per
        // raceName. Bosses always get 4.4 because that check runs last: a boss whose raceName is
        // lk still ends at 4.4.
        dist = 2.1f;

        LFPlayer player = mOwner as LFPlayer;
        if (player != null)
        {
            if (player.raceName == "lk")
                dist = 2.5f;
            else if (player.raceName == "lu")
                dist = 1.8f;
            else if (player.raceName == "kg")
                dist = 2.2f;
            else if (player.raceName == "my")
                dist = 2.1f;
            else if (player.raceName == "gi")
                dist = 1.9f;

            if (player.raceName == "pp")
                dist = 1.7f;
            else if (player.raceName == "pl")
                dist = 2.3f;
            else if (player.raceName == "cg")
                dist = 2.3f;
        }

        if (mOwner.isBoss)
            dist = 4.4f;
    }

    public void SetGauge(float val)
    {
        // The gauge is hidden at zero or below and shown for positive values. The value is
        // assigned either way.
        gaugeSlider.gameObject.SetActive(val > 0);
        gaugeSlider.value = val;
    }

    public void ShowHpbar(bool show)
    {
        hpbarRoot.SetActive(show);
    }
}
