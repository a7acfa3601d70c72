/*
 * Holds the scene's world cameras. Awake sets the static Instance, records the main camera's
 * starting position, field of view and rotation, hides the BuildingFrontCamera, turns blur off and
 * restores the starting position and field of view. ZoomWorldCamera is a coroutine that lowers the
 * background music, then over a given duration moves the main camera's rotation and field of view
 * toward targets, copying the field of view to the front camera. isZooming stays true while it
 * runs.
 */
using UnityEngine;
using System.Collections;
using UnityStandardAssets.ImageEffects;
using System;

public class LFMainWorld : MonoBehaviour 
{
    public static LFMainWorld Instance = null;	

	//Camera    
    public Camera mainCamera;
	public Camera frontCamera;
	protected Blur cameraBlur;
	protected bool isZooming;
	
	public Vector3 orgCameraPosition;
	public float orgCameraFOV;
	public Quaternion orgCameraRotation;

	void Awake()
	{
		Instance = this;
		
		isZooming = false;
		// With no camera assigned, the stored starting values fall back to the origin, a 30-degree
		// field of view and no rotation.
		if(mainCamera != null)
		{
			mainCamera = Camera.main;
			cameraBlur = mainCamera.GetComponent<Blur>();
			orgCameraPosition = mainCamera.transform.position;
			orgCameraFOV = mainCamera.fieldOfView;
			orgCameraRotation = mainCamera.transform.rotation;
		}
		else
		{
			orgCameraPosition = Vector3.zero;
			orgCameraFOV = 30f;
			orgCameraRotation = Quaternion.identity;
		}
		
		// Requires an object named BuildingFrontCamera in the scene, because GameObject.Find
		// returns null when there is none.
		frontCamera = GameObject.Find("BuildingFrontCamera").GetComponent<Camera>();
		frontCamera.gameObject.SetActive(false);
		
		SetCameraBlur(false);
		ResetCamera();

	}

	public bool refreshBuildings()
	{
		LFBuilding.refreshBuildingUI(false);
		return true;
	}

	public bool IsCameraZooming()
	{
		return isZooming;
	}
		
	private void ResetCamera()
	{
		mainCamera.transform.position = orgCameraPosition;
		mainCamera.fieldOfView = orgCameraFOV;
	}

	public void SetCameraBlur(bool isblur)
	{
		if(cameraBlur == null)
		{
			return;
		}
		
		cameraBlur.enabled = isblur;
	}

	public IEnumerator ZoomWorldCamera(Quaternion targetrot, float targetfov, float duration, Action complete)
	{
		LFBGM.ReduceBGMVolume(0.8f, 0.5f);
		isZooming = true;

		Quaternion orgRot = mainCamera.transform.rotation;
		float orgfov = mainCamera.fieldOfView;
		
		float curtime = 0;
		// ratio is curtime/duration; for example, a duration of 0.5 at 60 fps reaches about 0.5
		// after 15 frames. The exact targets are assigned after the loop, and a zero duration
		// skips the loop and sets them at once.
		while(curtime < duration)
		{
			curtime += Time.deltaTime;
			float ratio = curtime/duration;
			
			mainCamera.transform.rotation = Quaternion.Lerp(orgRot, targetrot, ratio);
			mainCamera.fieldOfView = Mathf.Lerp(orgfov, targetfov, ratio);
			if(frontCamera != null)
				frontCamera.fieldOfView = mainCamera.fieldOfView;
			
			yield return null;
		}
		
		mainCamera.transform.rotation = targetrot;
		mainCamera.fieldOfView = targetfov;
		isZooming = false;
		
		// complete runs only after the final values are set and isZooming is false.
		if(complete != null)
			complete();
	}


}
