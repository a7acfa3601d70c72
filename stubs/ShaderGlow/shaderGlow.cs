// Stand-in for the glow-shader asset script (not served by a registry): it holds the glow's values and draws nothing.
using UnityEngine;

public class shaderGlow : MonoBehaviour
{
	public Color glowColor = Color.white;
	public float glowIntensity = 1f;
	public bool highlighted;

	public void lightOn()
	{
		highlighted = true;
	}

	public void lightOff()
	{
		highlighted = false;
	}
}
