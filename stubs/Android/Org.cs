// Stand-in for Org.Json (Mono.Android's org.json): JSONObject over Newtonsoft-free plain parsing with System.Text.Json.
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Org.Json
{
    public class JSONException : Java.Lang.Exception
    {
        public JSONException(string message) : base(message) { }
    }

    public class JSONObject : Java.Lang.Object
    {
        private readonly JsonObject _o;
        public JSONObject() { _o = new JsonObject(); }
        private JSONObject(JsonObject o) { _o = o; }
        public JSONObject(string json)
        {
            try { _o = JsonNode.Parse(json ?? throw new Java.Lang.NullPointerException()) as JsonObject ?? throw new JSONException("Value is not a JSONObject"); }
            catch (JsonException e) { throw new JSONException(e.Message); }
        }

        private JsonNode Node(string name) => _o.TryGetPropertyValue(name, out var n) && n != null ? n : throw new JSONException("No value for " + name);
        public bool Has(string name) => _o.ContainsKey(name);
        public bool IsNull(string name) => !_o.TryGetPropertyValue(name, out var n) || n == null;
        public string GetString(string name) { var n = Node(name); return n is JsonValue v && v.TryGetValue<string>(out var s) ? s : n.ToJsonString(); }
        public string OptString(string name) => OptString(name, "");
        public string OptString(string name, string fallback) => Has(name) && !IsNull(name) ? GetString(name) : fallback;
        public int GetInt(string name)
        {
            var n = Node(name);
            if (n is JsonValue v && v.TryGetValue<int>(out var i)) return i;
            if (n is JsonValue v2 && v2.TryGetValue<string>(out var s) && int.TryParse(s, out var p)) return p;
            throw new JSONException("Value at " + name + " is not an int");
        }
        public JSONObject GetJSONObject(string name) => Node(name) is JsonObject o ? new JSONObject(o) : throw new JSONException("Value at " + name + " is not a JSONObject");
        public JSONArray GetJSONArray(string name) => Node(name) is JsonArray a ? new JSONArray(a) : throw new JSONException("Value at " + name + " is not a JSONArray");
        public JSONObject OptJSONObject(string name) => _o.TryGetPropertyValue(name, out var n) && n is JsonObject o ? new JSONObject(o) : null;
        public JSONArray OptJSONArray(string name) => _o.TryGetPropertyValue(name, out var n) && n is JsonArray a ? new JSONArray(a) : null;
        public bool OptBoolean(string name, bool fallback) => _o.TryGetPropertyValue(name, out var n) && n is JsonValue v && v.TryGetValue<bool>(out var b) ? b : fallback;
        internal static Java.Lang.Object Wrap(JsonNode n) => n switch
        {
            null => null,
            JsonObject o => new JSONObject(o),
            JsonArray a => new JSONArray(a),
            JsonValue v when v.TryGetValue<string>(out var s) => s,
            JsonValue v when v.TryGetValue<bool>(out var b) => b,
            JsonValue v when v.TryGetValue<long>(out var l) => l,
            JsonValue v when v.TryGetValue<double>(out var d) => d,
            _ => n.ToJsonString(),
        };
        public JSONObject Put(string name, string value) { _o[name] = value; return this; }
        public JSONObject Put(string name, int value) { _o[name] = value; return this; }
        public JSONObject Put(string name, bool value) { _o[name] = value; return this; }
        public JSONObject Put(string name, JSONObject value) { _o[name] = value == null ? null : JsonNode.Parse(value.ToString()); return this; }
        public override string ToString() => _o.ToJsonString();
    }
}

namespace Org.Json
{
    public class JSONArray : Java.Lang.Object
    {
        private readonly JsonArray _a;
        internal JSONArray(JsonArray a) { _a = a; }
        public int Length() => _a.Count;
        private JsonNode At(int index) => index >= 0 && index < _a.Count ? _a[index] : throw new JSONException("Index " + index + " out of range [0.." + _a.Count + ")");
        public Java.Lang.Object Get(int index) => JSONObject.Wrap(At(index)) ?? throw new JSONException("Value at " + index + " is null.");
        public JSONObject GetJSONObject(int index) => Get(index) as JSONObject ?? throw new JSONException("Value at " + index + " is not a JSONObject");
        public override string ToString() => _a.ToJsonString();
    }
}
