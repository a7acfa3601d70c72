/*
 * Finishes the shaman's bullet after 1.5 s. It fades children named "card" and "Light" over 0.1 s
 * and stops every other child particle system, then hides the faded ones.
 */
using UnityEngine;
using System.Collections;

public class LFBulletFinishPOPO : LFBulletFinish
{
	protected override void Start()
	{
        base.Start();

        this.bulletDuration = 1.5f;
    }

	protected override void OnBulletFinish ()
	{
        StartCoroutine (ParticleFadeCo (0.1f));

    }

    IEnumerator ParticleFadeCo(float duration)
    {
        float delta = 0.0f;
        ParticleSystem[] particles = GetComponentsInChildren<ParticleSystem>();
        Color color = Color.white;
        while (delta < duration)
        {
            delta += Time.deltaTime;

            for (int i = 0; i < particles.Length; ++i)
            {
                if (particles[i].name == "card" || particles[i].name == "Light")
                {
                    var col = particles[i].colorOverLifetime;
                    // Alpha falls linearly with elapsed time. With duration 0.1, at delta 0.05 the
                    // color over lifetime is white at alpha 0.5.
                    col.color = new Color(1,1,1, (duration - delta) / duration);
                }
                else if (!particles[i].isStopped)
                    particles[i].Stop();
            }                
            yield return null;
        }

        // This runs after the fade, so the faded children end up hidden rather than left at
        // near-zero alpha.
        for (int i = 0; i < particles.Length; ++i)
        {
            if (particles[i].name == "card" || particles[i].name == "Light")
            {
                particles[i].gameObject.SetActive(false);
            }
        }
    }
}
