/*
 * Runs a story chapter's exit portal. It shows one of three effects (disabled, enabled or active)
 * and ends the chapter once every team member who is not game over stands inside it. Entry and
 * exit are detected only for the locally owned player, only after chapterComplete, and only while
 * the chapter index captured at Init still matches the current one. Online, entry and exit go out
 * through SendPortalIn and SendPortalOut. Offline, entry calls OnEnterPlayer directly.
 * OnEnterPlayer and OnOutPlayer keep goalPlayers, the list of view IDs inside, up to date. The
 * master or offline client checks it after each entry and ends the chapter once, guarded by used.
 */
using UnityEngine;
using System.Collections.Generic;


public class LFPortalTrigger : LFTrigger
{
    public static bool isGizmoShow = false;

    /// <summary>
    /// Set when the chapter end has been issued; after that, every callback returns at once.
    /// </summary>
    private bool used = false;
    private LFEffectResourceRoot disableEffect;
    private LFEffectResourceRoot enableEffect;
    private LFEffectResourceRoot activeEffect;
    private string effectPath = "Common/";

    public string disableEffectName = "eft_portal_disable";
    public string enableEffectName = "eft_portal_enable";
    public string activeEffectName = "eft_portal_active";

    [HideInInspector]
    public int portalNumber;
    private float radius = 2f; // 포탈 범위
    /// <summary>
    /// Captured at Init; it stays 0 when the rule is not a story rule.
    /// </summary>
    private int chapterIndex;
    /// <summary>
    /// View IDs of the players currently inside the portal, without duplicates.
    /// </summary>
    public List<int> goalPlayers = new List<int>();

    public override void Init(LFMapTrigger maptrigger)
    {
        base.Init(maptrigger);

        used = false;
        goalPlayers.Clear();

        LFStoryRule storyRule = LFGameManager.Instance.Rule as LFStoryRule;
        if (storyRule != null)
            chapterIndex = storyRule.GetChapterIndex();

        // Effect creation is skipped when EffectPrefabs is not yet available, because
        // DisablePortal dereferences it.
        if (LFGameManager.EffectPrefabs != null)
            DisablePortal();

        mapTriggerType = MapTriggerType.PORTAL;

    }

    void OnDestroy()
    {
        if (disableEffect != null)
            GameObject.Destroy(disableEffect.gameObject);

        if (enableEffect != null)
            GameObject.Destroy(enableEffect.gameObject);

        if (activeEffect != null)
            GameObject.Destroy(activeEffect.gameObject);
    }

    /// <summary>
    /// Unlike the other two effect methods, this one only adds the disabled effect and leaves any
    /// other effect in place.
    /// </summary>
    public void DisablePortal()
    {
        if (disableEffect == null)
        {
            disableEffect = LFGameManager.EffectPrefabs.CreateCommonEffect(effectPath + disableEffectName, transform.position, Vector3.zero);
        }
    }

    public void EnablePortal()
    {
        // Each effect method destroys the other looks first; Unity's overloaded null check makes a
        // destroyed field read as null afterwards, so a later call can recreate that effect.
        if (disableEffect != null)
            GameObject.Destroy(disableEffect.gameObject);

        if (activeEffect != null)
            GameObject.Destroy(activeEffect.gameObject);

        if (enableEffect == null)
        {
            enableEffect = LFGameManager.EffectPrefabs.CreateCommonEffect(effectPath + enableEffectName, transform.position, Vector3.zero);
        }
    }

    public void ActivePortal()
    {
        if (disableEffect != null)
            GameObject.Destroy(disableEffect.gameObject);

        if (enableEffect != null)
            GameObject.Destroy(enableEffect.gameObject);

        if (activeEffect == null)
        {
            activeEffect = LFGameManager.EffectPrefabs.CreateCommonEffect(effectPath + activeEffectName, transform.position, Vector3.zero);
        }
    }

