/*
 * Reads a whole stream as one JSON token and flattens nested objects into key paths, joining
 * property names with ':'. Any value that is not an object becomes a leaf. Arrays become
 * List<object>, objects inside arrays become Dictionary<object, object>, and primitives become
 * their JValue.Value. For example, {"a":{"b":1,"c":[1,2]}} gives "a:b"=1L and "a:c"=[1L,2L]. A
 * root that is not an object gives no pairs, because its path is still null.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DynamicConfig;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DynamicConfigTokenizer.JSON
{
    public class JsonDynamicConfigTokenizer : IDynamicConfigTokenizer
    {
        public IEnumerable<KeyValuePair<string, object>> Tokenize(Stream stream)
        {
            JToken root;
            // Disposing the reader also closes the stream passed in, so that stream cannot be read
            // again afterwards.
            using (var reader = new JsonTextReader(new StreamReader(stream)))
            {
                root = JToken.ReadFrom(reader);
            }
            var result = new List<KeyValuePair<string, object>>();
            Flatten(root, null, result);
            return result;
        }

        private static void Flatten(JToken token, string path, List<KeyValuePair<string, object>> result)
        {
            if (token is JObject obj)
            {
                foreach (JProperty property in obj.Properties())
                {
                    Flatten(property.Value, path == null ? property.Name : path + ":" + property.Name, result);
                }
            }
            else if (path != null)
            {
                // Leaves are kept only under a named path, which is why a bare top-level scalar or
                // array is dropped.
                result.Add(new KeyValuePair<string, object>(path, ToValue(token)));
            }
        }

        private static object ToValue(JToken token)
        {
            switch (token)
            {
                case JArray array:
                    return array.Select(ToValue).ToList();
                case JObject obj:
                    // Keys are boxed as object so that nested maps have the same shape as the ones
                    // the YAML tokenizer produces.
                    return obj.Properties().ToDictionary(p => (object)p.Name, p => ToValue(p.Value));
                case JValue value:
                    return value.Value;
                default:
                    return null;
            }
        }
    }
}
