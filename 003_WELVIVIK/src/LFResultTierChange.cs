/*
 * Tier promotion or demotion banner. Init stores the change and tier and hides the object.
 * ShowTier is a coroutine the caller runs or yields on; it fills every icon and label and plays
 * the matching animation.
 */
using UnityEngine;
using System.Collections;

public class LFResultTierChange : MonoBehaviour {

	public Animator tierAnimation;
	public UISprite[] tierIconImage;
	public UILabel[] tierChangeLabel;

	private LFResultData.TierChange tierChange;
	private int curTier;
	
	public void Init(LFResultData.TierChange change, int curtier)
	{
		gameObject.SetActive(false);
		tierChange = change;
		curTier = curtier;
	}

	public IEnumerator ShowTier()
	{
		if (tierChange == LFResultData.TierChange.NONE)
		{
			// No change or an unknown tier ends at once with nothing shown, so a caller yielding
			// on it does not wait.
			yield break;
		}

		LFDBPlayertier tierData = LFMasterData.Instance.GetTierData(curTier);

		if (tierData == null)
		{
			yield break;
		}

		bool isup = tierChange == LFResultData.TierChange.UP? true : false;

		string animkey = isup? "up" : "down";
		UpdatePanel(tierData, isup);
		tierAnimation.SetBool(animkey, true);
		// About 3.1 s in total before the coroutine finishes.
		yield return new WaitForSeconds(3f);
		tierAnimation.SetBool(animkey, false);
		yield return new WaitForSeconds(0.1f);
	}

	void UpdatePanel(LFDBPlayertier tierdata, bool isup)
	{
		gameObject.SetActive(true);
		for(int i = 0; i < tierIconImage.Length; ++ i)
		{
			tierIconImage[i].spriteName = tierdata.img_sprite;
		}

		string tiername = LFMasterData.GetString(tierdata.tier_nm);

		string tierInfoText = isup?
			string.Format("축하합니다\n[ffda00]{0}[-] 으로 승급 하였습니다", tiername) :
			string.Format("아쉽습니다\n[ffda00]{0}[-] 으로 강등되었습니다", tiername);

		for(int i = 0; i < tierChangeLabel.Length; ++ i)
		{
			tierChangeLabel[i].text = tierInfoText;
		}
	}
}
