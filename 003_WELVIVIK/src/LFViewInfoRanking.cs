/*
 * Caches a ranking panel's score, rank and remaining-time labels and its tier icon by fixed child
 * paths on Awake; a missing path throws at that point.
 */
using JsonFx.Json;
using UnityEngine;

public class LFViewInfoRanking : MonoBehaviour
{
    private UILabel labelScore;
    private UILabel labelRank;
    private UILabel labelTimer;
    private UISprite sprTier;

    void Awake()
    {
        labelScore = transform.Find("score_mine/score").GetComponent<UILabel>();
        labelRank = transform.Find("score_rank/score").GetComponent<UILabel>();
        labelTimer = transform.Find("score_time_remain/timer").GetComponent<UILabel>();
        sprTier = transform.Find("tier_icon").GetComponent<UISprite>();
    }

	void Start ()
    {
	
	}

    private void InitView()
    {
    }    
}
