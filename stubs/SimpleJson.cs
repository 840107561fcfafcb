// Stand-in for the SimpleJson library, which the package registry does not serve: JsonObject and
// SimpleJson.DeserializeObject, handing the JSON work to System.Text.Json.
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace SimpleJson
{
    public class JsonObject : Dictionary<string, object>
    {
        public override string ToString() => JsonSerializer.Serialize<Dictionary<string, object>>(this);

        public int GetInt(string key) => this[key] is JsonElement e ? e.GetInt32() : Convert.ToInt32(this[key]);
    }

    public static class SimpleJson
    {
        public static T DeserializeObject<T>(string json) => JsonSerializer.Deserialize<T>(json);
    }
}
