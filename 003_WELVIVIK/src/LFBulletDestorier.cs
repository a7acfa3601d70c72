/*
 * Winds down a bullet's particle and trail visuals and restores them when the object returns to a
 * pool. Awake stores each emitter's rate and each trail's time, and sets destroyTime to the
 * longest particle duration plus 2 seconds. BulletFinish only raises a flag. On the next Update,
 * Quit zeroes emission, hides the renderers and shortens the trails. On the Photon owner it also
 * schedules destruction and reports the finish over the network. OnDeactivePoolItem clears the
 * flags and puts back the stored rates and trail times.
 */
using UnityEngine;

public class LFBulletDestorier : Photon.MonoBehaviour
{
    public ParticleSystem[] emissions;
    public ParticleSystemRenderer[] renderers;
    private ParticleSystem.MinMaxCurve[] rateOverTimes = null;
    public TrailRenderer[] trails;
    private float[] trailTimes = null;
    private float destroyTime = 0;
    private bool finish = false;
    private bool quit = false;

    private void Awake()
    {
        finish = false;
        quit = false;

        float longDuration = 0f;

        if (emissions.Length > 0)
        {
            rateOverTimes = new ParticleSystem.MinMaxCurve[emissions.Length];
            for (int i = 0; i < emissions.Length; i++)
            {
                ParticleSystem particle = emissions[i];

                if (particle.main.duration > longDuration)
                {
                    longDuration = particle.main.duration;
                }
                rateOverTimes[i] = particle.emission.rateOverTime;
            }
        }

        if (trails != null && trails.Length > 0)
        {
            trailTimes = new float[trails.Length];
            for (int i = 0; i < trails.Length; i++)
            {
                trailTimes[i] = trails[i].time;
            }
        }

        // For example, a longest duration of 1.5 s gives 3.5 s, and the owner waits that long
        // before destroying the object in Quit.
        destroyTime = longDuration + 2f;
    }

    void Update()
    {
        if (quit)
        {
            return;
        }
        // Quit sets quit, so it runs once and later frames return early until OnDeactivePoolItem
        // resets both flags.
        if (finish)
        {
            Quit();
        }
    }

    public void BulletFinish()
    {
        finish = true;
    }

    private void Quit()
    {
        quit = true;

        foreach (ParticleSystem emm in emissions)
        {
            ParticleSystem.MinMaxCurve rate = new ParticleSystem.MinMaxCurve();
            rate.constant = 0;
            ParticleSystem.EmissionModule em = emm.emission;
            em.rateOverTime = rate;
        }

        foreach (ParticleSystemRenderer renderer in renderers)
        {
            renderer.enabled = false;
        }

        // Only the Photon owner destroys the object and sends the finish message. Other clients
        // only stop the visuals.
        if (photonView.isMine)
        {
            LFGameManager.EffectPrefabs.DestoryGameObject(gameObject, destroyTime);
            Singleton<LFNetworkManager>.Instance.SendEffectFinish(photonView.viewID);
        }

        if (trails.Length > 0)
        {
            for (int i = 0; i < trails.Length; i++)
            {
                // Trails are cut to 0.2 s. OnDeactivePoolItem restores the lengths stored in
                // Awake.
                trails[i].time = 0.2f;
            }
        }
    }

    public void OnDeactivePoolItem()
    {
        finish = false;
        quit = false;
        foreach (ParticleSystemRenderer renderer in renderers)
        {
            renderer.enabled = true;
        }
        for (int i = 0; i < emissions.Length; i++)
        {
            ParticleSystem.EmissionModule em = emissions[i].emission;
            // Depends on Awake having filled rateOverTimes with one entry per emitter.
            em.rateOverTime = rateOverTimes[i];
        }
        if (trails != null && trails.Length > 0)
        {
            for (int i = 0; i < trails.Length; i++)
            {
                trails[i].time = trailTimes[i];
            }
        }
    }
}
