/*
 * Serializable story record whose strings and scene list start empty, so none of them is null on a
 * new instance. SceneSort orders the list of scenes.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class LFStoryData : LFBaseData
{
	public string storyid = string.Empty;

	public string name = string.Empty;

	public string desc = string.Empty;

	public string type = string.Empty;

	public string bgmname = string.Empty;

	public string nextstoryid = string.Empty;

	public List<LFStorySceneData> scenes = new List<LFStorySceneData>();

	public void SceneSort()
	{
		// Sorts ascending by sceneindex, so indices 3, 1, 2 become 1, 2, 3. List.Sort is unstable,
		// so scenes with equal indices may swap places.
		scenes.Sort((LFStorySceneData a, LFStorySceneData b) => (a.sceneindex <= b.sceneindex) ? ((a.sceneindex >= b.sceneindex) ? 0 : -1) : 1);
	}
}
