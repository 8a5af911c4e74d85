using System.IO;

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
    }
}
