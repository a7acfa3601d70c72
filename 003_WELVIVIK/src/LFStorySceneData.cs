/*
 * Serializable scene record whose strings start empty and whose sceneindex starts at -1. That
 * value sorts before any non-negative index in LFStoryData.SceneSort.
 */
using System;

[Serializable]
public class LFStorySceneData : LFBaseData
{
	public int focus;

	public string storyid = string.Empty;

	public int sceneindex = -1;

	public string text = string.Empty;

	public string charname = string.Empty;

	public string leftcharimage = string.Empty;

	public string rightcharimage = string.Empty;

	public string soundeffectname = string.Empty;
}
