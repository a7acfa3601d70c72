using UnityEngine;

/// <summary>
/// Shows the frame rate in the corner while the SHOWFRAME test flag is set.
/// </summary>
public class GameFrameViewer : MonoBehaviour
{
	private float deltaTime = 0.0f;

	void Update()
	{
		// Smoothed so the number stays readable.
		deltaTime += (Time.unscaledDeltaTime - deltaTime) * 0.1f;
	}

	void OnGUI()
	{
		if (LFGLOBETestFlag.GetFlag(LFGLOGETESTDEFINE.SHOWFRAME) == false || deltaTime <= 0.0f)
			return;

		GUI.Label(new Rect(10, 10, 200, 20), string.Format("{0:0.} fps", 1.0f / deltaTime));
	}
}
