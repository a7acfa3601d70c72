/*
 * Flashes the local player's damage overlay, fading it from opaque to clear in 0.1 seconds and
 * then hiding it.
 */
using UnityEngine;
using System.Collections;
using LFExtensionMethods;

public class LFInGameDamagedUIMine : MonoBehaviour {

    private Coroutine animCoroutine;
    void Awake()
    {
    }
    public void Init()
    {
        // Hides the overlay until the first hit.
        gameObject.SetActive(false);
    }

    public void OnDamage(int damage)
    {
        if (animCoroutine != null)
        {// 가끔 코루틴이 중복 들어갔을때, 중지
            StopCoroutine(animCoroutine);
        }

		// The object must be active before StartCoroutine, because Unity does not start coroutines
		// on inactive objects.
		gameObject.SetActiveSafe(true);

        animCoroutine = StartCoroutine(DamageCo(damage));
    }

    private IEnumerator DamageCo(int damage)
    {
		TweenAlpha showHitUi = TweenAlpha.Begin(this.gameObject, 0.1f, 0f, 0f);
		// from is set after Begin so the tween runs from 1 to 0.
		showHitUi.from = 1f;

        yield return new WaitForSeconds(0.1f);

		gameObject.SetActiveSafe(false);
		// Clearing the handle lets the next OnDamage skip stopping a coroutine that has already
		// finished.
		animCoroutine = null;
    }
}
