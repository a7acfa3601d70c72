/*
 * Plays a sound each time its object is enabled, after delay seconds: either the source's own clip
 * or, for Random, one picked from randomAudioSource. Awake looks for a parent LFEffectResourceRoot
 * or, failing that, an LFPlayer; that object is followed in Update and names the sound.
 * LFAudioManager.SetPlayAudio drops repeats of that name within its interval.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(AudioSource))]
public class LFAudioHelper : MonoBehaviour
{
    public enum TYPE
    {
        Normal,
        Random
    }

    public TYPE type = TYPE.Normal;
    public float delay = 0.0f;

    private string audioName = string.Empty;
    private AudioSource audioSource;
    private Transform parent;

    public AudioClip[] randomAudioSource;
    public bool sound2DWhenMine = false;
    public bool sound2D = false;
    private LFEffectResourceRoot effectRoot;

    private void Awake()
    {
        audioSource = GetComponent<AudioSource>();
        audioSource.playOnAwake = false;
        audioSource.spatialBlend = sound2D ? 0f : 1f;
        audioSource.rolloffMode = AudioRolloffMode.Linear;
        audioSource.minDistance = 0.1f;
        audioSource.maxDistance = 25f;

        // The name chosen here is the throttle key, so all helpers under the same effect root or
        // player share one interval. With neither parent, the key is the source's own name and
        // parent stays null, so the object never moves.
        effectRoot = GetComponentInParent<LFEffectResourceRoot>();
        if (effectRoot)
        {
            parent = effectRoot.transform;
            audioName = effectRoot.name;
        }
        else
        {
            var player = GetComponentInParent<LFPlayer>();
            if (player)
            {
                parent = player.transform;
                audioName = player.name;
            }
            else
            {
                audioName = audioSource.name;
            }
        }
        
    }

    IEnumerator Start()
    {
        yield return new WaitForSeconds(delay);
    }

    private void OnEnable()
    {
        if (!LFAudioManager.SetPlayAudio(audioName))
            return;
        // && binds tighter than ||, so sound2D alone forces 2D; otherwise 2D needs sound2DWhenMine
        // and an effect root whose mOwner IsMine.
        if (sound2DWhenMine && effectRoot && effectRoot.mOwner && effectRoot.mOwner.IsMine || sound2D)
        {
            audioSource.spatialBlend = 0f;
        }
        else
        {
            audioSource.spatialBlend = 1f;
        }
        switch (type)
        {
            case TYPE.Normal:
                audioSource.PlayDelayed(delay);
                break;
            case TYPE.Random:
                if (randomAudioSource == null || randomAudioSource.Length < 1)
                    return;
                audioSource.clip = randomAudioSource[UnityEngine.Random.Range(0, randomAudioSource.Length)];
                audioSource.PlayDelayed(delay);
                break;
        }
    }

    void Update()
    {
        if (!parent)
            return;
        transform.position = new Vector3(parent.position.x, 0, parent.position.z); // casting to vector 2
    }
}
