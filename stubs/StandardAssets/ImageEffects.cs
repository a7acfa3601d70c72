// Stand-in for Unity's standard-asset image effects (camera post effects): components that hold their settings and render nothing.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	public class Blur : MonoBehaviour
	{
	}

	public class BlurOptimized : MonoBehaviour
	{
	}

	public class Grayscale : MonoBehaviour
	{
		public float rampOffset;
	}
}
