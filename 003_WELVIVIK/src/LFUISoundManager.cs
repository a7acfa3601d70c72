/// <summary>
/// Lobby Scene
/// Assigned Component (Button (Start Scene), Button (Lobby Scene))
/// Describe ; Button Sound Effect
/// </summary>

using UnityEngine;
using UnityEngine.Audio;

/// <summary>
/// One shared manager holds the UI clips and mixer groups that every LFUIAudioHelper reads.
/// </summary>
public class LFUISoundManager : SingletonMonoBehaviour<LFUISoundManager> {

    public AudioClip AudioClipClick;
    public AudioClip AudioClipClickModeBattle;
    public AudioClip AudioClipClickCostumeNext;
    public AudioClip AudioClipClickReadyToBattle;
    public AudioClip AudioClipClickText;

    public AudioMixerGroup defaultAudioGroup;
    public AudioMixerGroup defaultAudioGroupUI;
    private AudioSource audioSource;
        
    private void Awake()
    {
        audioSource = GetComponent<AudioSource>();
    }

    /// <summary>
    /// Method to Play Sound Effect
    /// </summary>
    public void PlaySoundEffect(float delay, AudioClip clip = null)
    {
        // Replaces whatever clip was playing on this shared source, so overlapping requests cut
        // each other off.
        audioSource.clip = clip;
        audioSource.PlayDelayed(delay);
    }
}
