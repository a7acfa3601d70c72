/*
 * Tier point readout on the result screen. Init stores the current and previous points with the
 * tier and hides the readout. ShowTierPoint fills it from tier master data and animates it in.
 */
using UnityEngine;

public class LFResultRewardPoint : MonoBehaviour {
	public Animator pointAnimator;
	public UISprite tierIconImage;
	public UILabel tierPointLabel;
	public UILabel tierPointUpLabel;

	private int curTierPoint;	// 갱신된 티어 포인트
	private int oldTierPoint;	// 옛날 티어 포인트
	private int curTier;

	public void Init(int curpoint, int oldpoint, int curtier)
	{
		gameObject.SetActive(false);
		

		curTierPoint = curpoint;
		oldTierPoint = oldpoint;
		curTier = curtier;
	}
	
	public void ShowTierPoint()
	{
		LFDBPlayertier tierData = LFMasterData.Instance.GetTierData(curTier);

		if (tierData == null)
		{
			// An unknown tier leaves the panel hidden.
			return;
		}

		gameObject.SetActive(true);
		UpdatePanel(tierData);	
		pointAnimator.SetBool("on", true);
	}

	public void HideTierPoint()
	{
		pointAnimator.SetBool("on", false);
	}


	void UpdatePanel(LFDBPlayertier tierdata)
	{
		tierIconImage.spriteName = tierdata.img_sprite;
		// Current points over the tier's playerpoint value, for example "120/200".
		tierPointLabel.text = string.Format("{0}/{1}", curTierPoint, tierdata.playerpoint);
		// For example, old 100 and current 120 give a blue "+20 UP"; old 130 and current 120 give
		// a red "-10 DOWN"; equal points show nothing.
		if (curTierPoint > oldTierPoint)
		{
			tierPointUpLabel.text = string.Format("+{0} UP", curTierPoint - oldTierPoint);
			tierPointUpLabel.color = LFColorDefine.BLUE;
		}
		else if (curTierPoint < oldTierPoint)
		{
			tierPointUpLabel.text = string.Format("-{0} DOWN", oldTierPoint - curTierPoint);
			tierPointUpLabel.color = LFColorDefine.RED;
		}
		else
		{
			tierPointUpLabel.text = string.Empty;
			tierPointUpLabel.color = LFColorDefine.WHITE;
		}

	}
}
