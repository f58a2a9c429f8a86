// Stand-in for the SimpleJSON plug-in: real parsing, handed on to System.Text.Json, with the
// indexers, Count and Value the game's scripts use.
using System.Text.Json;

namespace SimpleJSON
{
	public class JSONNode
	{
		readonly JsonElement? element;

		internal JSONNode(JsonElement? element)
		{
			this.element = element;
		}

		public JSONNode this[int index]
		{
			get
			{
				if (element is JsonElement e && e.ValueKind == JsonValueKind.Array && index >= 0 && index < e.GetArrayLength())
					return new JSONNode(e[index]);
				return new JSONNode(null);
			}
		}

		public JSONNode this[string key]
		{
			get
			{
				// A missing key gives an empty node that is not equal to null, unlike SimpleJSON,
				// whose missing-key placeholder compares equal to null.
				if (element is JsonElement e && e.ValueKind == JsonValueKind.Object && e.TryGetProperty(key, out JsonElement v))
					return new JSONNode(v);
				return new JSONNode(null);
			}
		}

		public int Count
		{
			get
			{
				if (!(element is JsonElement e))
					return 0;
				if (e.ValueKind == JsonValueKind.Array)
					return e.GetArrayLength();
				int n = 0;
				if (e.ValueKind == JsonValueKind.Object)
					foreach (JsonProperty p in e.EnumerateObject())
						n++;
				return n;
			}
		}

		public string Value
		{
			get
			{
				if (!(element is JsonElement e) || e.ValueKind == JsonValueKind.Null)
					return string.Empty;
				return e.ValueKind == JsonValueKind.String ? e.GetString() : e.GetRawText();
			}
		}

		public override string ToString()
		{
			return element is JsonElement e ? e.GetRawText() : string.Empty;
		}
	}

	public static class JSON
	{
		public static JSONNode Parse(string aJSON)
		{
			using (JsonDocument doc = JsonDocument.Parse(aJSON))
				return new JSONNode(doc.RootElement.Clone());
		}
	}
}
