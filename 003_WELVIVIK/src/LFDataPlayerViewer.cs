/*
 * Fills one row of a player results list with the nickname and the hit, death and kill counts, and
 * paints all four labels blue for the local player's row and black for any other row.
 */
using UnityEngine;

public class LFDataPlayerViewer : MonoBehaviour {
	public UILabel nickNameLabel;
	public UILabel hitCountLabel;
	public UILabel dieCountLabel;
	public UILabel killCountLabel;
	private Color myColor = Color.blue;
	private Color otherColor = Color.black;

	public void SetData(string nickName, int hitCount, int dieCount, int killCount, bool isMine)
	{

		// All four labels share one colour, so the whole row stands out, not just the name.
		if (isMine)
		{
			nickNameLabel.color = myColor;
			hitCountLabel.color = myColor;
			dieCountLabel.color = myColor;
			killCountLabel.color = myColor;
		}
		else
		{
			nickNameLabel.color = otherColor;
			hitCountLabel.color = otherColor;
			dieCountLabel.color = otherColor;
			killCountLabel.color = otherColor;
		}

		nickNameLabel.text = nickName;
		hitCountLabel.text = hitCount.ToString();
		dieCountLabel.text = dieCount.ToString();
		killCountLabel.text = killCount.ToString();
	}

}
