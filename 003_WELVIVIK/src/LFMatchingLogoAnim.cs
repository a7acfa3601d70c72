/*
 * Loops two logos while the object is enabled: each fades in, holds, then fades out before the
 * other takes its turn. OnEnable starts the loop and OnDisable stops it. Each finished pass starts
 * the next one.
 */
using UnityEngine;
using System.Collections;

public class LFMatchingLogoAnim : MonoBehaviour {

    public GameObject Logo1;
    public GameObject Logo2;
    public GameObject Logo1Child;
    public GameObject Logo2Child;

    private Coroutine animCoroutine;

    void Awake()
    {
        animCoroutine = null;
    }

    void OnEnable()
    {
        LoopCoroutine();
    }

    void OnDisable()
    {
        if (animCoroutine != null)
        {
            StopCoroutine(animCoroutine);
        }
        animCoroutine = null;
    }

    /// <summary>
    /// With duration 2, each logo fades in over 1 s, fades out from 1.5 s and is gone at 2 s, so a
    /// full cycle takes 4 s.
    /// </summary>
    private IEnumerator AnimCo(float duration)
    {
        // 첫번째 로고 페이드 인/아웃
        Logo1.SetActive(true);
        Logo2.SetActive(false);

        TweenAlpha fadeIn = TweenAlpha.Begin(Logo1Child.gameObject, 1f, 1f, 0f);
        fadeIn.from = 0f;
        yield return new WaitForSeconds(duration - 0.5f);

        TweenAlpha fadeOut = TweenAlpha.Begin(Logo1Child.gameObject, 0.5f, 0f, 0f);
        fadeOut.from = 1f;
        yield return new WaitForSeconds(0.5f);

        // 두번째 로고 페이드 인/아웃
        Logo1.SetActive(false);
        Logo2.SetActive(true);

        fadeIn = TweenAlpha.Begin(Logo2Child.gameObject, 1f, 1f, 0f);
        fadeIn.from = 0f;
        yield return new WaitForSeconds(duration - 0.5f);

        fadeOut = TweenAlpha.Begin(Logo2Child.gameObject, 0.5f, 0f, 0f);
        fadeOut.from = 1f;
        yield return new WaitForSeconds(0.5f);

        // The handle is cleared first so LoopCoroutine does not stop the coroutine that is calling
        // it.
        animCoroutine = null;
        LoopCoroutine();
    }

    private void LoopCoroutine()
    {
        if (animCoroutine != null)
        {
            StopCoroutine(animCoroutine);
        }
        animCoroutine = StartCoroutine(AnimCo(2f));
    }
}
