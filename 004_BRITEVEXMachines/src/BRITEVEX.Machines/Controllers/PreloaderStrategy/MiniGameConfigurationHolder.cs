/*
 * Keeps a parsed minigame configuration together with the XML reader that produced it, so
 * disposing the holder disposes the reader; Configuration stays reachable afterwards.
 */
using System;
using MinigameEngine.Core.Configuration;
using MinigameEngine.Infrastructure.Configuration;

namespace BRITEVEX.Machines.Controllers.PreloaderStrategy
{
    public class MiniGameConfigurationHolder : IDisposable
    {
        public readonly MiniGameConfiguration Configuration;

        private readonly XmlMiniGameConfigurationReader _reader;

        public MiniGameConfigurationHolder(MiniGameConfiguration configuration, XmlMiniGameConfigurationReader reader)
        {
            Configuration = configuration;
            _reader = reader;
        }

        /// <summary>
        /// Only the reader is released; Configuration itself is not touched.
        /// </summary>
        public void Dispose()
        {
            _reader.Dispose();
        }
    }
}
