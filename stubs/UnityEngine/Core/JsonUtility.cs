// Stand-in for the Unity engine (UnityEngine.dll): JsonUtility — the serialized fields of [Serializable] types to and from JSON (System.Text.Json does the reading and writing).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
	/// <summary>
	/// Serializes the public and [SerializeField] fields of serializable types to JSON through
	/// Utf8JsonWriter and reads them back over an object with JsonDocument, caching each type's
	/// field list.
	/// </summary>
	public static class JsonUtility
	{
		public static string ToJson(object obj)
		{
			return ToJson(obj, false);
		}

		public static string ToJson(object obj, bool prettyPrint)
		{
			if (obj == null)
				return "";
			using (var stream = new MemoryStream())
			{
				using (var w = new Utf8JsonWriter(stream, new JsonWriterOptions { Indented = prettyPrint, Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
					WriteObject(w, obj);
				return Encoding.UTF8.GetString(stream.ToArray());
			}
		}

		public static T FromJson<T>(string json)
		{
			return (T)FromJson(json, typeof(T));
		}

		public static object FromJson(string json, Type type)
		{
			if (string.IsNullOrEmpty(json))
				return type.IsValueType ? Activator.CreateInstance(type) : null;
			// A MonoBehaviour or ScriptableObject type is just constructed here; Unity's FromJson
			// throws ArgumentException for types derived from UnityEngine.Object.
			var obj = Activator.CreateInstance(type, true);
			FromJsonOverwrite(json, obj);
			return obj;
		}

		public static void FromJsonOverwrite(string json, object objectToOverwrite)
		{
			if (string.IsNullOrEmpty(json) || objectToOverwrite == null)
				return;
			using (var doc = JsonDocument.Parse(json, new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip }))
			{
				if (doc.RootElement.ValueKind != JsonValueKind.Object)
					throw new ArgumentException("JSON must represent an object type.");
				ReadFields(doc.RootElement, objectToOverwrite);
			}
		}

		static readonly Dictionary<Type, FieldInfo[]> s_fields = new Dictionary<Type, FieldInfo[]>();

		static FieldInfo[] Fields(Type type)
		{
			lock (s_fields)
			{
				if (s_fields.TryGetValue(type, out var found))
					return found;
				var list = new List<FieldInfo>();
				var chain = new List<Type>();
				for (var t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject); t = t.BaseType)
					chain.Insert(0, t);
				foreach (var t in chain)
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (!f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.GetCustomAttribute<SerializeField>() != null) && Supported(f.FieldType, 0))
							list.Add(f);
				found = list.ToArray();
				s_fields[type] = found;
				return found;
			}
		}

		static bool Supported(Type t, int depth)
		{
			if (t.IsPrimitive || t == typeof(string) || t.IsEnum || t == typeof(decimal))
				return true;
			// Fields holding UnityEngine.Object references are left out entirely here, whereas
			// Unity writes them as instance ID references.
			if (typeof(Object).IsAssignableFrom(t) || typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract || t.IsPointer)
				return false;
			var element = ElementType(t);
			if (element != null)
				return depth == 0 && Supported(element, 1);
			if (t.IsGenericType)
				return false;
			return t.IsSerializable || (t.IsValueType && t.Namespace == "UnityEngine");
		}

		static Type ElementType(Type t)
		{
			if (t.IsArray && t.GetArrayRank() == 1)
				return t.GetElementType();
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
				return t.GetGenericArguments()[0];
			return null;
		}

		// ---- writing ----

		static void WriteObject(Utf8JsonWriter w, object obj)
		{
			w.WriteStartObject();
			foreach (var f in Fields(obj.GetType()))
			{
				w.WritePropertyName(f.Name);
				WriteValue(w, f.GetValue(obj), f.FieldType);
			}
			w.WriteEndObject();
		}

		static void WriteValue(Utf8JsonWriter w, object v, Type t)
		{
			if (t == typeof(string))
				w.WriteStringValue((string)v ?? "");
			else if (t == typeof(bool))
				w.WriteBooleanValue((bool)v);
			else if (t.IsEnum)
				w.WriteNumberValue(Convert.ToInt64(v));
			else if (t == typeof(float))
				w.WriteRawValue(((float)v).ToString("R", CultureInfo.InvariantCulture));
			else if (t == typeof(double))
				w.WriteRawValue(((double)v).ToString("R", CultureInfo.InvariantCulture));
			else if (t == typeof(char))
				w.WriteNumberValue((char)v);
			else if (t.IsPrimitive || t == typeof(decimal))
				w.WriteRawValue(Convert.ToString(v, CultureInfo.InvariantCulture));
			else if (ElementType(t) != null)
			{
				var et = ElementType(t);
				w.WriteStartArray();
				if (v != null)
					foreach (var item in (IEnumerable)v)
						WriteValue(w, item, et);
				w.WriteEndArray();
			}
			else
				WriteObject(w, v ?? Activator.CreateInstance(t, true));
		}

		// ---- reading ----

		static void ReadFields(JsonElement e, object obj)
		{
			foreach (var f in Fields(obj.GetType()))
			{
				if (!e.TryGetProperty(f.Name, out var p))
					continue;
				try
				{
					f.SetValue(obj, ReadValue(p, f.FieldType, f.GetValue(obj)));
				}
				catch (FormatException)
				{
				}
				catch (InvalidOperationException)
				{
				}
			}
		}

		static object ReadValue(JsonElement p, Type t, object current)
		{
			if (t == typeof(string))
				return p.ValueKind == JsonValueKind.String ? p.GetString() : p.ValueKind == JsonValueKind.Null ? current : p.GetRawText();
			if (t == typeof(bool))
				return p.ValueKind == JsonValueKind.True || (p.ValueKind == JsonValueKind.Number && p.GetDouble() != 0);
			if (t.IsEnum)
				return p.ValueKind == JsonValueKind.String ? Enum.Parse(t, p.GetString(), true) : Enum.ToObject(t, p.GetInt64());
			if (t.IsPrimitive || t == typeof(decimal))
			{
				var text = p.ValueKind == JsonValueKind.String ? p.GetString() : p.GetRawText();
				if (t == typeof(float) || t == typeof(double) || t == typeof(decimal))
					return Convert.ChangeType(double.Parse(text, CultureInfo.InvariantCulture), t, CultureInfo.InvariantCulture);
				return Convert.ChangeType(decimal.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture), t, CultureInfo.InvariantCulture);
			}
			var et = ElementType(t);
			if (et != null)
			{
				var items = new List<object>();
				if (p.ValueKind == JsonValueKind.Array)
					foreach (var item in p.EnumerateArray())
						items.Add(ReadValue(item, et, et.IsValueType ? Activator.CreateInstance(et) : null));
				if (t.IsArray)
				{
					var arr = Array.CreateInstance(et, items.Count);
					for (int i = 0; i < items.Count; i++)
						arr.SetValue(items[i], i);
					return arr;
				}
				var list = (IList)Activator.CreateInstance(t);
				foreach (var item in items)
					list.Add(item);
				return list;
			}
			if (p.ValueKind != JsonValueKind.Object)
				return current;
			var obj = current ?? Activator.CreateInstance(t, true);
			ReadFields(p, obj);
			return obj;
		}
	}
}
