/*
 * Shows one costume model for preview. InitCostume replaces any earlier model with a new
 * render-texture character and places, scales and turns it under a fixed root. It also strips the
 * outline and starts the first animation. PlayAnimationWinning then plays the winning animation on
 * the current controller.
 */
using JsonFx.Json;
using UnityEngine;
using UnityEngine.Rendering;

public class LFViewCostume : MonoBehaviour
{
	public LFPlayerAnimatorController charController;
	private IO.Swagger.V2.Models.CostumeInfo		currentCostume;
	private IO.Swagger.V2.Models.CostumeInfo		equipedCostume;

	void Awake () {
	}
	// Use this for initialization
	void Start () {}
	
	public void InitCostume(string costumeCode)
	{
		LFDBcostume costumeData =  LFMasterData.Instance.GetCostumeDataWithCostumeCode(costumeCode);

		if (charController)
        {
            GameObject.Destroy(charController.gameObject);
            charController = null;
        }

		GameObject c = LFGameManager.Instance.CreateRenderTexturePlayer(costumeData, Vector3.zero, Quaternion.identity);
		
		// Drops any PlayWinning still pending from PlayAnimationWinning, so it cannot trigger on
		// the model just created.
		CancelInvoke ();//혹시 모르니

		charController = c.GetComponent<LFPlayerAnimatorController> ();

		// Without an animator controller the model stays created but is not placed, scaled or
		// animated.
		if (charController == null) {
			return;
		}
		charController.isInGameUse = false;//IDLE 애니메이션 돌게 하기 위해

		c.transform.parent = transform.Find ("RenderTextuerRoot");
		c.transform.localPosition = new Vector3 (0, -4.44f, 0);
		RemoveOutline (c);

		string raceCode = GetRaceCode(costumeCode);

		UpdateScale (raceCode, c);

		c.transform.localEulerAngles = new Vector3 (0, 180, 0);
		charController = c.GetComponent<LFPlayerAnimatorController> ();
		charController.ChangeCharAnimationByIndex(0);
	}

	private void RemoveOutline(GameObject character)
	{
        Renderer[] renderers = character.GetComponentsInChildren<Renderer>();
        
		for (int i = 0; i < renderers.Length; ++i) {
			for (int j = 0; j < renderers[i].materials.Length; ++j) {
				// Reading materials gives this renderer its own material copies, so the zero
				// outline width does not reach shared materials.
				renderers [i].materials [j].SetFloat ("_Outline", 0);
			}
		}
	}

	private void UpdateScale(string raceCode, GameObject character)
	{

		// Codes are compared in lower case, so "pp" gets 0.65 while "PP" falls to the default 0.5.
		switch (raceCode) {
		case "lu":

			character.transform.localScale = new Vector3 (0.575f, 0.575f, 0.575f);
			break;
		case "kg":
			character.transform.localScale = new Vector3 (0.4925f, 0.4925f, 0.4925f);
			break;
		case "my":
			character.transform.localScale = new Vector3 (0.6f, 0.6f, 0.6f);
			break;
		case "gi":
			character.transform.localScale = new Vector3 (0.575f, 0.575f, 0.575f);
			break;
		case "pp":
			character.transform.localScale = new Vector3 (0.65f, 0.65f, 0.65f);
			break;
		default:
			character.transform.localScale = new Vector3 (0.5f, 0.5f, 0.5f);
			break;
		}
	}

	private string GetRaceCode(string costumeCode){
		// Throws for codes shorter than two characters.
		return costumeCode.Substring (0, 2);
	}

	public void PlayAnimationWinning()
	{
		// The winning animation runs at once and again 0.1 seconds later.
		Invoke ("PlayWinning",0.1f);
		PlayWinning ();
	}
    
	private void PlayWinning()
	{
		charController.Winning ();
	}
}
