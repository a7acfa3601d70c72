/*
 * Sends the game to the result scene, and isClicked keeps repeated clicks from calling
 * GoToResultScene again.
 */
using UnityEngine;

public class LFSurvivalWatchModePanel : MonoBehaviour {
	protected bool isClicked = false;

	public void OnClickGotoResult() {
		if (isClicked) {
			return;
		}
		isClicked = true;

		// Go to result scene.
		LFGameManager.Instance.Rule.GoToResultScene (-1);
	}
}
