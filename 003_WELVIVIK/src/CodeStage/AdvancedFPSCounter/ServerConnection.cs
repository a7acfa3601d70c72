/*
 * Declares byte-backed enums for frame-rate severity levels, counter operation modes and six label
 * anchor corners or centers, across two namespaces.
 */
using UnityEngine;

namespace CodeStage.AdvancedFPSCounter
{
	public enum FPSLevel : byte
	{
		Normal,
		Warning,
		Critical
	}

	public enum OperationMode : byte
	{
		Disabled,
		Background,
		Normal
	}
}

namespace CodeStage.AdvancedFPSCounter.Labels
{
	public enum LabelAnchor : byte
	{
		UpperLeft,
		UpperRight,
		LowerLeft,
		LowerRight,
		UpperCenter,
		LowerCenter
	}
}
