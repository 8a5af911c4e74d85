/*
 * Turns one stream into flattened pairs of key path and raw value, which are stored in the order
 * they are returned.
 */
using System.Collections.Generic;
using System.IO;

namespace DynamicConfig
{
    public interface IDynamicConfigTokenizer
    {
        IEnumerable<KeyValuePair<string, object>> Tokenize(Stream stream);
    }
}
