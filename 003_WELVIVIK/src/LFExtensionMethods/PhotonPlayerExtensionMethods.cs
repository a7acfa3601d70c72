/*
 * Reads and writes a Photon player's custom properties by key, with typed reads that fall back to
 * the type's default.
 */
namespace LFExtensionMethods
{
	/// <summary>
	/// Typed access to a player's custom properties.
	/// </summary>
	public static class PhotonPlayerExtensionMethods
	{
		public static bool HasProperty(this PhotonPlayer player, string key)
		{
			return player.CustomProperties.ContainsKey(key);
		}

		public static T GetProperty<T>(this PhotonPlayer player, string key)
		{
			object value;
			// A missing key or a value of another type gives default(T), e.g. 0 for int.
			if (player.CustomProperties.TryGetValue(key, out value) && value is T)
				return (T)value;
			return default(T);
		}

		public static void SetProperty<T>(this PhotonPlayer player, string key, T value)
		{
			// Only this one key is sent; Photon merges it into the player's existing properties.
			ExitGames.Client.Photon.Hashtable properties = new ExitGames.Client.Photon.Hashtable();
			properties[key] = value;
			player.SetCustomProperties(properties);
		}
	}
}
