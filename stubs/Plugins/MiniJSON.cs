// Stand-in for MiniJSON (the small public JSON reader/writer for Unity), handing on to
// System.Text.Json. Deserialize gives Dictionary<string,object> for objects, List<object> for arrays,
// long for integers, double for other numbers, and null for text that is not JSON. Serialize writes
// IDictionary (Hashtable, Boo Hash), IList, strings, chars, numbers, bools and null; anything else
// (enums included) as the string of its ToString().
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace MiniJSON
{
	public static class Json
	{
		public static object Deserialize(string json)
		{
			if (json == null)
				return null;
			try {
				using (JsonDocument doc = JsonDocument.Parse(json))
					return read(doc.RootElement);
			} catch (JsonException) {
				return null;
			}
		}

		static object read(JsonElement e)
		{
			switch (e.ValueKind) {
			case JsonValueKind.Object:
				var dict = new Dictionary<string, object>();
				foreach (JsonProperty p in e.EnumerateObject())
					dict[p.Name] = read(p.Value);
				return dict;
			case JsonValueKind.Array:
				var list = new List<object>();
				foreach (JsonElement v in e.EnumerateArray())
					list.Add(read(v));
				return list;
			case JsonValueKind.String:
				return e.GetString();
			case JsonValueKind.Number:
				long l;
				string raw = e.GetRawText();
				if (raw.IndexOfAny(new[] { '.', 'e', 'E' }) < 0 && e.TryGetInt64(out l))
					return l;
				return e.GetDouble();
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
			var stream = new MemoryStream();
			var options = new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
			using (var writer = new Utf8JsonWriter(stream, options))
				write(writer, obj);
			return Encoding.UTF8.GetString(stream.ToArray());
		}

		static void write(Utf8JsonWriter w, object value)
		{
			if (value == null) {
				w.WriteNullValue();
			} else if (value is string || value is char) {
				w.WriteStringValue(value.ToString());
			} else if (value is bool) {
				w.WriteBooleanValue((bool)value);
			} else if (value is IDictionary) {
				w.WriteStartObject();
				foreach (DictionaryEntry entry in (IDictionary)value) {
					w.WritePropertyName(entry.Key.ToString());
					write(w, entry.Value);
				}
				w.WriteEndObject();
			} else if (value is IList) {
				w.WriteStartArray();
				foreach (object item in (IList)value)
					write(w, item);
				w.WriteEndArray();
			} else if (value is float) {
				w.WriteNumberValue((float)value);
			} else if (value is double || value is decimal) {
				w.WriteNumberValue(Convert.ToDouble(value, CultureInfo.InvariantCulture));
			} else if (value is int || value is uint || value is long || value is sbyte || value is byte || value is short || value is ushort) {
				w.WriteNumberValue(Convert.ToInt64(value, CultureInfo.InvariantCulture));
			} else if (value is ulong) {
				w.WriteNumberValue((ulong)value);
			} else {
				w.WriteStringValue(value.ToString());
			}
		}
	}
}
