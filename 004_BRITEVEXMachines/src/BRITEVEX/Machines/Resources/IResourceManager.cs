using System;

namespace BRITEVEX.Machines.Resources
{
    /// <summary>A machine's loaded resources by path (MachineResourceManager).</summary>
    public interface IResourceManager : IDisposable, IResourceBuilder, IResourceProvider
    {
        bool TryBuild<T>(string path);

        void Unload<T>(string path, bool dispose = false) where T : class;

        void Unload(bool dispose = false);

        // Initializes again what was loaded once it was unloaded (a machine's resources when the machine starts again).
        void Initialize();
    }
}
