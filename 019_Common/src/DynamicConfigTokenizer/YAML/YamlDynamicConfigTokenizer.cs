/*
 * Deserializes a whole YAML stream without a target type, then flattens nested mappings into key
 * paths joined with ':'. Sequences become List<object>, mappings inside sequences stay as
 * Dictionary<object, object>, and scalars pass through as the deserializer returns them.
 * Conversion to the requested type happens later, on read. An empty document or a root that is not
 * a mapping adds no pairs.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DynamicConfig;
using YamlDotNet.Serialization;

namespace DynamicConfigTokenizer.YAML
{
    public class YamlDynamicConfigTokenizer : IDynamicConfigTokenizer
    {
        public IEnumerable<KeyValuePair<string, object>> Tokenize(Stream stream)
        {
            object root;
            // Disposing the StreamReader also closes the stream passed in.
            using (var reader = new StreamReader(stream))
            {
                root = new DeserializerBuilder().Build().Deserialize<object>(reader);
            }
            var result = new List<KeyValuePair<string, object>>();
            Flatten(root, null, result);
            return result;
        }

        private static void Flatten(object node, string path, List<KeyValuePair<string, object>> result)
        {
            if (node is Dictionary<object, object> mapping)
            {
                foreach (var pair in mapping)
                {
                    // Keys are turned into strings with ToString, so a YAML key such as 1 becomes
                    // the path segment "1".
                    string key = pair.Key.ToString();
                    Flatten(pair.Value, path == null ? key : path + ":" + key, result);
                }
            }
            else if (path != null)
            {
                result.Add(new KeyValuePair<string, object>(path, ToValue(node)));
            }
        }

        private static object ToValue(object node)
        {
            switch (node)
            {
                case List<object> sequence:
                    return sequence.Select(ToValue).ToList();
                case Dictionary<object, object> mapping:
                    // Nested mapping keys are kept as their original objects and are not turned
                    // into strings.
                    return mapping.ToDictionary(p => p.Key, p => ToValue(p.Value));
                default:
                    return node;
            }
        }
    }
}
