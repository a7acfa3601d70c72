/*
 * Plays a UI sound for the NGUI widget it sits on, using clips and a mixer group held by the
 * shared LFUISoundManager. Start picks the clip from the sound field. OnPress plays it when the
 * widget is pressed down, and OnChangeInputBox plays it as text is typed. The type field decides
 * whether the sound plays through this object's own AudioSource or through the manager's.
 */
using UnityEngine;
/// <summary>
/// Lobby Scene
/// Assigned Component (Button (Start Scene), Button (Lobby Scene))
/// Describe ; Audio Helper
///  </summary>

[RequireComponent(typeof(AudioSource))]
public class LFUIAudioHelper : MonoBehaviour {
    
    public enum Type
    {
        Default,
        Click,
        Click_Active_False,
        Typing
    }

    public enum Sound_Effect
    {
        Clicked,
        Mode_Battle,
        Costume_Next,
        Ready_To_Battle,
        Typing
    }

    public Type type = Type.Click;
    public Sound_Effect sound;
    public float delay;

    private AudioSource audioSource;

    private void Start() {
        // Get the Audio Source Component of this object.
        audioSource = GetComponent<AudioSource>();
        audioSource.playOnAwake = false;
        SetClip();
    }
    
    private void SetClip()
    {
        // Load sound effect through Sound Manager based on type of object
        if (LFUISoundManager.Instance.AudioClipClick == null)
        {
            var foundobjects = FindObjectsOfType<LFUISoundManager>();
            foreach (var obj in foundobjects)
            {
                if (obj.AudioClipClick != null)
                {
                    LFUISoundManager.Instance = obj;
                    break;
                }
            }
        }

        audioSource.outputAudioMixerGroup = LFUISoundManager.Instance.defaultAudioGroupUI;
        
        if (type == Type.Typing)
        {
            // Typing widgets must also carry a UIInput, since its onChange is where typing sounds
            // are triggered.
            GetComponent<UIInput>().onChange.Add(new EventDelegate(OnChangeInputBox));
        }
        
        if (sound == Sound_Effect.Clicked)
        {
            audioSource.clip = LFUISoundManager.Instance.AudioClipClick;
        }
        else if (sound == Sound_Effect.Mode_Battle)
        {
            audioSource.clip = LFUISoundManager.Instance.AudioClipClickModeBattle;
        }
        else if (sound == Sound_Effect.Costume_Next)
        {
            audioSource.clip = LFUISoundManager.Instance.AudioClipClickCostumeNext;
        }
        else if (sound == Sound_Effect.Ready_To_Battle)
        {
            audioSource.clip = LFUISoundManager.Instance.AudioClipClickReadyToBattle;
        }
        else if (sound == Sound_Effect.Typing)
        {
            audioSource.clip = LFUISoundManager.Instance.AudioClipClickText;
        }
        else
        {
            audioSource.clip = LFUISoundManager.Instance.AudioClipClick;
        }
    }

    void OnPress(bool isPress)
    {
        // Press events arrive for both press and release; only the press plays a sound.
        if (isPress == false)
            return;
        
        // Reloads the clip if it is still empty, for example when the manager's clip was null at
        // Start.
        if (audioSource.clip == null)
            SetClip();

        switch (type)
        {
            case Type.Click :
                audioSource.PlayDelayed(delay);
                break;
            // Plays through the manager's source, so deactivating this object right after the
            // press does not stop the sound. Default and Typing types play nothing on press.
            case Type.Click_Active_False:
                LFUISoundManager.Instance.PlaySoundEffect(delay, audioSource.clip);
                break;
        }
    }

    void OnChangeInputBox()
    {
        switch (sound)
        {
            case Sound_Effect.Typing:
                audioSource.PlayDelayed(delay);
                break;
        }
    }
    
    public void PlaySoundEffect(float delay, AudioClip clip = null)
    {
        audioSource.clip = clip;
        audioSource.PlayDelayed(delay);
    }
    
}
