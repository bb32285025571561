// Stand-in for SimpleJSON (the JSON builder bundled with the App42 SDK): JSONNode and JSONClass,
// just what the game uses to build an object of string fields. ToString writes the JSON text
// with System.Text.Json.
using System.Collections.Generic;
using System.Text.Json;

namespace SimpleJSON
{
	public class JSONNode
	{
		public string Value;

		public virtual void Add(string key, JSONNode item)
		{
		}

		public static implicit operator JSONNode(string value)
		{
			return new JSONNode { Value = value };
		}

		public override string ToString()
		{
			return JsonSerializer.Serialize(Value);
		}
	}

	public class JSONClass : JSONNode
	{
		readonly List<KeyValuePair<string, JSONNode>> fields = new List<KeyValuePair<string, JSONNode>>();

		public override void Add(string key, JSONNode item)
		{
			fields.RemoveAll(field => field.Key == key);
			fields.Add(new KeyValuePair<string, JSONNode>(key, item));
		}

		public override string ToString()
		{
			string text = "{";
			for (int i = 0; i < fields.Count; i++)
			{
				if (i > 0)
					text += ",";
				text += JsonSerializer.Serialize(fields[i].Key) + ":" + (fields[i].Value == null ? "null" : fields[i].Value.ToString());
			}
			return text + "}";
		}
	}
}
