// Stand-in for BestHTTP's JSON decoder (BestHTTP.JSON): reads text with System.Text.Json into
// plain objects: Dictionary<string, object> for objects, List<object> for arrays, double for
// numbers, string, bool or null; text that is not JSON gives null.
using System.Collections.Generic;
using System.Text.Json;

namespace BestHTTP.JSON
{
    public static class Json
    {
        /// <summary>The value that the JSON text holds, or null when the text is not JSON.</summary>
        public static object Decode(string json)
        {
            if (json == null) return null;
            try
            {
                using (JsonDocument document = JsonDocument.Parse(json.TrimStart('\uFEFF')))
                    return ToObject(document.RootElement);
            }
            catch (JsonException)
            {
                return null;
            }
        }

        static object ToObject(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    var table = new Dictionary<string, object>();
                    foreach (JsonProperty p in e.EnumerateObject()) table[p.Name] = ToObject(p.Value);
                    return table;
                case JsonValueKind.Array:
                    var list = new List<object>();
                    foreach (JsonElement item in e.EnumerateArray()) list.Add(ToObject(item));
                    return list;
                case JsonValueKind.Number: return e.GetDouble();
                case JsonValueKind.String: return e.GetString();
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
                default: return null;
            }
        }
    }
}
