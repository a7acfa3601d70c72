// Replacement for the Toy SDK's JSON helper (WELVIVIKJson.JSONObject) that NXPJSONStringBuilder calls, handing on to Newtonsoft.Json.
using System.Collections.Generic;
using Newtonsoft.Json;

namespace WELVIVIKJson
{
	public static class JSONObject
	{
		/// <summary>A JSON object with the dictionary's entries as string values, e.g. {"a":"1"}.</summary>
		public static string convertToString(Dictionary<string, string> value)
		{
			return JsonConvert.SerializeObject(value);
		}
	}
}
