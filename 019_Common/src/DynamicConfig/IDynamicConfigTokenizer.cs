using System.Collections.Generic;
using System.IO;

namespace DynamicConfig
{
    /// <summary>Reads a config document into key paths ("section:key", a "@prefix" suffix marking an override) and values.</summary>
    public interface IDynamicConfigTokenizer
    {
        IEnumerable<KeyValuePair<string, object>> Tokenize(Stream stream);
    }
}
