using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace Evtero.JSON
{
    /// <summary>
    /// Reads JSON text into plain values: Dictionary&lt;string, object&gt;, List&lt;object&gt;, string, int (long when larger), decimal (double beyond its range), bool and null.
    /// </summary>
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
                    foreach (var property in element.EnumerateObject())
                        dict[property.Name] = ToValue(property.Value);
                    return dict;
                case JsonValueKind.Array:
                    var list = new List<object>();
                    foreach (var item in element.EnumerateArray())
                        list.Add(ToValue(item));
                    // arrays as object[]: the first commit's readers take them "as object[]" (JsonSceneProvider's children, ...)
                    return list.ToArray();
                case JsonValueKind.String:
                    return element.GetString();
                case JsonValueKind.Number:
                    // numbers as the first commit's converters take them (ResourceConverter: int, else decimal)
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
                default:
                    return null;
            }
        }
    }
}
