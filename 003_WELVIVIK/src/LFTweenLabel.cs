/*
 * Three small components that keep effects in step with their host. LFParticleScaler applies a
 * uniform scale to its root and every child particle system when enabled or asked, and
 * LFTweenAlpha applies its tween value as soon as it is enabled. LFUIEffectRenderQueue polls a UI
 * widget's draw call each frame and pushes its render queue plus an offset, and its sorting order,
 * onto the renderers beneath it.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using DG.Tweening;


    public class LFParticleScaler : MonoBehaviour
    {
        private ParticleSystem[] arrParticleSystem;
        private TrailRenderer[] arrTrailRenderer;

		public float particleScale = 1.0f;
		private float prevParticleScale = 1.0f;

        public LFParticleScaler()
        {
        }

        private void OnEnable()
        {
            // Reapplies the inspector value on every enable; this only has an effect when the
            // value differs from the last applied scale.
            SetEffectScale( particleScale );
        }

		public void SetEffectScale( float fScale)
		{
			// Zero or negative scales are ignored and leave the previous scale in place.
			if ( fScale <= 0 )
				return;

			particleScale = fScale;

			// prevParticleScale starts at 1, so a scale of 1 is never applied, and repeated calls
			// with the same value do nothing.
			if (prevParticleScale != particleScale)
			{
				transform.localScale = new Vector3(particleScale, particleScale, particleScale);
				ScaleShurikenSystems();
				prevParticleScale = particleScale;
			}
		}
        private void ScaleShurikenSystems()
        {
			arrParticleSystem = GetComponentsInChildren<ParticleSystem>(true);
			if (arrParticleSystem == null)
				return;

            for (int i = 0; i < arrParticleSystem.Length; i++)
            {
				// Assigns the scale rather than multiplying it, so applying a scale twice does not
				// accumulate.
				arrParticleSystem[i].transform.localScale = new Vector3(particleScale, particleScale, particleScale);
            }
        }

        private void ScaleTrailRenderers( float scaleFactor)
        {
            arrTrailRenderer = GetComponentsInChildren<TrailRenderer>(true);
            if (arrTrailRenderer == null)
            {
                return;
            }

            for (int i = 0; i < arrTrailRenderer.Length; i++)
            {
                TrailRenderer tr = arrTrailRenderer[i];
                tr.startWidth *= scaleFactor;
                tr.endWidth *= scaleFactor;
            }
        }
    }

public class LFTweenAlpha : TweenAlpha
{
    private void OnEnable()
    {
        // Runs one tween step immediately so the alpha is already correct in the frame the
        // component is enabled.
        DoUpdate();
    }
}

public class LFUIEffectRenderQueue : MonoBehaviour
{
	[SerializeField]
	private UIWidget m_UIWidget = null;
	[SerializeField]
	private int m_Offset = 1;

	/// <summary>
	/// The MinValue sentinels make the first frame that has a draw call always apply.
	/// </summary>
	private int m_RenderQueue = int.MinValue;
	private int m_SortingOrder = int.MinValue;

	private void Update()
	{
		if ( m_UIWidget == null ) return;
		if ( m_UIWidget.drawCall == null ) return;

		// Skips the renderer walk unless the widget's queue or order has changed since the last
		// application.
		if ( m_UIWidget.drawCall.renderQueue == m_RenderQueue && 
				m_UIWidget.drawCall.sortingOrder == m_SortingOrder ) return;

		// With queue 3000 and the default offset of 1, the renderers get 3001 and draw just after
		// the widget; ChangeRenderQueue leaves the renderers' sorting order untouched when the
		// widget's order is 0.
		G.LFGUtil.ChangeRenderQueue( gameObject, m_UIWidget.drawCall.renderQueue + m_Offset, m_UIWidget.drawCall.sortingOrder );
		// The widget's own values are cached, not the offset result, to match the comparison
		// above.
		m_RenderQueue = m_UIWidget.drawCall.renderQueue;
		m_SortingOrder = m_UIWidget.drawCall.sortingOrder;
	}
}
