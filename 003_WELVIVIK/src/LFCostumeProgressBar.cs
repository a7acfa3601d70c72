/*
 * Draws a stat comparison as up to three stacked bars. The normal bar always shows the selected
 * rate and the current value. A positive difference adds the blue up bar at the selected rate, a
 * negative one adds the red down bar at the equipped rate, and zero hides both. InitPercent does
 * the same for fractional stats shown as percentages.
 */
using UnityEngine;

public class LFCostumeProgressBar : MonoBehaviour
{
	private UIProgressBar mProgRed;
	private UIProgressBar mProgNormal;
	private UIProgressBar mProgBlue;

	private UILabel labelDistRed;
	private UILabel labelDistBlue;
	private UILabel labelDistNormal;

	// Use this for initialization
	void Awake () {
		mProgRed = transform.Find("down").GetComponent<UIProgressBar>();
		mProgNormal = transform.Find("normal").GetComponent<UIProgressBar>();
		mProgBlue = transform.Find("up").GetComponent<UIProgressBar>();
		
		labelDistRed = transform.Find("down/text").GetComponent<UILabel>();
		labelDistNormal = transform.Find("normal/text").GetComponent<UILabel>();
		labelDistBlue = transform.Find("up/text").GetComponent<UILabel>();
	}
	
	public void Init (int curval, int dist, float rateSelected, float rateEquiped) {
		mProgNormal.gameObject.SetActive(true);
		mProgNormal.value = rateSelected;
		labelDistNormal.text = curval.ToString();

		if (dist > 0) {
			mProgBlue.gameObject.SetActive(true);
			mProgRed.gameObject.SetActive(false);
			mProgBlue.value = rateSelected;
			labelDistBlue.text = string.Format("+{0} UP", dist.ToString());
		} else if (dist < 0) {
			mProgBlue.gameObject.SetActive(false);
			mProgRed.gameObject.SetActive(true);
			mProgRed.value = rateEquiped;
			// The sign is written into the format string, so only the magnitude is printed: -3
			// becomes -3 DOWN.
			int absDist = Mathf.Abs(dist);
			labelDistRed.text = string.Format("-{0} DOWN", absDist.ToString());
		} else {
			mProgBlue.gameObject.SetActive(false);
			mProgRed.gameObject.SetActive(false);
		}
	}

	public void InitPercent(float curval, float dist, float rateSelected, float rateEquiped) {
		mProgNormal.gameObject.SetActive(true);
		mProgNormal.value = rateSelected;
		// Fractions are scaled to percent with one decimal: 0.125 shows as 12.5%.
		labelDistNormal.text = string.Format("{0}%", (curval * 100f).ToString("N1"));
		
		if (dist > 0) {
			mProgBlue.gameObject.SetActive(true);
			mProgRed.gameObject.SetActive(false);
			mProgBlue.value = rateSelected;
			labelDistBlue.text = string.Format("{0}% UP", (dist * 100f).ToString("N1"));
		} else if (dist < 0) {
			mProgBlue.gameObject.SetActive(false);
			mProgRed.gameObject.SetActive(true);
			mProgRed.value = rateEquiped;
			float absDist = Mathf.Abs(dist);
			// A difference of -0.05 shows as -5.0% DOWN.
			labelDistRed.text = string.Format("-{0}% DOWN", (absDist * 100f).ToString("N1"));
		} else {
			mProgBlue.gameObject.SetActive(false);
			mProgRed.gameObject.SetActive(false);
		}
	}
}