    protected override void OnTriggerEnter(Collider other)
    {
        LFStoryRule curRule = LFGameManager.Instance.Rule as LFStoryRule;
        if (used || !curRule.IsGameStart || !curRule.chapterComplete) return;

        LFPlayer player = other.gameObject.GetComponent<LFPlayer>();
        if (player == null) return;

        if (!player.IsProcessIsMine())
            return;

        // A player already recorded is not sent again, which filters the repeated enter events of
        // one stay.
        if (IsAlreadyGoal(player.photonView.viewID))
            return;

        // Ignores portals left over from an earlier chapter.
        if (chapterIndex != curRule.GetChapterIndex())
            return;

        if (PhotonNetwork.inRoom)
            Singleton<LFNetworkManager>.Instance.SendPortalIn(player.photonView.viewID, uniqueID, curRule.GetChapterIndex());
        else
            OnEnterPlayer(player.photonView.viewID);
    }

    protected override void OnTriggerExit(Collider other)
    {
        LFStoryRule curRule = LFGameManager.Instance.Rule as LFStoryRule;
        if (used || !curRule.IsGameStart || !curRule.chapterComplete) return;

        LFPlayer player = other.gameObject.GetComponent<LFPlayer>();
        if (player == null) return;

        if (!player.IsProcessIsMine())
            return;

        // Exit is reported only for a player who is recorded as inside.
        if (!IsAlreadyGoal(player.photonView.viewID))
            return;

        if (chapterIndex != curRule.GetChapterIndex())
            return;

        if (PhotonNetwork.inRoom)
            Singleton<LFNetworkManager>.Instance.SendPortalOut(player.photonView.viewID, uniqueID, curRule.GetChapterIndex());
    }

    public void OnEnterPlayer(int viewid)
    {
        LFStoryRule curRule = LFGameManager.Instance.Rule as LFStoryRule;

        // Unlike the trigger callback, this does not require chapterComplete, so a received entry
        // is applied even if the local rule lags.
        if (used || !curRule.IsGameStart) return;

        if (!goalPlayers.Contains(viewid))
        {
            goalPlayers.Add(viewid);
        }

        ActivePortal();

        LFPlayer myPlayer = LFGameManager.Instance.ActorManager.GetMyPlayer();


        // Non-master clients still record the player and show the active effect, but only the
        // master decides the chapter end.
        if (PhotonNetwork.inRoom && !PhotonNetwork.isMasterClient)
            return;

        if (CheckOurTeamAllEnter())
        {
            if (PhotonNetwork.inRoom)
                Singleton<LFNetworkManager>.Instance.SendServerPluginChapterEnd(myPlayer.uuid, curRule.GetChapterIndex(), curRule.curChapterData.chapter_code);
            else
                curRule.ChapterEnd();

            used = true;
        }
    }

    public void OnOutPlayer(int viewid)
    {
        LFStoryRule curRule = LFGameManager.Instance.Rule as LFStoryRule;
        if (used || !curRule.IsGameStart) return;

        if (goalPlayers.Contains(viewid))
        {
            goalPlayers.Remove(viewid);
            // The portal goes back to the enabled look only when the last player leaves and the
            // chapter is complete.
            if (goalPlayers.Count <= 0 && curRule.chapterComplete)
            {
                EnablePortal();
            }
        }
    }

    /// <summary>
    /// Returns false for a missing or empty team. Members with isGameOver are skipped, so with
    /// three members, one of them game over and the other two in goalPlayers, the result is true.
    /// </summary>
    bool CheckOurTeamAllEnter()
    {
        List<LFActor> ourTeamList = LFGameManager.Instance.Rule.OurTeamList;
        if (ourTeamList == null || ourTeamList.Count <= 0)
            return false;

        for (int i = 0; i < ourTeamList.Count; ++i)
        {
            // Every member must be an LFPlayer with a photonView, or the lookups below throw.
            LFPlayer player = ourTeamList[i] as LFPlayer;
            Debug.Log("CheckOurTeamAllEnter :" + i + ":" + player.name + ":" + player.photonView);

            if (player.isGameOver)
                continue;

            if (!IsAlreadyGoal(player.photonView.viewID))
                return false;
        }

        return true;
    }

    /// <summary>
    /// A linear search with the same result as goalPlayers.Contains.
    /// </summary>
    bool IsAlreadyGoal(int id)
    {
        for (int i = 0; i < goalPlayers.Count; ++i)
        {
            if (goalPlayers[i] == id)
                return true;
        }

        return false;
    }
}
