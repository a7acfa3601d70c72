/*
 * Hides itself in Start. ShowWarning shows the panel, sets the step and message labels, and has
 * Finish hide it again after the given number of seconds.
 */
using UnityEngine;

public class LFWarningPanel : MonoBehaviour
{
	public UIPanel panel;
	public UILabel secStepLabel;
	public UILabel warningLabel;

	// Use this for initialization
	void Start () 
	{
		gameObject.SetActive (false);
	}

	public void ShowWarning(string secStep, string message, float during)
	{
		gameObject.SetActive (true);
		Invoke ("Finish", during);

		secStepLabel.text = secStep;
		warningLabel.text = message;
	}

	void Finish() {
		gameObject.SetActive (false);
	}
}
