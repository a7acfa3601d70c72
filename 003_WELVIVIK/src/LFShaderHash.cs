/*
 * Caches shader property IDs. _GrayScaleFactor looks up the property named _GrayFactor, not a
 * property matching its field name.
 */
using UnityEngine;

public class LFShaderHash
{
	public static int _GrayScaleFactor = Shader.PropertyToID("_GrayFactor");

	public static int _Outline = Shader.PropertyToID("_Outline");

	public static int _OverlapFactor = Shader.PropertyToID("_OverlapFactor");
}
