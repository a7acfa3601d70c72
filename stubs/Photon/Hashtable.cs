// Stand-in for ExitGames.Client.Photon.Hashtable (Photon client library, not served by a registry): a dictionary whose indexer reads a missing key as null.
using System.Collections.Generic;

namespace ExitGames.Client.Photon
{
	public class Hashtable : Dictionary<object, object>
	{
		public Hashtable()
		{
		}

		public Hashtable(IDictionary<object, object> values) : base(values)
		{
		}

		public new object this[object key]
		{
			get
			{
				object value;
				TryGetValue(key, out value);
				return value;
			}
			set { base[key] = value; }
		}

		// Merges changed values in: a null value removes its key, as Photon's property updates do.
		internal void Merge(Hashtable changes)
		{
			foreach (var pair in changes)
			{
				if (pair.Value == null)
					Remove(pair.Key);
				else
					base[pair.Key] = pair.Value;
			}
		}

		public override string ToString()
		{
			var parts = new List<string>();
			foreach (var pair in this)
				parts.Add("(" + pair.Key + ")=" + pair.Value);
			return "{" + string.Join(", ", parts) + "}";
		}
	}
}
