// Stand-in for JSONObject (the JSONObject library for Unity): parse a JSON text and read a field;
// the parsing is done by System.Text.Json.
using System.Text.Json;

public class JSONObject
{
	// The text of a string value, null for any other kind.
	public string str;

	readonly JsonElement element;

	public JSONObject(string json)
	{
		using (JsonDocument document = JsonDocument.Parse(json))
			element = document.RootElement.Clone();
		if (element.ValueKind == JsonValueKind.String)
			str = element.GetString();
	}

	JSONObject(JsonElement element)
	{
		this.element = element;
		if (element.ValueKind == JsonValueKind.String)
			str = element.GetString();
	}

	// The named field of an object, or null when there is none.
	public JSONObject GetField(string name)
	{
		JsonElement field;
		if (element.ValueKind == JsonValueKind.Object && element.TryGetProperty(name, out field))
			return new JSONObject(field);
		return null;
	}
}
