/*
 * Reads a mini-game configuration and must be disposed after use.
 */
using System;

namespace MinigameEngine.Infrastructure.Configuration
{
    public interface IMiniGameConfigurationReader : IDisposable
    {
        MiniGameConfiguration Read();
    }
}
