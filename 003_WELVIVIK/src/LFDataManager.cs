/*
 * Keeps data rows in one list per concrete LFBaseData type and serves them by key, index or count.
 * A type's list is created empty the first time it is asked for. systemInfo holds client settings
 * shared statically.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Holds the client settings and the data rows of each LFBaseData type.
/// </summary>
public class LFDataManager
{
	public static LFSystemInfo systemInfo = new LFSystemInfo();

	Dictionary<Type, List<LFBaseData>> dataLists = new Dictionary<Type, List<LFBaseData>>();

	List<LFBaseData> GetList<T>() where T : LFBaseData
	{
		List<LFBaseData> list;
		if (!dataLists.TryGetValue(typeof(T), out list))
		{
			list = new List<LFBaseData>();
			dataLists.Add(typeof(T), list);
		}
		return list;
	}

	public T GetData<T>(string key) where T : LFBaseData
	{
		// Linear search returning the first row with a matching key, or null when none matches.
		return GetList<T>().Find(data => data.key == key) as T;
	}

	public T GetDataByIndex<T>(int index) where T : LFBaseData
	{
		// An index outside the list throws ArgumentOutOfRangeException.
		return GetList<T>()[index] as T;
	}

	public int GetDataListCount<T>() where T : LFBaseData
	{
		return GetList<T>().Count;
	}
}
