/*
 * Shows the previous season's ranking from a ResRankingV3 response. Open stores the response,
 * activates the popup, sets the animator's "on" flag, then fills the player's own row and rebuilds
 * the rank list. Close only clears the "on" flag; deactivation happens separately in
 * on_complete_anim. Each list row is cloned from a prefab under a UIGrid and carries its user
 * entry, which the shared click handler reads back.
 */
using IO.Swagger.V2.Models;
using UnityEngine;
using G;

public class LFPopupSeasonRankingPrev : MonoBehaviour
{
    /// <summary>
    /// Response shared by setupMyInfo and setupItems; Open must assign it before calling either of
    /// them.
    /// </summary>
    ResRankingV3 info;

    UIButton btnClose = null;
    Animator animOpenClose = null;

    public UISprite myRankIcon;
    public UILabel myRankLabel;

    public UISprite myIcon;
    public UISprite myTierIcon;
    public UILabel myScore;
    public UILabel myName;

    public GameObject rankItemPrefab;
    public UIGrid grid;

    void Awake()
    {
        animOpenClose = GetComponent<Animator>();

        btnClose = transform.Find("frame/btn_close").GetComponent<UIButton>();
    }

    // Start is called before the first frame update
    void Start()
    {
        // Registered once in Start rather than in Open, so reopening the popup does not stack
        // extra close handlers.
        btnClose.onClick.Add(new EventDelegate(OnClickClose));
    }

    void OnClickClose()
    {
        Close();
    }

    public void Open(ResRankingV3 _info)
    {
        info = _info;

        gameObject.SetActive(true);
        animOpenClose.SetBool("on", true);

        setupMyInfo();
        setupItems();
    }

    void Close()
    {
        animOpenClose.SetBool("on", false);
    }

    void on_complete_anim()
    {
        gameObject.SetActive(false);
    }

    void setupMyInfo()
    {
        var mine = info.Data.Mine;
        var seasonInfo = info.Data.SeasonInfo;

        // When no tier data exists for the code, the method logs and returns before touching any
        // widget, so the row keeps whatever it showed last time.
        var tierData = LFMasterData.Instance.GetTierData(mine.UserTier);

        if (tierData == null)
        {
            Debug.LogError("tier data not exist. tiercode : " + mine.UserTier);
            return;
        }

        // Ranks up to 3 get a medal sprite named from the rank, e.g. rank 2 gives "rank_no_2";
        // higher ranks hide the sprite and show text built from the rank and the season's total
        // player count.
        if (mine.Rank <= 3)
        {
            myRankIcon.gameObject.SetActive(true);
            myRankLabel.gameObject.SetActive(false);
            myRankIcon.spriteName = string.Format("rank_no_{0}", mine.Rank);
        }
        else
        {
            myRankIcon.gameObject.SetActive(false);
            myRankLabel.gameObject.SetActive(true);
            myRankLabel.text = LFPanelRanking.getRankText(mine.Rank, seasonInfo.TotalPlayer);
        }

        // The icon and the name come from the local user's stored profile, not from the ranking
        // response; only rank, tier and points come from the response.
        var spriteName = LFPopupChangeUserIcon.arrspriteName[Singleton<LFUserData>.Instance.UserInfoV2.UserIcon];

        myIcon.spriteName = spriteName;
        myTierIcon.spriteName = tierData.img_sprite;

        myScore.text = G.LFGUtil.toMonetaryString(mine.UserPoint);
        myName.text = Singleton<LFUserData>.Instance.UserInfoV2.Nickname;
    }

    public void setupItems()
    {
        // Removes the rows from any earlier Open so the list is not duplicated.
        NGUITools.DestroyChildren(grid.transform);

        var ranks = info.Data.Ranks;

        for (int i = 0; i < ranks.Count; i++)
        {
            var userData = ranks[i];
            var item = GameObject.Instantiate(rankItemPrefab, grid.transform);
            item.SetActive(true);

            var itemRank = item.GetComponent<LFItemRank>();
            var btn = itemRank.GetComponent<UIButton>();

            btn.onClick.Add(new EventDelegate(OnClickRankItem));

            // The displayed rank is the list position plus one, so the server's order is taken as
            // the rank order; the third entry shows 3.
            itemRank.setRank(i + 1);
            itemRank.setIcon(userData.UserIcon);
            itemRank.setName(userData.Nickname);
            itemRank.setTierScore(userData.UserPoint);
            itemRank.setTier(userData.UserTier);
            // Kept on the row so OnClickRankItem can find the entry from the clicked button.
            itemRank.userInfo = userData;
        }

        // Lays out the grid once, after every row has been added.
        grid.Reposition();
    }

    public void OnClickRankItem()
    {
        Debug.Log("click!!!");
        Debug.Log("click");
        // UIButton.current is the button that fired; the LFItemRank sits on the same GameObject as
        // that button.
        var item = UIButton.current.GetComponent<LFItemRank>();
        var userInfo = item.userInfo;
        Debug.Log("info!!! : " + userInfo.UserIdx);
    }
}
