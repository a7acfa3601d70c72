/*
 * Activates its popup and shows each of three sprites only when its matching flag is true.
 */
using UnityEngine;

public class LFHPComponent : MonoBehaviour {
	public UISprite hp1Sprite;
	public UISprite hp2Sprite;
	public UISprite skillSprite;
	public void Set(bool hp1, bool hp2, bool skill)
	{
		gameObject.SetActive (true);
		hp1Sprite.gameObject.SetActive (hp1);
		hp2Sprite.gameObject.SetActive (hp2);
		skillSprite.gameObject.SetActive (skill);
	}
}
