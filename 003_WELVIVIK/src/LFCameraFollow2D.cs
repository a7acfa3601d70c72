/*
 * Drives an orthographic top-down camera that follows a player on the X/Z plane at a fixed height,
 * keeps its view inside the current map's bounds, and plays scripted zoom and pan sequences as
 * coroutines. The shared flag isStartAnimation decides who owns the transform: while it is true,
 * Update skips following so a coroutine can move the camera freely. StartGameAnim and
 * BossBattleModeStartAnim clear the flag at their end; the directed move and zoom coroutines clear
 * it only when endStartAnimation is true. Shake runs alongside either mode, adding an X/Z offset
 * from two independent noise samplers. Skill zoom saves orthographicSize in oldCameraSize and
 * restores it when it finishes or is stopped.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using System.Collections;
using System.Collections.Generic;

public class LFCameraFollow2D : MonoBehaviour
{
    /// <summary>
    /// Added to the normal camera size at Start so the intro opens zoomed out; with CameraSize 10
    /// the camera starts at size 16.
    /// </summary>
    private const float START_DIRECT_CAMERASIZE_ZOOMOUT = 6.0f;
    /// <summary>
    /// Reference map width for scaling the intro and win zoom-out: a map 96 wide gives zoomSize 6 *
    /// 96 / 48 = 12.
    /// </summary>
    private const float START_DIRECT_DEFAULT_MAPSIZE = 48.0f;

    /// <summary>
    /// Shake offset; Update writes only x and z, SetPosition adds it after clamping, and
    /// EndShakeCamera zeroes it.
    /// </summary>
    private Vector3 cameraOffset = Vector3.zero;
    /// <summary>
    /// Camera position captured when a shake starts; while shaking, Update places the camera at
    /// this point plus the offset, so offsets swing around a fixed point instead of piling up frame
    /// after frame.
    /// </summary>
    private Vector3 appliedCamPos = Vector3.zero;
    private string tagToFollow;
    private GameObject playerRefence;
    private Transform myTransform;
    private Blur cameraBlur;

    public float         smoothMovement = 3.0f;
    /// <summary>
    /// x shifts the camera along world X and y shifts it along world Z, as GetPlayerPosition
    /// applies them.
    /// </summary>
    public Vector2       relativeDistance = Vector2.zero; //relative distance to camera
    /// <summary>
    /// True while a scripted sequence owns the camera; Update and SetPosition return early while it
    /// is set.
    /// </summary>
    bool                 isStartAnimation = true;
    private bool         bossBattleMode = false;
	
	private Coroutine    moveDirectCo;
    private Coroutine    zoomDirectCo;
    /// <summary>
    /// Non-null only while a delayed shake is waiting to begin; OnShakeCamera drops new requests
    /// during that wait.
    /// </summary>
    private Coroutine    shakeCoroutine;

    /// <summary>
    /// Size restored when a skill zoom ends or is stopped.
    /// </summary>
    protected float		 oldCameraSize = 0.0f;
	protected Coroutine	 skillCoroutine = null;

    #region Shake

    private Shake shakeX = new Shake();
    private Shake shakeZ = new Shake();

    /// <summary>
    /// Produces a one-axis shake: random samples spaced 1/mFrequency seconds apart, linearly
    /// interpolated, then scaled by the amplitude and by a linear fade to zero at the duration.
    /// </summary>
    private class Shake
    {
        private float mTime = 0.0f;
        private bool mIsShaking = false;
        private float mDuration = 1f;
        private int mFrequency = 60;
        private float mAmplitude = 1f;
        /// <summary>
        /// Regenerated only when the needed sample count changes, so repeated shakes of the same
        /// duration replay the same noise pattern.
        /// </summary>
        private List<float> mNoiseSamples = new List<float>();

        public void Start(float amplitude, float duration)
        {
            var count = mNoiseSamples.Count; // noise sample previous count.
            // A 0.5 s shake needs (int)(0.5 * 60) = 30 samples.
            var needed = (int)(duration * mFrequency);
            if (count != needed)
            {
                mNoiseSamples.Clear();
                for (var i = 0; i < needed; i++)
                {
                    // Random.Range does not allocate mem.
                    mNoiseSamples.Add(Random.Range(-1f, 1f));
                }
            }
            mAmplitude = amplitude;
            mDuration = duration;
            mTime = 0;
            mIsShaking = true;
        }

        public void End()
        {
            mAmplitude = 0;
            mDuration = 0;
            mTime = 0;
            mIsShaking = false;
        }

        public bool IsShaking()
        {
            return mIsShaking;
        }

        /// <summary>
        /// Advances time with smoothDeltaTime and returns the current offset; once time passes the
        /// duration, Amplitude sees mIsShaking false and the offset is 0 on that same frame.
        /// </summary>
        public float Update()
        {
            mTime += Time.smoothDeltaTime;

            if (mTime > mDuration)
            {
                mIsShaking = false;
            }
            return Amplitude() * mAmplitude;
        }

        internal float Amplitude()
        {
            // no shake is being applied
            if (!mIsShaking)
            {
                return 0f;
            }

            // At mTime 0.105 s, t = 6.3, so the result is sample6 + 0.3 * (sample7 - sample6),
            // times Decay.
            var t = mTime * mFrequency;
            var t0 = Mathf.FloorToInt(t);
            var t1 = t0 + 1;
            return (Noise(t0) + (t - t0) * (Noise(t1) - Noise(t0))) * Decay();
        }

        internal float Noise(int step)
        {
            // Steps past the last sample read as 0, so the final interval eases toward zero
            // instead of indexing out of range.
            if (step >= mNoiseSamples.Count)
            {
                return 0;
            }
            return mNoiseSamples[step];
        }

        internal float Decay()
        {
            // Linear fade: with duration 1 and mTime 0.25 this returns 0.75.
            if (mTime >= mDuration)
            {
                return 0f;
            }

            // this calculates a simple linear interpolation to 'fade' the shake out
            return (mDuration - mTime) / mDuration;
        }
    }

    #endregion

    void Start()
    {
        myTransform = transform;
        tagToFollow = "MyPlayer";

		Camera maincamera = Camera.main;
		// Far clip is twice the height the camera is placed at.
		maincamera.farClipPlane = LFSYSTEMCONST.mainCameraDistance * 2.0f;
		Vector3 StartPos = new Vector3(0, LFSYSTEMCONST.mainCameraDistance, 0);
		transform.position = StartPos;
		// Starts wider than normal so StartGameAnim can zoom in to CameraSize.
		maincamera.orthographicSize = LFGameManager.Instance.CameraSize + START_DIRECT_CAMERASIZE_ZOOMOUT;
		
        // Records the enlarged start size as oldCameraSize; SkillAnimationCo re-reads the live
        // size when it runs.
        InitSkillAnimation();

        LFGameManager.Instance.currentOrientation = LFGameManager.Orientation.Landscape;
        LFGameManager.Instance.ApplyOrientation();
        
        isStartAnimation = true;
		// Inverse view keeps the downward pitch and turns the camera 180 degrees about Y, flipping
		// the map on screen.
		if(LFDataManager.systemInfo.enableInverse && LFGameManager.Instance.isInverseView)
			transform.eulerAngles = new Vector3(90, 180);

        cameraBlur = GetComponent<Blur>();
    }

    void Update()
    {
        // Shake is applied before the isStartAnimation check, so it also shows during scripted
        // sequences; in follow mode SetPosition then overwrites the position with the clamped
        // follow point plus cameraOffset.
        if (shakeX.IsShaking() || shakeZ.IsShaking())
        {
            cameraOffset.x = shakeX.Update();
            cameraOffset.z = shakeZ.Update();

            myTransform.position = new Vector3(appliedCamPos.x + cameraOffset.x, appliedCamPos.y,
                appliedCamPos.z + cameraOffset.z);
        }

        if(isStartAnimation)
            return;

        // Re-queried every frame, so the camera switches to whichever player is being watched.
        var player = LFGameManager.Instance.GetCurrentWatchPlayer();
        if(player == null)
            return;

        playerRefence = player.gameObject;
        SetPosition ();
    }

    protected void InitSkillAnimation()
    {
        oldCameraSize = Camera.main.orthographicSize;
        skillCoroutine = null;
    }

    public void StartSkillAnimation(float start, float wait, float end)
    {
	    // Stopping first restores the saved size, so overlapping skills zoom from the normal size
	    // rather than halving an already halved one.
	    StopSkillAnimation();
		skillCoroutine = StartCoroutine(SkillAnimationCo(start, wait, end));
    }
	
	public void StopSkillAnimation() {
		if(skillCoroutine != null) {
			StopCoroutine(skillCoroutine);
			Camera.main.orthographicSize = oldCameraSize;
        	skillCoroutine = null;
		}
	}

    protected IEnumerator SkillAnimationCo(float start, float wait, float end)
    {
        float    		curtime = 0.0f;
        Camera 			maincamera = Camera.main;

        oldCameraSize = maincamera.orthographicSize;
        // Zooms in to half size: 10 becomes 5. The size eases in over start, holds for wait, then
        // eases back over end.
        float targetCameraSize = oldCameraSize - oldCameraSize * 0.5f;
        while (curtime < start)
        {
            curtime += Time.deltaTime;
            // On the last frame curtime / start can go past 1; Mathf.Lerp clamps t to 1. A start
            // of 0 skips the loop.
            maincamera.orthographicSize = Mathf.Lerp(oldCameraSize, targetCameraSize, curtime / start);
            yield return null;
        }

        maincamera.orthographicSize = targetCameraSize;
        yield return new WaitForSeconds(wait);

        curtime = 0.0f;
        while (curtime < end)
        {
            curtime += Time.deltaTime;
            maincamera.orthographicSize = Mathf.Lerp(targetCameraSize, oldCameraSize, curtime / end);
            yield return null;
        }

        // Cleared so a later StopSkillAnimation does not reset the size again.
        skillCoroutine = null;
        maincamera.orthographicSize = oldCameraSize;
    }

    public void StartGameAnimation(EventDelegate.Callback endcallback = null, bool bossBattle = false, bool notanim = false)
    {
        bossBattleMode = bossBattle;

        if (bossBattle)
        {
            StartCoroutine(BossBattleModeStartAnim(endcallback));
        }
        else 
        {
            StartCoroutine(StartGameAnim(endcallback, notanim));
        }
    }

    public void StoryDirectAnimation(EventDelegate.Callback endcallback = null)
    {
        StartCoroutine(BossBattleModeDirectAnim(endcallback));
    }

    /// <summary>
    /// Polls each frame until the local player exists, then over 3 s zooms from CameraSize +
    /// zoomSize down to CameraSize while panning from the map origin to the player; notanim jumps
    /// straight to the final size and position.
    /// </summary>
    IEnumerator StartGameAnim(EventDelegate.Callback endcallback = null, bool notanim = false)
    {
        isStartAnimation = true;

        Vector3 pos = new Vector3(0, LFSYSTEMCONST.mainCameraDistance, 0);
        Camera maincamera = Camera.main;
        float elapsed = 0.0f;
        float duration = 3.0f;

        while (true)
        {
            if (TryToFindMyPlayer())
                break;

            yield return null;
        }

		elapsed = 0.0f;
		float zoomSize = 6.0f;

		if (LFGameManager.Instance.curMap != null)
			zoomSize *= LFGameManager.Instance.curMap.mapWidth / START_DIRECT_DEFAULT_MAPSIZE;

		AnimationCurve curv = AnimationCurve.EaseInOut(0.0f, 0.0f, duration, zoomSize);
		Vector3 targetpos = GetPlayerPosition();
		// The target keeps the fixed camera height instead of the current height.
		targetpos.y = pos.y;
		
		if (!notanim)
		{
			while (elapsed < duration)
			{
				elapsed += Time.deltaTime;
                float curvalue = curv.Evaluate(elapsed);
                // The curve runs from 0 to zoomSize, so the size runs from CameraSize + zoomSize
                // down to CameraSize.
                maincamera.orthographicSize = LFGameManager.Instance.CameraSize + zoomSize - curv.Evaluate(elapsed);
				SetCameraPositionByPos(Vector3.Lerp(pos, targetpos, Mathf.SmoothStep(0.0f, 1.0f, elapsed / duration)));
				yield return null;
			}
		}
		
		maincamera.orthographicSize = LFGameManager.Instance.CameraSize;
		SetCameraPositionByPos(targetpos);

        isStartAnimation = false;
        if (endcallback != null)
            endcallback();
    }

    IEnumerator BossBattleModeDirectAnim(EventDelegate.Callback endcallback = null)
    {
        isStartAnimation = true;

        // Starts 5 units further along +Z at size CameraSize - 1 and slides back to the origin
        // over 3 s; isStartAnimation stays true afterwards.
        Vector3 pos = new Vector3(0, LFSYSTEMCONST.mainCameraDistance, -1);
        Vector3 delta = new Vector3(0, 0, 5.0f);
        Camera maincamera = Camera.main;

		float zoomSize = 1.0f;
        maincamera.orthographicSize = LFGameManager.Instance.CameraSize - zoomSize;
        maincamera.transform.localPosition = pos + delta;
        float elapsed = 0.0f;
        float duration = 3.0f;

        while (elapsed < duration)
        {
            elapsed += Time.deltaTime;
            SetCameraPositionByPos(Vector3.Lerp(pos + delta, pos, Mathf.SmoothStep(0.0f, 1.0f, elapsed / duration)));

            yield return null;
        }

        if (endcallback != null)
            endcallback();
    }

    /// <summary>
    /// Callers start this coroutine themselves. The camera is first placed at startPos including
    /// its y; both ends are then forced to the camera height for the pan.
    /// </summary>
    public IEnumerator CameraMoveDirectCo(Vector3 startPos, Vector3 goalPos, float duration, bool endStartAnimation = false)
    {
        isStartAnimation = true;

        Camera maincamera = Camera.main;
        maincamera.transform.localPosition = startPos;
		startPos.y = LFSYSTEMCONST.mainCameraDistance;
		goalPos.y = LFSYSTEMCONST.mainCameraDistance;

        float elapsed = 0.0f;
        while (elapsed < duration)
        {
            elapsed += Time.deltaTime;
            SetCameraPositionByPos(Vector3.Lerp(startPos, goalPos, Mathf.SmoothStep(0.0f, 1.0f, elapsed / duration)));

            yield return null;
        }
		
        if (endStartAnimation)
            isStartAnimation = false;
    }
    
    public IEnumerator CameraZoomDirectCo(float startSize, float goalSize, float duration, bool endStartAnimation = false)
    {
        isStartAnimation = true;

        Camera maincamera = Camera.main;
        maincamera.orthographicSize = startSize;
        // The curve spans only the size change: zooming from 10 to 6 runs it from 0 to -4.
        AnimationCurve curv = AnimationCurve.EaseInOut(0.0f, 0.0f, duration, goalSize - startSize);

        float elapsed = 0.0f;
        Vector3 startpos = myTransform.position;
        Vector3 targetpos = GetPlayerPosition();
        while (elapsed < duration)
        {
            elapsed += Time.deltaTime;
            float curvalue = curv.Evaluate(elapsed);
            maincamera.orthographicSize = startSize + curvalue;
            SetCameraPositionByPos(Vector3.Lerp(startpos, targetpos, Mathf.SmoothStep(0.0f, 1.0f, elapsed / duration)));

            yield return null;
        }

        if (endStartAnimation)
            isStartAnimation = false;
    }

    /// <summary>
    /// Only a win plays it: over 1 s the size eases from the enlarged size back to CameraSize
    /// without moving the camera.
    /// </summary>
    public IEnumerator GameEndAnim(bool isWin)
    {
        if(isWin == false)
            yield break;
        
        isStartAnimation = true;
        
        Camera maincamera = Camera.main;
        float elapsed = 0.0f;
        float duration = 1.0f;

        float zoomSize = 6.0f;

        if (LFGameManager.Instance.curMap != null)
            zoomSize *= LFGameManager.Instance.curMap.mapWidth / START_DIRECT_DEFAULT_MAPSIZE;

        AnimationCurve curv = AnimationCurve.EaseInOut(0.0f, 0.0f, duration, zoomSize);
        Vector3 targetpos = GetPlayerPosition();

        while (elapsed < duration)
        {
            elapsed += Time.deltaTime;
            float curvalue = curv.Evaluate(elapsed);
            maincamera.orthographicSize = LFGameManager.Instance.CameraSize + zoomSize - curv.Evaluate(elapsed);
            yield return null;
        }

        maincamera.orthographicSize = LFGameManager.Instance.CameraSize;
        isStartAnimation = false;
    }

    /// <summary>
    /// Phase one eases the size from CameraSize - 1 up to CameraSize over 3 s. Phase two pans from
    /// just behind the origin to the player over 1 s, then snaps the height and releases following.
    /// </summary>
    IEnumerator BossBattleModeStartAnim(EventDelegate.Callback endcallback = null)
    {
        Vector3 pos = new Vector3(0, LFSYSTEMCONST.mainCameraDistance, 0);
        Camera maincamera = Camera.main;
        float elapsed = 0.0f;
        float duration = 3.0f;
        float zoomSize = 1.0f;
        AnimationCurve curv = AnimationCurve.EaseInOut(0.0f, 0.0f, duration, zoomSize);

        while (elapsed < duration)
        {
            elapsed += Time.deltaTime;
            maincamera.orthographicSize = LFGameManager.Instance.CameraSize - zoomSize + curv.Evaluate(elapsed);
            yield return null;
        }

        elapsed = 0.0f;
        duration = 1.0f;

        Vector3 startpos = new Vector3(0, LFSYSTEMCONST.mainCameraDistance, -1);
        Vector3 targetpos = GetPlayerPosition();
        curv = AnimationCurve.EaseInOut(0.0f, 0.0f, duration, 2.0f);

        while (elapsed < duration)
        {
            elapsed += Time.deltaTime;
            SetCameraPositionByPos(Vector3.Lerp(startpos, targetpos, Mathf.SmoothStep(0.0f, 1.0f, elapsed / duration)));
            yield return null;
        }

        maincamera.orthographicSize = LFGameManager.Instance.CameraSize;
        targetpos.y = pos.y;
        SetCameraPositionByPos(targetpos);
        isStartAnimation = false;

        if (endcallback != null)
            endcallback();
    }

    private Vector3 GetPlayerPosition()
    {
        // Keeps the camera's current height and needs playerRefence set, because its transform is
        // read directly.
        return new Vector3(playerRefence.transform.position.x + relativeDistance.x, myTransform.position.y, playerRefence.transform.position.z + relativeDistance.y);
    }

    public void TryToFindPlayer()
    {   //getting reference from specified tag object (for editor and single mode only)
        playerRefence = GameObject.FindWithTag(tagToFollow);
        SetPosition();
    }

    public bool TryToFindMyPlayer()
    {   //get reference from Actor Manager
        // Returns whether the local player exists; if it does not, the previous reference is left
        // unchanged.
        LFActor localhandle = LFGameManager.Instance.ActorManager.GetMyPlayer();
        if (localhandle) {
            playerRefence = localhandle.gameObject;
        }

        return localhandle != null;
    }

    public void TryTofindOtherPlayer(int id)
    {   //get reference from Actor Manager
        LFActor remotehandle = LFGameManager.Instance.ActorManager.GetPlayer(id);
        if (remotehandle)
        {
            playerRefence = remotehandle.gameObject;
        }
        SetPosition();
    }

    /// <summary>
    /// Follows the player while clamping the camera centre so the visible area stays on the map; as
    /// used here, mapsize.x/.z bound X and mapsize.y/.w bound Z.
    /// </summary>
    void SetPosition()
    {
        if(isStartAnimation)
            return;

        if (playerRefence == null) return;
        Vector3 CameraPos = GetPlayerPosition();

        //for limit outside terrain position, when the outside is defined inside unity editor
        if (LFGameManager.Instance.curMap == null)
        {
            myTransform.position = CameraPos;
            return;
        }

        Vector4 mapsize = LFGameManager.Instance.curMap.GetMapMinMax();
        // The visible world extent is measured from the two screen corners at the current zoom.
        Vector3 cameraMinPos = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0));
        Vector3 cameraMaxPos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));

		float cameraWidth = Mathf.Abs(cameraMaxPos.x - cameraMinPos.x);
		float cameraHeight = Mathf.Abs(cameraMaxPos.z - cameraMinPos.z);

        int defaultHorzN = 24;
		// With X bounds -24..24 and a view 20 wide, the camera X is clamped to -14..14; a map
		// narrower than 24 is centred at X 0 instead.
		if (LFGameManager.Instance.curMap.mapWidth >= defaultHorzN)
            CameraPos.x = Mathf.Max(mapsize.x + cameraWidth/2, Mathf.Min(mapsize.z - cameraWidth/2, CameraPos.x));
        else
            CameraPos.x = 0.0f;

        int defaultVertN = 16;
		if (LFGameManager.Instance.curMap.mapHeight > defaultVertN)
			CameraPos.z = Mathf.Max(mapsize.y + cameraHeight/2, Mathf.Min(mapsize.w - cameraHeight/2, CameraPos.z));
        else
            CameraPos.z = 0.0f;

        myTransform.position = CameraPos;
        // The shake offset is added after clamping, so a shake can push the view slightly past the
        // map edge.
        myTransform.position += cameraOffset;

        // The map is told the unshaken, clamped centre and view size.
        LFGameManager.Instance.curMap.OnCameraMove(CameraPos, cameraWidth, cameraHeight);
    }

    private void SetCameraPositionByPos(Vector3 pos)
    {
        // With no map this does nothing, unlike SetPosition, which follows without clamping.
        if (LFGameManager.Instance.curMap == null)
        {
            return;
        }

        Vector3 cameraMinPos = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0));
        Vector3 cameraMaxPos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));

        float cameraWidth = Mathf.Abs(cameraMaxPos.x - cameraMinPos.x);
        float cameraHeight = Mathf.Abs(cameraMaxPos.z - cameraMinPos.z);

        // Scales the bounds by the zoom ratio: CameraSize 10 at size 16 gives 0.625, shrinking the
        // bounds used for clamping during scripted zooms.
        float curRatio = LFGameManager.Instance.CameraSize / Camera.main.orthographicSize;

        Vector4 mapsize = LFGameManager.Instance.curMap.GetMapMinMax() * curRatio;
        int defaultHorzN = 24;

        if (LFGameManager.Instance.curMap.mapWidth >= defaultHorzN)
            pos.x = Mathf.Max(mapsize.x + cameraWidth / 2, Mathf.Min(mapsize.z - cameraWidth / 2, pos.x));
        else
            pos.x = 0.0f;

        int defaultVertN = 16;
        if (LFGameManager.Instance.curMap.mapHeight > defaultVertN)
            pos.z = Mathf.Max(mapsize.y + cameraHeight / 2, Mathf.Min(mapsize.w - cameraHeight / 2, pos.z));
        else
            pos.z = 0.0f;

        myTransform.position = pos;

        LFGameManager.Instance.curMap.OnCameraMove(pos, cameraWidth, cameraHeight);
    }

    public void SetBlur(bool enable) 
    {
        cameraBlur.enabled = enable;
    }

    #region Camera Shake

    public void OnShakeCamera(float duration, float delay = 0.0f, float amplitudeX = 0.5f, float amplitudeZ = 0.5f)
	{
		// A second request during the delay is dropped; after the delay, a request is also ignored
		// if a shake is still running.
		if (shakeCoroutine != null)
			return;
		
		shakeCoroutine = StartCoroutine(ShakeCameraCo(duration, delay, amplitudeX, amplitudeZ));
	}
	
    IEnumerator ShakeCameraCo(float duration, float delay = 0.0f, float amplitudeX = 0.5f, float amplitudeZ = 0.5f)
	{
		yield return new WaitForSeconds(delay);
		
		if (!shakeX.IsShaking () && !shakeZ.IsShaking())
		{
			shakeX.Start(amplitudeX, duration);
			shakeZ.Start(amplitudeZ, duration);
			// Captured when the shake starts, so the shake centres on wherever the camera is at
			// that moment.
			appliedCamPos = myTransform.position;
		}
		
		shakeCoroutine = null;
	}
	
    public void EndShakeCamera()
	{
		shakeX.End ();
		shakeZ.End ();
		// Zeroing the offset stops SetPosition adding a leftover shake to the follow position.
		cameraOffset = Vector3.zero;
	}

	#endregion
}
