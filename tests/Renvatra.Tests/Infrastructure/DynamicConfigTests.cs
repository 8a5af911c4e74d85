/*
 * Loads a JSON document into the dynamic config and reads values by colon-separated paths. The
 * tests check typed reads, default values for missing keys, lists and nested objects. They also
 * check prefix overrides: a key written as name@prefix replaces name when that prefix is active,
 * and when several prefixes are active the later one wins.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using DynamicConfig;
using DynamicConfigTokenizer.JSON;
using Xunit;

namespace Renvatra.Tests.Infrastructure
{
    public class DynamicConfigTests
    {
        private const string Document = @"{
            ""config"": { ""version"": ""1.2.0"" },
            ""tournamania"": { ""min_level"": 10, ""min_level@android"": 12, ""min_level@tablet"": 14, ""available_in_sa"": true },
            ""autospins"": { ""values"": [ ""10"", ""25"" ] },
            ""stages"": [ { ""name"": ""qa"", ""configUrl"": ""http://127.0.0.1/qa"" } ]
        }";

        /// <summary>
        /// Builds a fresh config from the document with the given prefixes; with none, only the
        /// plain keys apply.
        /// </summary>
        private static IDynamicConfig Load(params string[] prefixes)
        {
            var config = DynamicConfigFactory.CreateConfig(new JsonDynamicConfigTokenizer(), new MemoryStream(Encoding.UTF8.GetBytes(Document)));
            config.Build(new DynamicConfigOptions { Prefixes = new List<string>(prefixes) });
            return config;
        }

        [Fact]
        public void A_value_is_read_by_its_path_and_a_missing_one_gives_the_default()
        {
            var config = Load();

            Assert.Equal(10, config.Get<int>("tournamania:min_level"));
            Assert.True(config.Get<bool>("tournamania:available_in_sa"));
            Assert.Equal("1.2.0", config.Get<string>("config:version"));
            // A missing key reads as the type's default (0 for int), while TryGet reports it as
            // absent.
            Assert.Equal(0, config.Get<int>("tournamania:missing"));
            Assert.False(config.TryGet("tournamania:missing", out int _));
            Assert.Equal(new List<string> { "10", "25" }, config.GetListOf<string>("autospins:values"));
            // A list of objects comes back as plain lists of object-keyed dictionaries, so a
            // stage's fields are read by key.
            var stage = (Dictionary<object, object>)config.Get<List<object>>("stages")[0];
            Assert.Equal("http://127.0.0.1/qa", stage["configUrl"]);
        }

        [Fact]
        public void A_set_prefix_overrides_the_value_and_the_last_prefix_wins()
        {
            Assert.Equal(12, Load("android").Get<int>("tournamania:min_level"));
            // With android and tablet both active, the tablet value 14 wins because that prefix
            // comes last; ios has no matching key, so the plain 10 stays.
            Assert.Equal(14, Load("android", "tablet").Get<int>("tournamania:min_level"));
            Assert.Equal(10, Load("ios").Get<int>("tournamania:min_level"));
        }
    }
}
