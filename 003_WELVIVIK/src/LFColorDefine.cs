/*
 * Holds shared colours as static readonly values built from 0–255 Color32 channels, each converted
 * implicitly to a float Color when stored. Every entry sets alpha to 255, so all of them are fully
 * opaque.
 */
using UnityEngine;

public class LFColorDefine
{
	public static readonly Color GREEN = new Color32(144, 231, 54, byte.MaxValue);

	public static readonly Color BLUE = new Color32(0, 210, byte.MaxValue, byte.MaxValue);

	public static readonly Color ORANGE = new Color32(byte.MaxValue, 151, 88, byte.MaxValue);

	public static readonly Color YELLOW = new Color32(252, 218, 47, byte.MaxValue);

	public static readonly Color DARKYELLOW = new Color32(byte.MaxValue, 224, 143, byte.MaxValue);

	public static readonly Color RED = new Color32(byte.MaxValue, 151, 88, byte.MaxValue);

	public static readonly Color WHITE = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
}
