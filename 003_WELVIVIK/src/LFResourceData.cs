/*
 * Serializable record that adds two string fields to LFBaseData; both are null until set.
 */
using System;

[Serializable]
public class LFResourceData : LFBaseData
{
	public string type;

	public string aniPath;
}
