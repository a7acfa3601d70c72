namespace LFExtensionMethods
{
	/// <summary>
	/// Typed access to a room's custom properties.
	/// </summary>
	public static class RoomExtensionMethods
	{
		public static bool HasProperty(this Room room, string key)
		{
			return room.CustomProperties.ContainsKey(key);
		}

		public static T GetProperty<T>(this Room room, string key)
		{
			object value;
			if (room.CustomProperties.TryGetValue(key, out value) && value is T)
				return (T)value;
			return default(T);
		}
	}
}
