/*
 * Places character models on six anchor transforms, three per team, for the result scene.
 * MakeCharacter spawns a render-texture player from costume master data, parents it to the anchor
 * chosen by Position, tracks it, and starts a short coroutine. The coroutine resets the animation
 * and then plays a win or idle pose. Clear destroys every tracked model.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LFResultRTT : MonoBehaviour {

	/// <summary>
	/// Every model made by MakeCharacter; Clear destroys them all and empties the list.
	/// </summary>
	List<GameObject> playerGameObjects = new List<GameObject>();
	public enum Position
	{
		Team1Left,
		Team1Center,
		Team1Right,
		Team2Left,
		Team2Center,
		Team2Right,
	}

	public Transform team1Left;
	public Transform team1Center;
	public Transform team1Right;

	public Transform team2Left;
	public Transform team2Center;
	public Transform team2Right;


	void Awake()
	{

	}


	void Make()
	{
		MakeCharacter("gi_train", Position.Team1Center, true);
		MakeCharacter("lu_agent", Position.Team1Left, false);
	}

	public void Clear()
	{
		foreach (var item in playerGameObjects)
		{
			Destroy(item);
		}
		playerGameObjects.Clear();
	}

	public void MakeCharacter(string costumeCode, Position position, bool winning)
	{
		Debug.Log("costumeCode : " + costumeCode);
		if (string.IsNullOrEmpty(costumeCode))
		{
			// A null or empty costume code falls back to "lu_origin".
			costumeCode = "lu_origin";
		}
		LFDBcostume costumeData = LFMasterData.Instance.GetCostumeDataWithCostumeCode(costumeCode);

		GameObject playerObj = LFGameManager.Instance.CreateRenderTexturePlayer(costumeData, Vector3.zero, Quaternion.identity);

		LFPlayerAnimatorController lFPlayerAnimatorController = playerObj.GetComponent<LFPlayerAnimatorController>();

		Transform targetTransform;

		switch (position)
		{
			case Position.Team1Left:
				targetTransform = team1Left;
				break;
			case Position.Team1Center:
				targetTransform = team1Center;
				break;
			case Position.Team1Right:
				targetTransform = team1Right;
				break;
			case Position.Team2Left:
				targetTransform = team2Left;
				break;
			case Position.Team2Center:
				targetTransform = team2Center;
				break;
			case Position.Team2Right:
				targetTransform = team2Right;
				break;
			default:
				// An out-of-range Position falls back to the Team1 center anchor.
				targetTransform = team1Center;
				break;
		}

		// Passing false for worldPositionStays keeps the spawn's zero position and identity
		// rotation as local values, so the model sits exactly on the anchor.
		playerObj.transform.SetParent(targetTransform, false);

		playerGameObjects.Add(playerObj);

		StartCoroutine(PlayAni(lFPlayerAnimatorController, winning));

		
	}

	IEnumerator PlayAni(LFPlayerAnimatorController animatorController, bool winning)
	{
		animatorController.ChangeCharAnimationByIndex(0);
		yield return new WaitForSeconds(0.1f);
		if (winning)
		{
			animatorController.Winning();
		}
		else
		{
			animatorController.RealForceIdle();
		}

	}
}
