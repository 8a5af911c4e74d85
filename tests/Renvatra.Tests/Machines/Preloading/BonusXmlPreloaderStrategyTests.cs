/*
 * BonusStrategy feeds an XML string as "config.xml" through BonusResources into ReadConfiguration.
 * It then runs each loader from GetComponents(false) against the same resources. The paths those
 * loaders pass to Build are the scenes that count as preloaded, which lets the test compare the
 * loaded scenes for two configs that differ only in the first round's type.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using BRITEVEX.Machines.Controllers.PreloaderStrategy;
using BRITEVEX.Machines.Resources;
using Xunit;

namespace Renvatra.Tests.Machines.Preloading
{
    public class BonusXmlPreloaderStrategyTests
    {
        private class BonusResources : IResourceProvider, IResourceBuilder
        {
            private readonly string _configXml;
            public readonly List<string> Built = new List<string>();

            public BonusResources(string configXml) { _configXml = configXml; }

            public T Get<T>(string path) where T : class { return null; }

            public Stream OpenStream(string path)
            {
                // Only "config.xml" has content; every other path opens to null.
                return path == "config.xml" ? new MemoryStream(Encoding.UTF8.GetBytes(_configXml)) : null;
            }

            /// <summary>
            /// Records the path instead of building, so the order of Built is the order the loaders
            /// asked for.
            /// </summary>
            public void Build<T>(string path) { Built.Add(path); }
        }

        private class BonusStrategy : BonusXmlPreloaderStrategy
        {
            public BonusStrategy() : base(7, false, null, null, null, null) { }

            public List<string> ScenesPreloaded(string configXml)
            {
                var resources = new BonusResources(configXml);
                // The configuration has to be read before GetComponents, which the loaders are
                // chosen from.
                _configuration = ReadConfiguration(resources);
                foreach (var loader in GetComponents(false))
                    loader.Load(resources);
                return resources.Built;
            }
        }

        private static string Config(string firstRoundType)
        {
            // Three rounds, where only the first round's type varies; the popup round is expected
            // in neither result.
            return "<MiniGame name=\"Bonus7\"><Rounds>"
                + "<Round name=\"first\" type=\"" + firstRoundType + "\" scene=\"bonus/first.object\" />"
                + "<Round name=\"second\" type=\"Full\" scene=\"bonus/second.object\" />"
                + "<Round name=\"third\" type=\"Popup\" scene=\"bonus/third.object\" />"
                + "</Rounds></MiniGame>";
        }

        // The bonus preloader loads the first round's scene; after a cinematic intro it loads the game round's too.
        [Fact]
        public void ACinematicFirstRoundIsPreloadedWithTheRoundAfterIt()
        {
            Assert.Equal(new[] { "bonus/first.object", "bonus/second.object" }, new BonusStrategy().ScenesPreloaded(Config("cinematic")).ToArray());
            // With a "Full" first round, only that round's scene is loaded.
            Assert.Equal(new[] { "bonus/first.object" }, new BonusStrategy().ScenesPreloaded(Config("Full")).ToArray());
        }
    }
}
