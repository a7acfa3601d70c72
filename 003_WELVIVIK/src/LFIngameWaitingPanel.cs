/*
 * Countdown panel shown while waiting, with a slider, a seconds label and a rendered character
 * model. ShowNextCharacter records the end time, swaps in a model for the given costume and starts
 * it moving. Update then drives the slider and label from Time.time every frame and plays a tick
 * sound whenever the displayed second changes.
 */
using UnityEngine;
using System.Collections;

public class LFIngameWaitingPanel : MonoBehaviour
{
	public UISlider waitingSilde;
	public UILabel waitingLabel;
	public UISprite dim;
	public Transform characterModelingParent;
	
	private LFPlayerAnimatorController animatorController;

	public TweenPosition tweenPosition;
	public Camera cam;
	
	private float reviveTime;
	private float totalTime;

	public AudioSource audioSource;
	private int previousRemainTimeInt = 0;

	public void ShowNextCharacter( string costumeCode, float during )
	{
		tweenPosition.ResetToBeginning();
		tweenPosition.PlayForward();
		totalTime = during;
		// Stored as an absolute time so Update can derive the remaining time directly.
		reviveTime = Time.time + during;
		gameObject.SetActive( true );

		float yPos;

		// The camera size and the model height differ by screen orientation.
		if (LFGameManager.Instance.currentOrientation == LFGameManager.Orientation.Portrait)
		{
			cam.orthographicSize = 2f;
			yPos = -1.1f;
		}
		else
		{
			yPos = -0.93f;
			cam.orthographicSize = 3f;
		}

		if (animatorController)
		{
			// Only one model is kept; the previous one is destroyed before the new one loads.
			GameObject.Destroy(animatorController.gameObject);
		}


		LoadCharacter(costumeCode, yPos);

		StartCoroutine(startAni());
	}
	
	IEnumerator startAni()
	{
		// The short wait lets the newly created model set up before it is told to move.
		yield return new WaitForSeconds(0.1f);
		animatorController.ForceMove();


	}

	void Update()
	{
		float remainTime = reviveTime - Time.time;
		// For example, with during 5 and 2 s left, the slider reads 0.6.
		waitingSilde.value = ( 1f - remainTime / totalTime );
		// Adding one before flooring counts 5 down to 1 over a 5 s wait; for example, 2.3 s left
		// shows 3.
		int remainTimeInt = Mathf.FloorToInt( remainTime + 1);
		if (previousRemainTimeInt != remainTimeInt)
		{
			previousRemainTimeInt = remainTimeInt;
			audioSource.Play();
		}

		waitingLabel.text = Mathf.FloorToInt(remainTime + 1).ToString();

	}

	private void LoadCharacter(string costumeCode, float yPos)
	{
		LFDBcostume data = LFMasterData.Instance.GetCostumeDataWithCostumeCode(costumeCode);
		string path = "AssetBundle/Character/Pc/" + data.resource;

		GameObject model = LFGameManager.Instance.CreateRenderTexturePlayer(data, Vector3.zero, Quaternion.identity);
		model.transform.SetParent(characterModelingParent);
		model.transform.localPosition = new Vector3(-0.1f, yPos);
		model.transform.localScale = Vector3.one;
		// Turns the model 160 degrees around the vertical axis.
		model.transform.localEulerAngles = Vector3.up * 160;
		animatorController = model.GetComponent<LFPlayerAnimatorController>();
		animatorController.ChangeCharAnimationByIndex(0);
	}
}
