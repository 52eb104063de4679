// Small working replacement for the JSONObject library (namespace EasyJSON), with the members
// that the scripts call. The text is parsed by System.Text.Json into a tree of JSONObjects.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.Json;

namespace EasyJSON
{
    public class JSONObject
    {
        public enum Type { NULL, STRING, NUMBER, OBJECT, ARRAY, BOOL, BAKED }

        public Type type = Type.NULL;
        public List<JSONObject> list = new List<JSONObject>();
        public List<string> keys = new List<string>();
        public string str;
        public double n;
        public bool b;

        public JSONObject() { }

        // maxDepth, storeExcessLevels and strict are the library's parse options; the whole text
        // is parsed here, and text that is not JSON gives a NULL object.
        public JSONObject(string text, int maxDepth = -2, bool storeExcessLevels = false, bool strict = false)
        {
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(text, new JsonDocumentOptions { AllowTrailingCommas = !strict }))
                    Read(doc.RootElement);
            }
            catch (JsonException) { type = Type.NULL; }
        }

        JSONObject(JsonElement e) { Read(e); }

        void Read(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    type = Type.OBJECT;
                    foreach (JsonProperty p in e.EnumerateObject()) { keys.Add(p.Name); list.Add(new JSONObject(p.Value)); }
                    break;
                case JsonValueKind.Array:
                    type = Type.ARRAY;
                    foreach (JsonElement x in e.EnumerateArray()) list.Add(new JSONObject(x));
                    break;
                case JsonValueKind.String: type = Type.STRING; str = e.GetString(); break;
                case JsonValueKind.Number: type = Type.NUMBER; n = e.GetDouble(); break;
                case JsonValueKind.True: case JsonValueKind.False: type = Type.BOOL; b = e.GetBoolean(); break;
                default: type = Type.NULL; break;
            }
        }

        public float f { get { return (float)n; } }
        public int Count { get { return list.Count; } }
        public bool IsNull { get { return type == Type.NULL; } }
        public bool IsArray { get { return type == Type.ARRAY; } }
        public JSONObject this[int index] { get { return list[index]; } }
        public JSONObject this[string key] { get { return GetField(key); } }

        // The field's value, or null when the object has no such field.
        public JSONObject GetField(string name)
        {
            int i = type == Type.OBJECT ? keys.IndexOf(name) : -1;
            return i < 0 ? null : list[i];
        }

        public void SetField(string name, string value)
        {
            JSONObject v = new JSONObject { type = Type.STRING, str = value };
            int i = keys.IndexOf(name);
            if (i >= 0) list[i] = v;
            else { type = Type.OBJECT; keys.Add(name); list.Add(v); }
        }

        public override string ToString()
        {
            switch (type)
            {
                case Type.STRING: return JsonSerializer.Serialize(str);
                case Type.NUMBER: return n.ToString(CultureInfo.InvariantCulture);
                case Type.BOOL: return b ? "true" : "false";
                case Type.ARRAY: return "[" + string.Join(",", list.Select(x => x.ToString())) + "]";
                case Type.OBJECT:
                    StringBuilder sb = new StringBuilder("{");
                    for (int i = 0; i < list.Count; i++)
                        sb.Append(i > 0 ? "," : string.Empty).Append(JsonSerializer.Serialize(keys[i])).Append(':').Append(list[i]);
                    return sb.Append('}').ToString();
                default: return "null";
            }
        }
    }
}
