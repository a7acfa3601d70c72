/*
 * Fades a full-screen dim sprite between alpha levels chosen by DimType, easing along an
 * AnimationCurve over a per-type duration. Init makes it opaque black and active with its collider
 * on. StartDim records the type and fades toward that type's target. EndDim later reads the
 * recorded type to pick its starting alpha, fades to zero and deactivates the object. Only the
 * alpha changes; the sprite's colour is kept.
 */
using UnityEngine;
using System.Collections;

public class LFGameStartDim : MonoBehaviour
{
    public enum DimType
    {
        StartDim = 0,
        BossStartDim,
        BossCountDim,
        StoryModeChapter,
        DialogueShow,
        DialogueHide,
    }
    #region Variables

    public UISprite dimSprite;
    public BoxCollider boxCollider;

    /// <summary>
    /// Last type passed to StartDim; EndDimCo uses it to begin the fade-out where the fade-in
    /// ended. Until StartDim is called, it holds the default StartDim.
    /// </summary>
    private DimType dimType;

    #endregion

    #region Methods

    public void Init()
    {
        // Stops any running fade so it cannot overwrite the reset to opaque black.
        StopAllCoroutines();
        gameObject.SetActive(true);
        if (dimSprite)
        {
            dimSprite.color = Color.black;
        }
        if (boxCollider)
        {
            boxCollider.enabled = true;
        }
    }

    public void StartDim(DimType type = DimType.StartDim)
    {
        StartCoroutine(StartAnimCo(type));
    }

    private IEnumerator StartAnimCo(DimType type = DimType.StartDim)
    {
        dimType = type;
        float duration = 2.0f;
        float startAlpha = 1f;
        float endAlpha = 0f;
        // Each type sets a start and an end alpha, and the duration defaults to 2 s. Example:
        // StartDim goes from 1 to 0.5 over 2 s, and with the symmetric ease the midpoint at 1 s
        // gives 0.75.
        switch (dimType)
        {
            case DimType.StartDim:
                startAlpha = 1f;
                endAlpha = 0.5f;
                break;
            case DimType.BossStartDim:
                startAlpha = 1f;
                endAlpha = 0f;
                break;
            case DimType.BossCountDim:
                startAlpha = 0f;
                endAlpha = 0.5f;
                duration = 0.2f;
                break;
            case DimType.StoryModeChapter:
                startAlpha = 0f;
                endAlpha = 1f;
                duration = 0.5f;
                break;
            case DimType.DialogueShow:
                startAlpha = 0f;
                endAlpha = 0.5f;
                duration = 0.2f;
                break;
            case DimType.DialogueHide:
                startAlpha = 0.5f;
                endAlpha = 0f;
                duration = 0.2f;
                break;
        }
        float elapsed = 0.0f;
        var cu = AnimationCurve.EaseInOut(0, startAlpha, duration, endAlpha);

        Color calcColor = dimSprite ? dimSprite.color : Color.black;
        // elapsed may pass duration on the last frame; the curve clamps past its last key, so the
        // final alpha is endAlpha.
        while (elapsed < duration)
        {
            elapsed += Time.deltaTime;
            var value = cu.Evaluate(elapsed);
            if (dimSprite)
            {
                calcColor.a = value;
                dimSprite.color = calcColor;
            }
            yield return null;
        }
    }

    public void EndDim()
    {
        // Does nothing if the dim is already hidden, so a second EndDim does not restart the fade.
        if (gameObject.activeSelf == false)
        {
            return;
        }
        // The collider is disabled at once while the fade-out is still running.
        StartCoroutine(EndDimCo());
        if (boxCollider)
        {
            boxCollider.enabled = false;
        }
    }

    IEnumerator EndDimCo()
    {
        float startAlpha = 1f;
        float endAlpha = 0f;
        float duration = 1f;
        // DialogueHide and BossStartDim have already faded to 0, so they start the fade-out from 0
        // without a visible jump. Any type not listed fades from 1 over 1 s.
        switch (dimType)
        {
            case DimType.StartDim:
                startAlpha = 0.5f;
                break;
            case DimType.BossStartDim:
                startAlpha = 0f;
                break;
            case DimType.BossCountDim:
                startAlpha = 0.5f;
                break;
            case DimType.StoryModeChapter:
                startAlpha = 1f;
                duration = 0.5f;
                break;
            case DimType.DialogueShow:
                startAlpha = 0.5f;
                duration = 0.5f;
                break;
            case DimType.DialogueHide:
                startAlpha = 0f;
                break;
        }
        float elapsed = 0.0f;
        var cu = AnimationCurve.EaseInOut(0, startAlpha, duration, endAlpha);

        Color calcColor = dimSprite ? dimSprite.color : Color.black;
        while (elapsed < duration)
        {
            elapsed += Time.deltaTime;
            var value = cu.Evaluate(elapsed);
            if (dimSprite)
            {
                calcColor.a = value;
                dimSprite.color = calcColor;
            }
            yield return null;
        }
        // Hiding the object at the end is what lets a later EndDim return early.
        gameObject.SetActive(false);
    }
    #endregion
}
