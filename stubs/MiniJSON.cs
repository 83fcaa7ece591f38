// Stand-in for the MiniJSON helper (JSON text to and from Hashtable / ArrayList); reading and writing go to System.Text.Json.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

public class MiniJSON
{
	/// <summary>
	/// Objects become Hashtable, arrays ArrayList, numbers double; strings, bools and null as
	/// they are. Null for empty or invalid text.
	/// </summary>
	public static object jsonDecode(string json)
	{
		if (string.IsNullOrWhiteSpace(json))
			return null;
		try
		{
			using JsonDocument document = JsonDocument.Parse(json);
			return Read(document.RootElement);
		}
		catch (Exception e) when (e is JsonException || e is FormatException)
		{
			return null;
		}
	}

	/// <summary>
	/// Writes dictionaries (Hashtable, Dictionary&lt;string,string&gt; …), lists, strings, numbers,
	/// bools and null. Null when some value cannot be written.
	/// </summary>
	public static string jsonEncode(object json)
	{
		try
		{
			using MemoryStream stream = new MemoryStream();
			using (Utf8JsonWriter writer = new Utf8JsonWriter(stream, new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
			{
				if (!Write(writer, json))
					return null;
			}
			return Encoding.UTF8.GetString(stream.ToArray());
		}
		catch (Exception e) when (e is ArgumentException || e is InvalidOperationException)
		{
			return null;
		}
	}

	static object Read(JsonElement element)
	{
		switch (element.ValueKind)
		{
			case JsonValueKind.Object:
				Hashtable table = new Hashtable();
				foreach (JsonProperty property in element.EnumerateObject())
					table[property.Name] = Read(property.Value);
				return table;
			case JsonValueKind.Array:
				ArrayList list = new ArrayList();
				foreach (JsonElement item in element.EnumerateArray())
					list.Add(Read(item));
				return list;
			case JsonValueKind.String:
				return element.GetString();
			case JsonValueKind.Number:
				return element.GetDouble();
			case JsonValueKind.True:
				return true;
			case JsonValueKind.False:
				return false;
			default:
				return null;
		}
	}

	static bool Write(Utf8JsonWriter writer, object value)
	{
		switch (value)
		{
			case null:
				writer.WriteNullValue();
				return true;
			case string s:
				writer.WriteStringValue(s);
				return true;
			case bool b:
				writer.WriteBooleanValue(b);
				return true;
			case IDictionary dictionary:
				writer.WriteStartObject();
				foreach (DictionaryEntry entry in dictionary)
				{
					writer.WritePropertyName(Convert.ToString(entry.Key, CultureInfo.InvariantCulture));
					if (!Write(writer, entry.Value))
						return false;
				}
				writer.WriteEndObject();
				return true;
			case IList list:
				writer.WriteStartArray();
				foreach (object item in list)
					if (!Write(writer, item))
						return false;
				writer.WriteEndArray();
				return true;
			case float f:
				writer.WriteNumberValue(f);
				return true;
			case double d:
				writer.WriteNumberValue(d);
				return true;
			case int or long:
				writer.WriteNumberValue(Convert.ToInt64(value));
				return true;
			default:
				return false;
		}
	}
}
