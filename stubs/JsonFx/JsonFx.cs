// Replacement for JsonFx 1.x (JsonFx.Json.JsonReader / JsonWriter) handing on to Newtonsoft.Json, with JsonFx's mapping:
// public fields and public read-write properties by their own names, enums written as their names, nulls kept.
using System;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

namespace JsonFx.Json
{
	public static class JsonReader
	{
		public static T Deserialize<T>(string value)
		{
			return (T)Deserialize(value, typeof(T));
		}

		public static object Deserialize(string value, Type type)
		{
			if (string.IsNullOrEmpty(value))
			{
				return null;
			}
			return JsonConvert.DeserializeObject(value, type, JsonWriter.Settings);
		}
	}

	public static class JsonWriter
	{
		internal static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
		{
			ContractResolver = new PublicMemberResolver(),
			Converters = { new StringEnumConverter() },
			DateParseHandling = DateParseHandling.None,
			ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
			MissingMemberHandling = MissingMemberHandling.Ignore,
		};

		public static string Serialize(object value)
		{
			return JsonConvert.SerializeObject(value, Settings);
		}

		/// <summary>Public instance fields and the public properties that can be both read and written; no indexers.</summary>
		private class PublicMemberResolver : DefaultContractResolver
		{
			protected override List<MemberInfo> GetSerializableMembers(Type objectType)
			{
				var members = new List<MemberInfo>();
				foreach (FieldInfo field in objectType.GetFields(BindingFlags.Public | BindingFlags.Instance))
				{
					members.Add(field);
				}
				foreach (PropertyInfo property in objectType.GetProperties(BindingFlags.Public | BindingFlags.Instance))
				{
					if (property.GetIndexParameters().Length == 0 && property.GetGetMethod() != null && property.GetSetMethod() != null)
					{
						members.Add(property);
					}
				}
				return members;
			}
		}
	}
}
