/*
 * Parses JSON text with System.Text.Json, allowing trailing commas and skipping comments. The tree
 * becomes plain objects: Dictionary<string, object> for objects, object[] for arrays, and strings,
 * numbers, booleans or null for the rest. The document is disposed once converted, so no
 * JsonElement outlives it.
 */
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace Evtero.JSON
{
    public class JSONReader
    {
        public object Read(Stream stream)
        {
            using (var document = JsonDocument.Parse(stream, new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip }))
                return ToValue(document.RootElement);
        }

        public object Read(string json)
        {
            using (var document = JsonDocument.Parse(json, new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip }))
                return ToValue(document.RootElement);
        }

        private static object ToValue(JsonElement element)
        {
            switch (element.ValueKind)
            {
                case JsonValueKind.Object:
                    var dict = new Dictionary<string, object>();
                    // When a property name repeats, the last value wins, because the indexer
                    // overwrites the earlier one.
                    foreach (var property in element.EnumerateObject())
                        dict[property.Name] = ToValue(property.Value);
                    return dict;
                case JsonValueKind.Array:
                    var list = new List<object>();
                    foreach (var item in element.EnumerateArray())
                        list.Add(ToValue(item));
                    return list.ToArray();
                case JsonValueKind.String:
                    return element.GetString();
                // Picks the narrowest type that holds the number: 5 gives int, 3000000000 gives
                // long, 1.5 gives decimal, and only values that decimal cannot hold fall back to
                // double.
                case JsonValueKind.Number:
                    int small;
                    if (element.TryGetInt32(out small))
                        return small;
                    long integer;
                    if (element.TryGetInt64(out integer))
                        return integer;
                    decimal fraction;
                    if (element.TryGetDecimal(out fraction))
                        return fraction;
                    return element.GetDouble();
                case JsonValueKind.True:
                    return true;
                case JsonValueKind.False:
                    return false;
                // Null and any other kind become null.
                default:
                    return null;
            }
        }
    }
}
