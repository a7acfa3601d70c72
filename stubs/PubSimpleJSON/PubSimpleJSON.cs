// Stand-in for PubSimpleJSON (a renamed SimpleJSON, not served by a registry): parses JSON text into nodes that are read by key, as numbers or as strings.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace PubSimpleJSON
{
	/// <summary>
	/// The one node of both namespaces (PubSimpleJSON.JSONNode and SimpleJSON.JSONNode derive from
	/// it): an object's pairs, an array's items, or a value kept as its text. A key that is not
	/// there reads as a missing node, whose string is null and whose numbers are 0.
	/// </summary>
	public abstract class JSONNodeBase<TNode> where TNode : JSONNodeBase<TNode>, new()
	{
		internal enum Kind { Missing, Null, Bool, Number, String, Object, Array }

		internal Kind kind;
		internal string text;
		internal List<KeyValuePair<string, TNode>> pairs;
		internal List<TNode> items;

		public TNode this[string key]
		{
			get
			{
				if (kind == Kind.Object)
				{
					for (int i = pairs.Count - 1; i >= 0; i--)
					{
						if (pairs[i].Key == key)
							return pairs[i].Value;
					}
				}
				return Make(Kind.Missing, null);
			}
		}

		public string Value
		{
			// An object or array reads as its JSON text in this stub, where SimpleJSON's Value
			// gives an empty string for them; a JSON null reads as null here, not as SimpleJSON's
			// text "null".
			get { return (kind == Kind.Object || kind == Kind.Array) ? ToString() : text; }
		}

		public long AsLong
		{
			get
			{
				long l;
				if (long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out l))
					return l;
				double d;
				return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? (long)d : 0;
			}
		}

		public int AsInt
		{
			get { return (int)AsLong; }
		}

		public override string ToString()
		{
			StringBuilder builder = new StringBuilder();
			Write(builder);
			return builder.ToString();
		}

		protected static TNode FromString(string value)
		{
			return value == null ? Make(Kind.Null, null) : Make(Kind.String, value);
		}

		internal static TNode ParseText(string json)
		{
			int i = 0;
			TNode node = ParseValue(json, ref i);
			SkipSpace(json, ref i);
			if (i != json.Length)
				throw new FormatException("JSON: unexpected text at " + i);
			return node;
		}

		private static TNode Make(Kind kind, string text)
		{
			TNode node = new TNode();
			node.kind = kind;
			node.text = text;
			return node;
		}

		private void Write(StringBuilder builder)
		{
			switch (kind)
			{
				case Kind.Object:
					builder.Append('{');
					for (int i = 0; i < pairs.Count; i++)
					{
						if (i > 0)
							builder.Append(',');
						Quote(builder, pairs[i].Key);
						builder.Append(':');
						pairs[i].Value.Write(builder);
					}
					builder.Append('}');
					break;
				case Kind.Array:
					builder.Append('[');
					for (int i = 0; i < items.Count; i++)
					{
						if (i > 0)
							builder.Append(',');
						items[i].Write(builder);
					}
					builder.Append(']');
					break;
				case Kind.String:
					Quote(builder, text);
					break;
				case Kind.Number:
				case Kind.Bool:
					builder.Append(text);
					break;
				default:
					builder.Append("null");
					break;
			}
		}

		private static void Quote(StringBuilder builder, string value)
		{
			builder.Append('"');
			foreach (char c in value)
			{
				switch (c)
				{
					case '"': builder.Append("\\\""); break;
					case '\\': builder.Append("\\\\"); break;
					case '\n': builder.Append("\\n"); break;
					case '\r': builder.Append("\\r"); break;
					case '\t': builder.Append("\\t"); break;
					default:
						if (c < ' ')
							builder.Append("\\u").Append(((int)c).ToString("x4"));
						else
							builder.Append(c);
						break;
				}
			}
			builder.Append('"');
		}

		private static void SkipSpace(string s, ref int i)
		{
			while (i < s.Length && char.IsWhiteSpace(s[i]))
				i++;
		}

		private static void Expect(string s, ref int i, char c)
		{
			SkipSpace(s, ref i);
			if (i >= s.Length || s[i] != c)
				throw new FormatException("JSON: '" + c + "' expected at " + i);
			i++;
		}

		private static bool Next(string s, ref int i, char c)
		{
			SkipSpace(s, ref i);
			if (i < s.Length && s[i] == c)
			{
				i++;
				return true;
			}
			return false;
		}

		private static TNode ParseValue(string s, ref int i)
		{
			SkipSpace(s, ref i);
			if (i >= s.Length)
				throw new FormatException("JSON: unexpected end");

			if (s[i] == '{')
			{
				i++;
				TNode node = Make(Kind.Object, null);
				node.pairs = new List<KeyValuePair<string, TNode>>();
				if (Next(s, ref i, '}'))
					return node;
				do
				{
					SkipSpace(s, ref i);
					string key = ParseString(s, ref i);
					Expect(s, ref i, ':');
					node.pairs.Add(new KeyValuePair<string, TNode>(key, ParseValue(s, ref i)));
				}
				while (Next(s, ref i, ','));
				Expect(s, ref i, '}');
				return node;
			}

			if (s[i] == '[')
			{
				i++;
				TNode node = Make(Kind.Array, null);
				node.items = new List<TNode>();
				if (Next(s, ref i, ']'))
					return node;
				do
				{
					node.items.Add(ParseValue(s, ref i));
				}
				while (Next(s, ref i, ','));
				Expect(s, ref i, ']');
				return node;
			}

			if (s[i] == '"')
				return Make(Kind.String, ParseString(s, ref i));

			int start = i;
			while (i < s.Length && s[i] != ',' && s[i] != '}' && s[i] != ']' && !char.IsWhiteSpace(s[i]))
				i++;
			string word = s.Substring(start, i - start);
			if (word == "true" || word == "false")
				return Make(Kind.Bool, word);
			if (word == "null")
				return Make(Kind.Null, null);
			double number;
			if (double.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
				return Make(Kind.Number, word);
			// A bare word that is not true, false, null or a number throws in this stub, where
			// SimpleJSON keeps such a token as a string value.
			throw new FormatException("JSON: unexpected '" + word + "' at " + start);
		}

		private static string ParseString(string s, ref int i)
		{
			if (i >= s.Length || s[i] != '"')
				throw new FormatException("JSON: string expected at " + i);
			i++;
			StringBuilder builder = new StringBuilder();
			while (true)
			{
				if (i >= s.Length)
					throw new FormatException("JSON: unterminated string");
				char c = s[i++];
				if (c == '"')
					return builder.ToString();
				if (c != '\\')
				{
					builder.Append(c);
					continue;
				}
				if (i >= s.Length)
					throw new FormatException("JSON: unterminated string");
				char e = s[i++];
				switch (e)
				{
					case 'n': builder.Append('\n'); break;
					case 'r': builder.Append('\r'); break;
					case 't': builder.Append('\t'); break;
					case 'b': builder.Append('\b'); break;
					case 'f': builder.Append('\f'); break;
					case 'u':
						if (i + 4 > s.Length)
							throw new FormatException("JSON: bad escape at " + i);
						builder.Append((char)int.Parse(s.Substring(i, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture));
						i += 4;
						break;
					default: builder.Append(e); break;
				}
			}
		}
	}

	public class JSONNode : JSONNodeBase<JSONNode>
	{
		public static implicit operator string(JSONNode node)
		{
			return node == null ? null : node.Value;
		}

		public static implicit operator JSONNode(string value)
		{
			return FromString(value);
		}
	}

	/// <summary>
	/// An object node seen as its pairs, in the order of the text. Casting any other node throws.
	/// </summary>
	public class JSONObject : IEnumerable<KeyValuePair<string, JSONNode>>
	{
		private readonly JSONNode node;

		private JSONObject(JSONNode node)
		{
			this.node = node;
		}

		public static explicit operator JSONObject(JSONNode node)
		{
			if (node == null || node.kind != JSONNode.Kind.Object)
				throw new InvalidCastException("JSON: the node is not an object");
			return new JSONObject(node);
		}

		public IEnumerator<KeyValuePair<string, JSONNode>> GetEnumerator()
		{
			return node.pairs.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}

	public static class JSON
	{
		public static JSONNode Parse(string aJSON)
		{
			return JSONNode.ParseText(aJSON);
		}
	}
}
