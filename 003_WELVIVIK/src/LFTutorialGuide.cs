using UnityEngine;

/// <summary>
/// Pointer guide with a text box that is shifted sideways so it stays on screen.
/// </summary>
public class LFTutorialGuide : MonoBehaviour {
	public UILabel description;
	public TypewriterEffect typewriterEffect;
	public GameObject bodyObject;
	public GameObject textBox;

	LFTutorialManager.TutorialStep tutorialStep;
	// 가이더 표시 기본 width
	const float WIDTH_LIMIT = 680f;
	// 화면 밖에 빠지는 정도를 계산
	const float DELTA_LIMIT = 180f;

	public void Init(LFTutorialManager.TutorialStep step, Vector3 bodyPos, GameObject parent = null) {
		// With a parent, the parent's world x decides the shift; without one, the given local x
		// does.
		float worldPos = 0f;
		// 자신의 포지션으로 튜토리얼 가이더 좌표를 조절한다.
		if (parent == null) {
			bodyObject.transform.localPosition = bodyPos;
			worldPos = bodyObject.transform.localPosition.x;
		}
		// 튜토리얼 가이더가 월드 좌표상에서 WIDTH_LIMIT 에서 벗어났는지에 따라
		// 화면 밖으로 벗어나는 것을 막기 위해 오른쪽형인지 왼쪽형인지 결정한다
		else {
			worldPos = parent.transform.position.x;
		}

		if (worldPos > WIDTH_LIMIT) {
			// The shift is capped at DELTA_LIMIT, e.g. worldPos 800 gives min(180, 120) = 120 to
			// the left.
			float delta = Mathf.Min(DELTA_LIMIT, worldPos - WIDTH_LIMIT);
			Vector3 pos = (textBox.transform.localPosition - new Vector3(delta, 0f, 0f));
			textBox.transform.localPosition = pos;
		}
		else if ( worldPos < -WIDTH_LIMIT ) {
			// Mirror case on the left: worldPos -900 gives min(180, 220) = 180 to the right.
			float delta = Mathf.Min(DELTA_LIMIT, Mathf.Abs(worldPos + WIDTH_LIMIT));
			Vector3 pos = (textBox.transform.localPosition + new Vector3(delta, 0f, 0f));
			textBox.transform.localPosition = pos;
		}
		
		tutorialStep = step;
		Play();
	}

	void Play()
	{
		Debug.Log("play");

		// Text key is built from the enum name, so renaming a step changes which string it loads.
		description.text = LFMasterData.GetString(string.Format("tutorial_{0}", tutorialStep.ToString()));
	}
}
