/*
 * Wraps an AudioSource on the same object, found or added in Awake and given the inspector's clip
 * and loop flag; Play and Stop do nothing while source is null.
 */
using UnityEngine;

public class LFSoundObject : MonoBehaviour 
{
    public AudioSource source;
    public AudioClip clip;

    public bool loop = false;
    public SoundName soundName;

    void Awake()
    {
        source = transform.GetOrAddComponent<AudioSource>();
        SetClip();
    }

    void SetClip()
    {
        source.clip = clip;
        source.loop = loop;
    }

    /// <summary>
    /// Plays the defined sound.
    /// </summary>
    public void Play()
    {
        if (source == null)
            return;

        source.Play();
    }

    /// <summary>
    /// Stops the defined sound.
    /// </summary>
    public void Stop()
    {
        if (source == null)
            return;

        source.Stop();

    }
}
