using System;

/// <summary>
/// Base of the data rows LFDataManager holds; key is what GetData looks a row up by.
/// </summary>
[Serializable]
public class LFBaseData
{
	public string key = string.Empty;
}
