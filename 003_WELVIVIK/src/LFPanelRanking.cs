/*
 * Shows a season ranking list, the player's own standing and a season-reward table built from
 * master tier data. A caller supplies a ResRankingV3 through setupRankingPanel, which stores it
 * and the view type. That call then fills the reward table, rebuilds the rank rows for the chosen
 * view and fills the player's tier, score, rank and season end. Later tab clicks reuse the stored
 * rankingInfo. The previous-season button fetches older rankings and hands them to a separate
 * popup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using G;
using IO.Swagger.Client;
using IO.Swagger.V2.Models;
using Coroutines;

public class LFPanelRanking:LFPanelBase {
    public enum TYPE {
        PVP = 0,
        PVE = 1
    }
    public GameObject viewPVP;
    public GameObject viewPVE;
    public GameObject[] tabOn;
    public UIButton[] tabOff;
    public UIButton btnPrevRank;
    public UIButton btnReward;
    public UIButton btnClose;
    public UIButton btnCloseReward;
    public Animator animPanel;
    /// <summary>
    /// Chooses the grid and view that RefreshFrame fills. Its integer value is also compared with
    /// tab indexes.
    /// </summary>
    protected TYPE curType;
    public UIGrid pvpGrid;
    public UIGrid pveGrid;
    public GameObject rankItemPrefab;
    public Animator prevRankAnimator;
    public Animator rewardAnimator;
    public GameObject prevRankObj;
    public GameObject rewardObj;

    /// <summary>
    /// Holds the last data passed to setupRankingPanel. RefreshFrame and SetupMyInfo both read it,
    /// so it must be set before either runs.
    /// </summary>
    public ResRankingV3 rankingInfo;

    //season reward panel
    public UISprite tierIcon;
    public UILabel myScore;
    public UILabel myRank;
    public UILabel endAt;

    public LFPopupSeasonRankingPrev prevRankPanel;
    public void Awake () {
        btnClose.onClick.Add (new EventDelegate (OnClickBtnClose));
        btnReward.onClick.Add (new EventDelegate (OnClickBtnReward));
        btnPrevRank.onClick.Add (new EventDelegate (OnClickPrevRank));
        btnCloseReward.onClick.Add (new EventDelegate (OnClickRewardClose));
        // The reward sub-panel starts hidden and is shown only by OnClickBtnReward.
        rewardObj.SetActive (false);

        // Only index 0 is wired, so only the first tab gets a handler. NGUI resolves the handler
        // by the method-name string "OnClickTab1", so renaming that method silently breaks the
        // tab.
        for (int i = 0; i < 1; i++) {
            tabOff [i].onClick.Add (new EventDelegate (this, "OnClickTab" + (i + 1).ToString ()));
        }
    }

    #region override methods
    public override void onOpen () {
        base.onOpen ();
        if (LFMainUIScene.instance != null) {
            LFMainUIScene.instance.ShowMainUIPanel (false);
        }
        animPanel.SetBool (LFAnimatorHash.on, true);
    }

    public override void onClose () {
        base.onClose ();
        animPanel.SetBool (LFAnimatorHash.on, false);
    }
    #endregion

    #region public methods
    public void setupRankingPanel (ResRankingV3 _rankingInfo, TYPE type = TYPE.PVP) {
        rankingInfo = _rankingInfo;
        curType = type;
        SetupSeasonRewardPanel ();
        RefreshFrame ();
        SetupMyInfo ();
    }
    #endregion

    #region private methods

    void RefreshFrame () {
        // With TYPE.PVP the rows go into pvpGrid; any other type uses pveGrid.
        UIGrid grid = curType == TYPE.PVP ? pvpGrid : pveGrid;

        viewPVP.SetActive (curType == TYPE.PVP);
        viewPVE.SetActive (curType == TYPE.PVE);
        // As in Awake, only tab 0 is toggled. Its "on" image shows when curType is PVP (0), and
        // its button shows otherwise.
        for (int i = 0; i < 1; i++) {
            tabOn [i].SetActive (i == (int)curType);
            tabOff [i].gameObject.SetActive (i != (int)curType);
        }
        NGUITools.DestroyChildren (grid.transform);
        List<RankingV3DataUser> rankUserV2 = rankingInfo.Data.Ranks;
        for (int i = 0; i < rankUserV2.Count; i++) {
            RankingV3DataUser item = rankUserV2 [i];
            GameObject go = GameObject.Instantiate (rankItemPrefab, grid.transform);
            go.SetActive (true);
            LFItemRank itemControl = go.GetComponent<LFItemRank> ();
            UIButton itemBtn = itemControl.GetComponent<UIButton> ();
            itemBtn.onClick.Add (new EventDelegate (OnClickRankItem));
            // The displayed rank is the list position plus one, so the order of the server's Ranks
            // list decides who is shown as first.
            itemControl.setRank (i + 1);
            itemControl.setIcon (item.UserIcon);
            itemControl.setName (item.Nickname);
            itemControl.setTierScore (item.UserPoint);
            itemControl.setTier (item.UserTier);
            itemControl.userInfo = item;
        }
        grid.Reposition ();
    }

    public void OnClickRankItem () {
        Debug.Log ("click");
        // UIButton.current is the NGUI button whose click is being handled, so this finds the row
        // that was clicked.
        LFItemRank item = UIButton.current.GetComponent<LFItemRank> ();
        RankingV3DataUser userinfo = item.userInfo;
        Debug.Log ("info : " + userinfo.UserIdx);
    }

    #endregion

    #region button call
    void OnClickTab1 () {
        curType = TYPE.PVP;
        RefreshFrame ();
    }

    void OnClickTab2 () {
        LFSimpleToast.Show ("CBT Spec out.");
    }

    void OnClickBtnClose () {
        LFMainUIScene.instance.ShowMainUIPanel (true);
        LFMainUIScene.ClosePanel<LFPanelRanking> ();
    }

    void OnClickBtnReward () {
        rewardObj.SetActive (true);
        rewardAnimator.SetBool (LFAnimatorHash.on, true);
    }

    public void OnClickRewardClose () {
        rewardAnimator.SetBool (LFAnimatorHash.on, false);
    }

    void on_complete_anim () {
        this.gameObject.SetActive (false);
    }
    void SetupSeasonRewardPanel () {
        // The table is reached by child path, so the prefab must keep frame/table/col_N/sub_M.
        Transform table = rewardObj.transform.Find ("frame/table");
        List<LFDBPlayertier> tiers = LFMasterData.Instance.GetTierList ();
        for (int i = 0; i < tiers.Count; i++) {
            // Entries fill three per row. For example, index 4 gives row 1 and column 1, which
            // maps to col_1/sub_1 and to the Tier.Name whose value is 1.
            int row = i / 3;
            int col = i % 3;
            Tier.Name tierName = (Tier.Name)row;
            string tableName = string.Format ("col_{0}", row);
            string subName = string.Format ("sub_{0}", col);

            Transform tableTr = table.Find (tableName);
            Transform subTr = tableTr.Find (subName);

            // Every cell in a row whose tier name is BRONZE or PLATINUM is hidden and skipped.
            if (tierName == Tier.Name.BRONZE || tierName == Tier.Name.PLATINUM) {
                subTr.gameObject.SetActive (false);
                continue;
            }
            LFDBPlayertier prevTier = null;
            LFDBPlayertier nowTier = tiers [i];
            LFDBPlayertier nextTier = null;
            if (i - 1 >= 0) {
                // The list is read as highest tier first: the entry before i is the next (higher)
                // tier and the entry after i is the previous one.
                nextTier = tiers [i - 1];
            }
            if (i + 1 < tiers.Count) {
                prevTier = tiers [i + 1];
            }

            UISprite tierIcon = subTr.Find ("tier_level/tier_icon").GetComponent<UISprite> ();
            UILabel tierLabel = subTr.Find ("tier_level/Label").GetComponent<UILabel> ();
            UILabel seasonRewardCount = subTr.Find ("materion/Label").GetComponent<UILabel> ();

            tierIcon.spriteName = nowTier.img_sprite;
            seasonRewardCount.text = nowTier.season_reward_cnt.ToString ();

            // The range starts one above the lower tier's points. With a lower tier at 999 and
            // this tier at 1999, the label is "1000~1999". The last entry starts at 0.
            int prevQuot = prevTier == null ? 0 : prevTier.playerpoint + 1;
            int nowQuot = nowTier.playerpoint;
            // Only index 0 has no higher tier, so its label is open-ended, such as "2000~".
            if (nextTier != null) {
                tierLabel.text = string.Format ("{0}~{1}", prevQuot, nowQuot);
            } else {
                tierLabel.text = string.Format ("{0}~", prevQuot);
            }
        }
    }

    void SetupMyInfo () {
        RankingV3DataMine myInfo = rankingInfo.Data.Mine;
        RankingV3DataSeasonInfo seasonInfo = rankingInfo.Data.SeasonInfo;
        LFDBPlayertier tierData = LFMasterData.Instance.GetTierData (myInfo.UserTier);
        if (tierData == null) {
            Debug.LogError ("tier data not exist. tiercode : " + myInfo.UserTier);
            // If the tier code is unknown, the method returns before touching any label, so the
            // previous icon, score, rank and end time stay on screen.
            return;
        }
        tierIcon.spriteName = tierData.img_sprite;
        myScore.text = LFGUtil.toMonetaryString (myInfo.UserPoint);
        myRank.text = getRankText (myInfo.Rank, seasonInfo.TotalPlayer);
        endAt.text = LFGUtil.getRemainTimeString (seasonInfo.End);
    }
    public void OnClickPrevRank () {
        //지난 시즌 랭킹을 불러온다.
        Singleton<LFUserData>.Instance.GetPrevRanking ((ResRankingV3 _res) => {
            prevRankPanel.Open (_res);
        });
    }
    public void onClickPrevRankClose () {
        prevRankAnimator.SetBool (LFAnimatorHash.on, false);
    }

    /// <summary>
    /// Ranks under 1000 show as numbers; from 1000 up they show the rank as a percentage of the
    /// total player count, e.g. 1500 of 3000 gives "50%".
    /// </summary>
    public static string getRankText (int rank, int totalRank) {
        if (rank < 1000) {
            return rank.ToString ();
        } else {
            // rank * 100 is computed in int before the float division. A zero total gives a float
            // infinity rather than an exception.
            float nRank = rank * 100 / (float)totalRank;
            return string.Format ("{0}%", nRank);
        }
    }

    #endregion
}
