/*
 * Shows the speech box only while the button is held down. UpdateLabel sets the box's title and
 * description in yellow, and Awake finds the icon sprite.
 */
using UnityEngine;

public class LFCostumeSkillButton : MonoBehaviour {
	[SerializeField] public LFSpeechBox speechBox;
	[SerializeField] public UISprite spriteIcon;
	
	private void Awake() {
		spriteIcon = transform.Find("icon").GetComponent<UISprite>();
	}

	public void UpdateLabel(string strTitle, string strDesc)
    {
		speechBox.SetShowInfo (strTitle, strDesc, Color.yellow);
    }

	void OnPress(bool isPressed)
	{
		speechBox.ShowBox (isPressed);
	}
}
