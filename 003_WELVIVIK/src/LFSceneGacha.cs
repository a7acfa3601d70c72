/*
 * Plays the opening scene for a purchase reward. OpenGacha restarts the scene object, starts its
 * music and activates only the gacha variant that matches the requested type. It passes that
 * variant the reward and product ID, sets its Animator's open flag and then notifies the main UI.
 * CloseGacha reverses this and switches the music back to the map track.
 */
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using JsonFx.Json;
using SimpleJSON;
using UnityEngine;
using G;

public class LFSceneGacha : MonoBehaviour
{
	private LFPopupCostumeStat popupCostumeStat;
	

	public enum Type_Gacha
	{
		free,
		normal,
		premium
	}

	LFAnimTriggerGacha objGachaFree;
	LFAnimTriggerGacha objGachaNormal;
	LFAnimTriggerGacha objGachaPrimium;

	/// <summary>
	/// The children are found by fixed path, so a missing child throws here, before any OpenGacha
	/// call.
	/// </summary>
	void Awake()
	{
		objGachaFree = transform.Find("gacha_free").GetComponent<LFAnimTriggerGacha>();
		objGachaNormal = transform.Find("gacha_normal").GetComponent<LFAnimTriggerGacha>();
		objGachaPrimium = transform.Find("gacha_premium").GetComponent<LFAnimTriggerGacha>();
		popupCostumeStat = transform.Find("UI Root/popup_character_stat").GetComponent<LFPopupCostumeStat>();

		
	}

	public void Init(string raceCode)
	{
	}

	public void OpenGacha(Type_Gacha type, IO.Swagger.V2.Models.PurchaseReward reward, string productID)
	{
		// Deactivating and then reactivating restarts the object, so its OnDisable and OnEnable
		// run again even if it was already open.
		this.gameObject.SetActive(false);
		gameObject.SetActive(true);
		LFBGM.Play("RM_gotcha_BGM", false, false);
		LFSoundManager.Instance.Play(SoundName.GotchaGetElctric);
		Debug.Log("gacha opend");
		if(type == Type_Gacha.free)
		{
			objGachaFree.gameObject.SetActive(true);
			objGachaNormal.gameObject.SetActive(false);
			objGachaPrimium.gameObject.SetActive(false);

			objGachaFree.InitGacha(reward, productID);
			objGachaFree.GetComponent<Animator>().SetBool("open", true);
		}
		else if(type == Type_Gacha.normal)
		{
			objGachaNormal.gameObject.SetActive(true);
			objGachaFree.gameObject.SetActive(false);
			objGachaPrimium.gameObject.SetActive(false);

			objGachaNormal.InitGacha(reward, productID);
			objGachaNormal.GetComponent<Animator>().SetBool("open", true);
		}
		else if(type == Type_Gacha.premium)
		{
			objGachaPrimium.gameObject.SetActive(true);
			objGachaFree.gameObject.SetActive(false);
			objGachaNormal.gameObject.SetActive(false);

			objGachaPrimium.InitGacha(reward, productID);
			objGachaPrimium.GetComponent<Animator>().SetBool("open", true);
		}
		else
		{
			// No enum value reaches this branch, but a cast integer would, and then only the main
			// UI notice below still runs.
			Debug.LogWarning("Invalid type of gacha");
		}

		LFMainUIScene.instance.OpenGacha();
	}

	public void CloseGacha()
	{
		LFMainUIScene.instance.CloseGacha();
		this.gameObject.SetActive(false);
		LFBGM.Play("RM_UI_map", true, true);
	}

	public void ShowPopupCostumeStat(string CostumeCode)
	{
		popupCostumeStat.Open(CostumeCode);
	}
}
