/*
 * Builds an unbuilt config by tokenizing each stream in order. When several streams define the
 * same key, the later stream's value replaces the earlier one. Callers must call Build before any
 * read returns values. The overload without a tokenizer uses the YAML tokenizer.
 */
using System.IO;
using DynamicConfigTokenizer.YAML;

namespace DynamicConfig
{
    public static class DynamicConfigFactory
    {
        public static IDynamicConfig CreateConfig(IDynamicConfigTokenizer tokenizer, params Stream[] streams)
        {
            var config = new DynamicConfigDocument();
            foreach (Stream stream in streams)
            {
                foreach (var pair in tokenizer.Tokenize(stream))
                {
                    config.SetRaw(pair.Key, pair.Value);
                }
            }
            return config;
        }

        public static IDynamicConfig CreateConfig(params Stream[] streams)
        {
            return CreateConfig(new YamlDynamicConfigTokenizer(), streams);
        }
    }
}
