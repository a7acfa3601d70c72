/*
 * Background-music player kept on one scene-persistent object that Init or Play creates on first
 * use and that static methods reach through instance. Play first sets the volume from the game's
 * BGM on/off status. It then loads the named clip from Resources or, when asset bundles are used,
 * through the resource manager in a coroutine that also releases the previously loaded resource.
 * Volume changes are tweened with DOTween or eased by AnimationCurve coroutines, and bgmVolume is
 * the level that fade-ins and recovery aim for.
 */
using UnityEngine;
using UnityEngine.Audio;
using System.Collections;
using System.Collections.Generic;
using static LFResourceManager;
using DG.Tweening;

[RequireComponent(typeof(AudioSource))]
public class LFBGM : MonoBehaviour
{
    private AudioSource audioSource;

    /// <summary>
    /// Resource from the previous successful CoPlayBGM load; it is removed when the next load
    /// succeeds, so one loaded BGM resource is held at a time.
    /// </summary>
    private ResourceSound prevBGM;
    public static LFBGM instance;
    private Coroutine coReduceBGM;

    private float bgmVolume = 1f;
    public static void Init()
    {
        if (instance == null)
        {
            GameObject obj = new GameObject();
            obj.name = "LFBGM";
            instance = obj.AddComponent<LFBGM>();
        }
    }


    
    public static void Play(string name, bool loop = true, bool applyFadeIn = true)
    {
        if (instance == null)
        {
            GameObject obj = new GameObject();
            obj.name = "LFBGM";
            instance = obj.AddComponent<LFBGM>();
        }
        // The volume is reset from the game's BGM status before every play, replacing any reduced
        // level.
        instance.BGMSet(LFGameManager.Instance.GetBGMStatus());
        if (LFDataManager.systemInfo.useAssetBundles)
        {
            instance.StartCoroutine(instance.CoPlayBGM(name, loop, applyFadeIn));
        }
        else
        {
            instance.PlayBGM(name, loop, applyFadeIn);
        }
    }

    /// <summary>
    /// Called when the script instance is being loaded.
    /// </summary>
    void Awake()
    {
        DontDestroyOnLoad(gameObject);

        audioSource = GetComponent<AudioSource>();
        audioSource.spatialBlend = 0f;
        audioSource.playOnAwake = false;
        audioSource.loop = true;
    }
    
    public void BGMSet(bool tf)
    {
        bgmVolume = tf ? 1f : 0f;
        audioSource.volume = bgmVolume;
    }

    private void PlayBGM(string name, bool loop = true, bool applyFadeIn = true)
    {
        string subPath = "AssetBundle/Sounds/BGM/";
        audioSource.clip = Resources.Load(subPath + name) as AudioClip;

        AudioMixer sound_mixer = Resources.Load("RM_Sound_Mix") as AudioMixer;
        // Takes the second mixer group whose path matches "BGM", so the mixer needs at least two
        // such groups or this indexing throws.
        audioSource.outputAudioMixerGroup = sound_mixer.FindMatchingGroups("BGM")[1];
        audioSource.loop = loop;
        // Without fade-in the volume jumps straight to bgmVolume; with it, FadeIn drops it to 0
        // and tweens it up over one second while the clip plays.
        if(!applyFadeIn)
            audioSource.volume = bgmVolume;
        else
            FadeIn(audioSource);

        audioSource.Play();
    }

    public IEnumerator CoPlayBGM(string name, bool loop = true, bool applyFadeIn = true)
    {
        // Both load arguments use the lowercased name; the loop checks m_bLoad once per frame
        // until loading has finished.
        var load = LFGameManager.Resource.Load(ResourceType.Sound, name.ToLower(), name.ToLower()) as ResourceSound;
        while (!load.m_bLoad)
            yield return null;
        // On failure the playing clip and prevBGM are left unchanged.
        if (!load.m_bOK)
        {
            Debug.Log("SoundMgr+CoPlayBGM() Fail : " + name);
            yield break;
        }

        var clip = LFGameManager.Resource.GetAsset<AudioClip>(load.m_AssetBundleProxyHandle, load.m_AssetRequestHandle);
        if (clip != null)
        {
            audioSource.clip = clip;

            AudioMixer sound_mixer = Resources.Load("RM_Sound_Mix") as AudioMixer;
            audioSource.outputAudioMixerGroup = sound_mixer.FindMatchingGroups("BGM")[1];
            audioSource.loop = loop;
            if (!applyFadeIn)
                audioSource.volume = bgmVolume;
            else
                FadeIn(audioSource);

            audioSource.Play();
        }

        if (prevBGM != null)
        {
            LFGameManager.Resource.Remove(prevBGM);
            prevBGM = null;
        }

        prevBGM = load;
    }

    public static void Pause()
    {
        if (instance.audioSource == null)
        {
            return;
        }
        instance.audioSource.Pause();
    }

    public static void Unpause()
    {
        if (instance.audioSource == null)
        {
            return;
        }
        instance.audioSource.UnPause();
    }

    public static void Stop()
    {
        instance.audioSource.Stop();
    }

    public static void FadeOut()
    {
        instance.FadeOut(instance.audioSource);
    }

    void FadeIn(AudioSource source)
    {
        source.volume = 0f;
        // Tweens from 0 up to bgmVolume over one second; with music off, bgmVolume is 0 and the
        // source stays silent.
        DOTween.To(x => { source.volume = x; }, source.volume, bgmVolume, 1f);
    }

    void FadeOut(AudioSource source)
    {
        // Tweens from the current volume down to 0 over one second without stopping playback.
        DOTween.To(x => { source.volume = x; }, source.volume, 0f, 1f);
    }

   
    public static void ReduceBGMVolume(float value = 0.7f, float duration = 0.5f)
    {
        instance.StartCoroutine(instance.ReduceBGMVolumeFadeCo(value, duration));
    }

	/// <summary>
	/// Eases volume from bgmVolume down to value times it over duration. Example: with music on,
	/// the defaults go 1 to 0.7 in 0.5 s, passed in by ReduceBGMVolume.
	/// </summary>
	IEnumerator ReduceBGMVolumeFadeCo(float value = 0.7f, float duration = 0.1f)
	{
		float elapsed = 0f;
		AnimationCurve cu = AnimationCurve.EaseInOut(0f, bgmVolume, duration, value * bgmVolume); 

		// On the last frame elapsed passes duration and the curve clamps to its end key, so the
		// loop ends exactly at value times bgmVolume; a zero duration skips the loop and leaves
		// the volume as it was.
		while (elapsed < duration)
		{
			elapsed += Time.deltaTime;
			float volume = cu.Evaluate(elapsed);
           
        	instance.audioSource.volume = volume;
			yield return null;
		}
	}

	

    #region Pet
    public static void RecoverBGMVolume(float duration = 0.5f)
    {
        instance.StartCoroutine(instance.RecoverBGMVolumeFade(duration));
    }

    /// <summary>
    /// Eases back to bgmVolume from the current level, so it also works after a partial
    /// reduction.
    /// </summary>
    IEnumerator RecoverBGMVolumeFade(float duration = 0.5f)
    {
        float elapsed = 0f;
        AnimationCurve cu = AnimationCurve.EaseInOut(0f, instance.audioSource.volume, duration, bgmVolume);

        while (elapsed < duration)
        {
            elapsed += Time.deltaTime;
            float volume = cu.Evaluate(elapsed);

            instance.audioSource.volume = volume;
            yield return null;
        }
    }

	#endregion Pet
}

[System.Serializable]
public class BGMData
{
    public string name;
    public AudioClip audioClip;
}
