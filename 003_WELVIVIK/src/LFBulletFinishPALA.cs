/*
 * Finishes the healer's bullet. It sets a 0.6666667 s bullet duration after base Start; on finish
 * it hides children named "ball" and "light" and stops every other child particle system, so their
 * live particles play out.
 */
using UnityEngine;
using System.Collections;

public class LFBulletFinishPALA : LFBulletFinish
{
	protected override void Start()
	{
        base.Start();

        this.bulletDuration = 0.6666667f;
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

        for (int i = 0; i < particles.Length; ++i)
        {
            // The name match is exact and case-sensitive, so a child called "Light" is only
            // stopped, not hidden.
            if (particles[i].name == "ball" || particles[i].name == "light")
            {
                particles[i].gameObject.SetActive(false);
            }
            else
                particles[i].Stop();
        }
        yield return new WaitForSeconds(duration);
    }
}
