using System.IO;
using DynamicConfigTokenizer.YAML;

namespace DynamicConfig
{
    public static class DynamicConfigFactory
    {
        /// <summary>A config of the documents read by the tokenizer; a later document overrides the keys of an earlier one.</summary>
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

        /// <summary>A config of YAML documents (the older callers' form: stage and proxy lists are .yml).</summary>
        public static IDynamicConfig CreateConfig(params Stream[] streams)
        {
            return CreateConfig(new YamlDynamicConfigTokenizer(), streams);
        }
    }
}
