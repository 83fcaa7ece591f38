// Stand-in for the JSON helper class the scripts use (a keyed JSON object with typed readers); reading and writing go to System.Text.Json.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

/// <summary>
/// One JSON object. Values are kept as string, bool, int, long, float, double, JSON, JSON[],
/// string[], object[] or null, in the order their keys were first set. Missing keys read as
/// defaults ("" / false / 0 / an empty JSON), so optional parts of a record can be left out; a
/// missing array reads as null, so a list that a record must have fails where it is used.
/// </summary>
public class JSON
{
	static readonly JsonWriterOptions WriterOptions = new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
	static readonly JsonDocumentOptions ReaderOptions = new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip };

	readonly OrderedDictionary<string, object> values = new OrderedDictionary<string, object>();

	/// <summary>
	/// The text form. Setting it replaces every key; empty or invalid text, or text that is not a
	/// JSON object, throws and leaves the keys as they were.
	/// </summary>
	public string serialized
	{
		get => Serialize(this);
		set
		{
			if (string.IsNullOrWhiteSpace(value))
				throw new FormatException("JSON text is empty");
			using JsonDocument document = JsonDocument.Parse(value.TrimStart('\uFEFF'), ReaderOptions);
			if (document.RootElement.ValueKind != JsonValueKind.Object)
				throw new FormatException("JSON text is not an object");
			JSON read = (JSON)Read(document.RootElement);
			values.Clear();
			foreach (KeyValuePair<string, object> pair in read.values)
				values[pair.Key] = pair.Value;
		}
	}

	/// <summary>
	/// Gets the stored value (null when missing). Sets a primitive, a JSON, an array, or an object
	/// whose class has an implicit conversion to JSON, which is stored as the JSON it returns.
	/// </summary>
	public object this[string key]
	{
		get => values.TryGetValue(key, out object value) ? value : null;
		set => values[key] = Store(value);
	}

	public string ToString(string key)
	{
		object value = this[key];
		return value == null ? "" : value as string ?? Serialize(value);
	}

	public bool ToBoolean(string key)
	{
		object value = this[key];
		if (value is bool b)
			return b;
		if (value is string s)
			return bool.TryParse(s, out b) && b;
		return value is IConvertible && Convert.ToDouble(value, CultureInfo.InvariantCulture) != 0;
	}

	public int ToInt(string key)
	{
		return (int)Number(key);
	}

	public JSON ToJSON(string key)
	{
		object value = this[key];
		if (value == null)
			return new JSON();
		if (value is JSON json)
			return json;
		throw new InvalidCastException("JSON key '" + key + "' is not an object");
	}

	public T[] ToArray<T>(string key)
	{
		object value = this[key];
		if (value == null)
			return null;
		if (!(value is Array array))
			throw new InvalidCastException("JSON key '" + key + "' is not an array");
		T[] result = new T[array.Length];
		for (int i = 0; i < result.Length; i++)
		{
			object item = array.GetValue(i);
			result[i] = typeof(T) == typeof(string) ? (T)(object)(item == null ? "" : item as string ?? Serialize(item)) : (T)item;
		}
		return result;
	}

	public static explicit operator JSON(UnityEngine.Vector3 value)
	{
		JSON json = new JSON();
		json["x"] = value.x;
		json["y"] = value.y;
		json["z"] = value.z;
		return json;
	}

	public static explicit operator UnityEngine.Vector3(JSON value)
	{
		value = value ?? new JSON();
		return new UnityEngine.Vector3((float)value.Number("x"), (float)value.Number("y"), (float)value.Number("z"));
	}

	public static explicit operator JSON(UnityEngine.Quaternion value)
	{
		JSON json = (JSON)new UnityEngine.Vector3(value.x, value.y, value.z);
		json["w"] = value.w;
		return json;
	}

	public static explicit operator UnityEngine.Quaternion(JSON value)
	{
		value = value ?? new JSON();
		return new UnityEngine.Quaternion((float)value.Number("x"), (float)value.Number("y"), (float)value.Number("z"), (float)value.Number("w"));
	}

	// A number, or a numeric string in invariant culture; missing or empty reads as 0.
	double Number(string key)
	{
		object value = this[key];
		if (value is string s)
			return s.Trim().Length == 0 ? 0 : double.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture);
		return value == null ? 0 : Convert.ToDouble(value, CultureInfo.InvariantCulture);
	}

	static object Store(object value)
	{
		if (value == null || value is string || value is bool || value is int || value is long || value is float
			|| value is double || value is JSON || value is JSON[] || value is string[])
			return value;
		if (value is Array array)
		{
			object[] items = new object[array.Length];
			for (int i = 0; i < items.Length; i++)
				items[i] = Store(array.GetValue(i));
			return items;
		}
		for (Type type = value.GetType(); type != null; type = type.BaseType)
			foreach (MethodInfo method in type.GetMethods(BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly))
				if (method.Name == "op_Implicit" && method.ReturnType == typeof(JSON)
					&& method.GetParameters()[0].ParameterType.IsInstanceOfType(value))
					return method.Invoke(null, BindingFlags.DoNotWrapExceptions, null, new object[] { value }, null);
		throw new ArgumentException("JSON cannot hold a value of type " + value.GetType().Name);
	}

	static object Read(JsonElement element)
	{
		switch (element.ValueKind)
		{
			case JsonValueKind.Object:
				JSON json = new JSON();
				foreach (JsonProperty property in element.EnumerateObject())
					json.values[property.Name] = Read(property.Value);
				return json;
			case JsonValueKind.Array:
				List<object> items = new List<object>();
				foreach (JsonElement item in element.EnumerateArray())
					items.Add(Read(item));
				if (items.Count > 0 && items.TrueForAll(item => item is JSON))
					return items.ConvertAll(item => (JSON)item).ToArray();
				if (items.Count > 0 && items.TrueForAll(item => item is string))
					return items.ConvertAll(item => (string)item).ToArray();
				return items.ToArray();
			case JsonValueKind.String:
				return element.GetString();
			case JsonValueKind.Number:
				if (element.TryGetInt32(out int i))
					return i;
				if (element.TryGetInt64(out long l))
					return l;
				return element.GetDouble();
			case JsonValueKind.True:
				return true;
			case JsonValueKind.False:
				return false;
			default:
				return null;
		}
	}

	static string Serialize(object value)
	{
		using MemoryStream stream = new MemoryStream();
		using (Utf8JsonWriter writer = new Utf8JsonWriter(stream, WriterOptions))
			Write(writer, value);
		return Encoding.UTF8.GetString(stream.ToArray());
	}

	static void Write(Utf8JsonWriter writer, object value)
	{
		switch (value)
		{
			case null:
				writer.WriteNullValue();
				break;
			case string s:
				writer.WriteStringValue(s);
				break;
			case bool b:
				writer.WriteBooleanValue(b);
				break;
			case int i:
				writer.WriteNumberValue(i);
				break;
			case long l:
				writer.WriteNumberValue(l);
				break;
			case float f:
				writer.WriteNumberValue(f);
				break;
			case double d:
				writer.WriteNumberValue(d);
				break;
			case JSON json:
				writer.WriteStartObject();
				foreach (KeyValuePair<string, object> pair in json.values)
				{
					writer.WritePropertyName(pair.Key);
					Write(writer, pair.Value);
				}
				writer.WriteEndObject();
				break;
			case Array array:
				writer.WriteStartArray();
				foreach (object item in array)
					Write(writer, item);
				writer.WriteEndArray();
				break;
		}
	}
}
