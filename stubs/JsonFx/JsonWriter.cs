// Small working replacement for JsonFx's JsonWriter (namespace
// Pathfinding.Serialization.JsonFx): Serialize gives real JSON text, through System.Text.Json.
using System.Text.Json;

namespace Pathfinding.Serialization.JsonFx
{
    public static class JsonWriter
    {
        public static string Serialize(object value)
        {
            return JsonSerializer.Serialize(value, value == null ? typeof(object) : value.GetType(), new JsonSerializerOptions { IncludeFields = true });
        }
    }
}
