/*
 * Reveals a string in a UILabel one character at a time. Each character waits typingSpeed seconds,
 * and a newline waits linefeedOffset longer. Finishing and skipping both go through OnStopTyping,
 * which shows the full text and fires the end callback.
 */
using UnityEngine;
using System.Collections;

public class LFTypingLabel : MonoBehaviour
{
    //Typing animation
    public UILabel      textLabel;
    public float        typingSpeed = 0.1f;
    public float        linefeedOffset = 0.5f;
    private string      curText = string.Empty;
    [System.NonSerialized]
    public bool         isAnimation = false;

	protected EventDelegate.Callback	endDelegate;

    private Coroutine   typingCoroutine = null;

    void Awake()
    {
        //label components
        if (textLabel == null)
            textLabel = GetComponentInChildren<UILabel>();
       
        curText = string.Empty;
        isAnimation = false;
    }

    private void SetTextLabel(string text)
    {
        if (textLabel != null)
            textLabel.text = text;
    }

    public void StartTyping(string text, float typingspeed=0.1f, EventDelegate.Callback enddelegate = null)
    {
        // Any typing already running is finished first, so its callback fires before the new one
        // replaces it.
        OnStopTyping();
        curText = text;
        typingSpeed = typingspeed;
		endDelegate = enddelegate;
        typingCoroutine = StartCoroutine(TypingAnimationCoroutine());
    }

    public void SkipTyping()
    {
        OnStopTyping();
    }

    private void OnStopTyping()
    {
        // Returns at once when no typing is running, so the callback fires only once per run.
        if (!isAnimation)
            return;

        if (typingCoroutine!=null)
        {
            StopCoroutine(typingCoroutine);
        }
        isAnimation = false;

        if (typingCoroutine != null)
        {
            StopCoroutine(typingCoroutine);
        }
		
		if(endDelegate != null)
			endDelegate();

        SetTextLabel(curText);
    }

    IEnumerator TypingAnimationCoroutine()
    {
        isAnimation = true;

        int curtextlength = 0;
        while (true)
        {
            SetTextLabel(curText.Substring(0, curtextlength));
            // For "ab" the label shows "", then "a", then "ab" before stopping; the pause before a
            // newline appears is the longer one.
            if (curText.Length <= curtextlength) break;
            if (curText[curtextlength] == '\n')
                yield return new WaitForSeconds(typingSpeed + linefeedOffset);
            else
                yield return new WaitForSeconds(typingSpeed);
            curtextlength++;
        }

        // Cleared before OnStopTyping so that it does not stop the coroutine that is calling it.
        typingCoroutine = null;
        OnStopTyping();
    }
}
