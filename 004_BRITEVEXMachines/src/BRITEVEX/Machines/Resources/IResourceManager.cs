/*
 * Adds fallible builds, single and whole unloads, and reinitialization to building, lookup and
 * disposal.
 */
using System;

namespace BRITEVEX.Machines.Resources
{
    public interface IResourceManager : IDisposable, IResourceBuilder, IResourceProvider
    {
        bool TryBuild<T>(string path);

        void Unload<T>(string path, bool dispose = false) where T : class;

        void Unload(bool dispose = false);

        void Initialize();
    }
}
