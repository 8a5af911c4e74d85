using System.IO;

namespace BRITEVEX.Machines.Resources
{
    /// <summary>Reads a machine's built resources and files by path (IResourceManager).</summary>
    public interface IResourceProvider
    {
        T Get<T>(string path) where T : class;

        Stream OpenStream(string path);
    }
}
