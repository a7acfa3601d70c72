/*
 * Plays an LFSoundManager sound from UI input: Click plays on OnClick, Pressed plays on
 * press-down, and Toggle plays on press-down only while its UIToggle is off.
 */
using UnityEngine;

public class LFSoundEventTrigger : MonoBehaviour
{
    public enum TriggerType
    {
        Click,
        Pressed,
        Toggle
    }

    public TriggerType triggerType;
    public SoundName soundName;
    private UIToggle toggle;

    private void Start()
    {
        if(triggerType == TriggerType.Toggle)
        {
            toggle = GetComponent<UIToggle>();
            if(toggle == null)
            {
                Debug.LogError("There is UIToggle component if triggerType is Toggle");
            }
        }
    }

    private void OnPress(bool pressed)
    {
        if (LFSoundManager.Instance == null)
            return;
        if (!pressed)
            return;
        // Click sounds come only from OnClick, so the press handler ignores them.
        if (triggerType == TriggerType.Click)
            return;
        else if(triggerType == TriggerType.Toggle)
        {
            // Without a UIToggle the Toggle case stays silent, which Start reports once.
            if (toggle == null || toggle.value == true)
                return;
        }
        LFSoundManager.Instance.Play(soundName);
    }

    private void OnClick()
    {
        if (triggerType == TriggerType.Click)
            LFSoundManager.Instance.Play(soundName);
    }
}
