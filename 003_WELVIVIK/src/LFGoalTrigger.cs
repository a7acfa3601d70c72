/*
 * Runs the goal zone that ends a tutorial chapter or a story chapter when a player reaches it. The
 * enter and stay callbacks run the same checks, so a player already standing inside when the game
 * starts or the goal becomes valid is still counted. In story mode only the locally owned, non-AI
 * player reports: online it sends a GOAL_ENTERPLAYER event, offline it calls SendGoalFinish
 * directly. SendGoalFinish ends the chapter at most once per Init through the used flag.
 * OnActiveTrigger creates the portal effect, and OnDestroy removes it with the object.
 */
using UnityEngine;

public class LFGoalTrigger : LFTrigger
{
	/// <summary>
	/// Set after the first report that counts, so later enter and stay events do nothing; Init does
	/// not reset it, unlike used.
	/// </summary>
	bool enterTrigger = false;
	bool used = false;
	
	private LFEffectResourceRoot activeEffect;
	
	public string activeEffectName = "eft_portal_active";
	private string effectPath = "Common/";
	
	void OnDestroy()
	{
		if (activeEffect != null)
			GameObject.Destroy(activeEffect.gameObject);
	}
	protected override void OnTriggerEnter(Collider other)
	{
		LFGameRule curRule = LFGameManager.Instance.Rule;
		if (enterTrigger || !curRule.IsGameStart) return;

		LFPlayer player = other.gameObject.GetComponent<LFPlayer>();
        if (player == null) return;

		switch(LFGameManager.Instance.currentScene)
		{
		case LFGameManager.CurrentScene.Tutorial:
			LFTutorialRule tutorialRule = LFGameManager.Instance.Rule as LFTutorialRule;
			// The tutorial advances only after TutorialChapterComplete has set the step to
			// Complete; until then the flag stays false, so stay events keep retrying while the
			// player waits inside.
			if(tutorialRule.curStep == LFTutorialRule.eTutorialStep.Complete)
			{
				tutorialRule.NextTutorial();
				enterTrigger = true;
			}
			break;
		case LFGameManager.CurrentScene.Story:
			LFStoryRule storyRule = LFGameManager.Instance.Rule as LFStoryRule;

			// Only the client that owns the player reports, so each human player is reported once
			// across the network and AI players never finish the chapter.
			if(!player.IsProcessIsMine() || player.isAI)
				return;
			
			if(PhotonNetwork.inRoom)
			{
				Singleton<LFNetworkManager>.Instance.SendTriggerEvent((int)LFTrigger.EVENTID.GOAL_ENTERPLAYER, GetTriggerKey(), player.photonView.viewID, string.Empty, string.Empty);
			}
			else
				SendGoalFinish(player.photonView.viewID);

			enterTrigger = true;
			break;
		}
	}
	
	/// <summary>
	/// Same logic as OnTriggerEnter, repeated so that a player who entered before the game started
	/// or before the step completed is caught on a later frame.
	/// </summary>
	protected override void OnTriggerStay(Collider other)
	{
		LFGameRule curRule = LFGameManager.Instance.Rule;
		if (enterTrigger || !curRule.IsGameStart) return;
		
		LFPlayer player = other.gameObject.GetComponent<LFPlayer>();
        if (player == null) return;
		
		switch(LFGameManager.Instance.currentScene)
		{
		case LFGameManager.CurrentScene.Tutorial:
			LFTutorialRule tutorialRule = LFGameManager.Instance.Rule as LFTutorialRule;
			if(tutorialRule.curStep == LFTutorialRule.eTutorialStep.Complete)
			{
				tutorialRule.NextTutorial();
				enterTrigger = true;
			}
			break;
		case LFGameManager.CurrentScene.Story:
			LFStoryRule storyRule = LFGameManager.Instance.Rule as LFStoryRule;
			
			if(!player.IsProcessIsMine() || player.isAI)
				return;
			
			if(PhotonNetwork.inRoom)
			{
				Singleton<LFNetworkManager>.Instance.SendTriggerEvent((int)LFTrigger.EVENTID.GOAL_ENTERPLAYER, GetTriggerKey(), player.photonView.viewID, string.Empty, string.Empty);
			}
			else
				SendGoalFinish(player.photonView.viewID);
			
			enterTrigger = true;
			break;
		}
}
	
	public void SendGoalFinish(int viewid)
	{
		LFGameRule rule = LFGameManager.Instance.Rule;
		if(used || !rule.IsGameStart)
			return;
		
		switch(LFGameManager.Instance.currentScene)
		{
		// Nothing is done for the tutorial here, and used is not set; there the tutorial is
		// advanced by the trigger callbacks instead.
		case LFGameManager.CurrentScene.Tutorial:
			break;
		case LFGameManager.CurrentScene.Story:
			
			// Non-master clients return before setting used, so only the master, or an offline
			// client, finishes the chapter.
			if(PhotonNetwork.inRoom && !PhotonNetwork.isMasterClient)
				return;
			
			if(PhotonNetwork.inRoom)
			{
				// The finish event carries 0 instead of the player's view ID.
				Singleton<LFNetworkManager>.Instance.SendTriggerEvent((int)LFTrigger.EVENTID.GOAL_FINISH, GetTriggerKey(), 0, string.Empty, string.Empty);
			}
			else
			{
				LFStoryRule storyRule = LFGameManager.Instance.Rule as LFStoryRule;
				storyRule.ChapterEnd();	
			}
			
			used = true;
			break;
		}
	}
	
	public override void Init(LFMapTrigger maptrigger)
	{
		base.Init(maptrigger);
		
		mapTriggerType = MapTriggerType.GOAL;
		
		used = false;
	}
	
	public override void OnActiveTrigger(params object[] param)
	{
        // Created only once; later activations keep the existing effect.
        if (activeEffect == null)
        {
            activeEffect = LFGameManager.EffectPrefabs.CreateCommonEffect(effectPath + activeEffectName, transform.position, Vector3.zero);
        }
	}

	public override string GetTriggerKey()
	{
		// The key is the current story chapter code, and it is an empty string outside story mode
		// or before chapter data exists.
		LFStoryRule rule = LFGameManager.Instance.Rule as LFStoryRule;
		if (rule == null || rule.curChapterData == null) return string.Empty;
		return rule.curChapterData.chapter_code;
	}
}
