/*
 * Loads a YAML document into a dynamic config, sets the "android" prefix and builds it. Nested
 * keys are read with colon-separated paths. A key with an @android suffix takes the place of the
 * plain key once that prefix is set, and a YAML sequence comes back whole as a list of
 * dictionaries.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using DynamicConfig;
using Xunit;

namespace Renvatra.Tests.Infrastructure
{
    // The stage config (Prod.yml) and the stage/proxy lists are YAML, read by DynamicConfigFactory.CreateConfig(stream)
    // as StageConfigurator and ProxyConfigurator call it.
    public class YamlDynamicConfigTests
    {
        private const string Document =
            "config:\n" +
            "  version: 1.2.0\n" +
            "tournamania:\n" +
            "  min_level: 10\n" +
            "  min_level@android: 12\n" +
            "stages:\n" +
            "  - name: qa\n" +
            "    configUrl: http://127.0.0.1/qa.yml\n" +
            "  - name: prod\n" +
            "    configUrl: http://127.0.0.1/prod.yml\n";

        [Fact]
        public void A_yaml_config_gives_key_paths_prefix_overrides_and_whole_lists()
        {
            var config = DynamicConfigFactory.CreateConfig(new MemoryStream(Encoding.UTF8.GetBytes(Document)));
            // The prefix is set before Build, and with it the lookup of min_level returns 12
            // rather than 10.
            config.SetPrefixes("android");
            config.Build();

            Assert.Equal("1.2.0", config.Get<string>("config:version"));
            Assert.Equal(12, config.Get<int>("tournamania:min_level"));
            // Each list item is a Dictionary<object, object> keyed by the YAML field names, which
            // is why it is read by casting.
            var stages = config.Get<List<object>>("stages").Cast<Dictionary<object, object>>().ToList();
            Assert.Equal(new[] { "qa", "prod" }, stages.Select(s => (string)s["name"]));
            Assert.Equal("http://127.0.0.1/prod.yml", stages[1]["configUrl"]);
        }
    }
}
