// Stand-in for MiniJSON (the public-domain Json class, shipped both as MiniJSON.Json and inside the
// Facebook SDK as Facebook.MiniJSON.Json): Deserialize and Serialize. src only imports the two
// namespaces; the class really reads and writes JSON. Reading hands the text to
// System.Text.Json's JsonDocument and gives Dictionary<string, object>, List<object>, long,
// double, string, bool and null, as MiniJSON does; invalid text gives null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.Json;

namespace MiniJSON
{
	public static class Json
	{
		public static object Deserialize(string json)
		{
			if (json == null) return null;
			try
			{
				using (JsonDocument doc = JsonDocument.Parse(json, new JsonDocumentOptions { AllowTrailingCommas = true }))
				{
					return ToObject(doc.RootElement);
				}
			}
			catch (JsonException)
			{
				return null;
			}
		}

		private static object ToObject(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object:
					{
						Dictionary<string, object> dict = new Dictionary<string, object>();
						foreach (JsonProperty p in e.EnumerateObject()) dict[p.Name] = ToObject(p.Value);
						return dict;
					}
				case JsonValueKind.Array:
					{
						List<object> list = new List<object>();
						foreach (JsonElement item in e.EnumerateArray()) list.Add(ToObject(item));
						return list;
					}
				case JsonValueKind.String:
					return e.GetString();
				case JsonValueKind.Number:
					{
						// A number without a fraction or exponent reads as long, any other as double.
						string raw = e.GetRawText();
						long l;
						if (raw.IndexOfAny(new char[] { '.', 'e', 'E' }) < 0 && long.TryParse(raw, NumberStyles.Integer, CultureInfo.InvariantCulture, out l)) return l;
						return e.GetDouble();
					}
				case JsonValueKind.True:
					return true;
				case JsonValueKind.False:
					return false;
				default:
					return null;
			}
		}

		public static string Serialize(object obj)
		{
			StringBuilder sb = new StringBuilder();
			WriteValue(sb, obj);
			return sb.ToString();
		}

		private static void WriteValue(StringBuilder sb, object value)
		{
			if (value == null) { sb.Append("null"); return; }
			string str = value as string;
			if (str != null) { WriteString(sb, str); return; }
			if (value is bool) { sb.Append((bool)value ? "true" : "false"); return; }
			if (value is char) { WriteString(sb, value.ToString()); return; }
			IDictionary dict = value as IDictionary;
			if (dict != null)
			{
				sb.Append('{');
				bool bFirst = true;
				foreach (DictionaryEntry entry in dict)
				{
					if (!bFirst) sb.Append(',');
					bFirst = false;
					WriteString(sb, entry.Key.ToString());
					sb.Append(':');
					WriteValue(sb, entry.Value);
				}
				sb.Append('}');
				return;
			}
			IEnumerable list = value as IEnumerable;
			if (list != null)
			{
				sb.Append('[');
				bool bFirst = true;
				foreach (object item in list)
				{
					if (!bFirst) sb.Append(',');
					bFirst = false;
					WriteValue(sb, item);
				}
				sb.Append(']');
				return;
			}
			if (value is float) { sb.Append(((float)value).ToString("R", CultureInfo.InvariantCulture)); return; }
			if (value is double) { sb.Append(((double)value).ToString("R", CultureInfo.InvariantCulture)); return; }
			if (value is decimal) { sb.Append(((decimal)value).ToString(CultureInfo.InvariantCulture)); return; }
			if (value is int || value is uint || value is long || value is ulong || value is short || value is ushort || value is byte || value is sbyte)
			{
				sb.Append(Convert.ToString(value, CultureInfo.InvariantCulture));
				return;
			}
			if (value is Enum) { sb.Append(Convert.ToInt64(value, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)); return; }
			WriteString(sb, value.ToString());
		}

		private static void WriteString(StringBuilder sb, string str)
		{
			sb.Append('\"');
			foreach (char c in str)
			{
				switch (c)
				{
					case '"': sb.Append("\\\""); break;
					case '\\': sb.Append("\\\\"); break;
					case '\b': sb.Append("\\b"); break;
					case '\f': sb.Append("\\f"); break;
					case '\n': sb.Append("\\n"); break;
					case '\r': sb.Append("\\r"); break;
					case '\t': sb.Append("\\t"); break;
					default:
						if (c < ' ' || c > '~') sb.Append("\\u").Append(((int)c).ToString("x4"));
						else sb.Append(c);
						break;
				}
			}
			sb.Append('\"');
		}
	}
}

namespace Facebook.MiniJSON
{
	/// <summary>
	/// The Facebook SDK's copy of the same class.
	/// </summary>
	public static class Json
	{
		public static object Deserialize(string json) { return global::MiniJSON.Json.Deserialize(json); }

		public static string Serialize(object obj) { return global::MiniJSON.Json.Serialize(obj); }
	}
}
