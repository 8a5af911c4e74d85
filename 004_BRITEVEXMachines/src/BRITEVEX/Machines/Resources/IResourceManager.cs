using System;
using System.IO;

namespace BRITEVEX.Machines.Resources
{
    /// <summary>A machine's loaded resources by path (MachineResourceManager).</summary>
    public interface IResourceManager : IDisposable, IResourceBuilder
    {
        T Get<T>(string path) where T : class;

        bool TryBuild<T>(string path);

        Stream OpenStream(string path);

        void Unload<T>(string path, bool dispose = false) where T : class;

        void Unload(bool dispose = false);
    }
}
