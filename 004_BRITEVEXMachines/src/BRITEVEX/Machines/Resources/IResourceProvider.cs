/*
 * Read side of resources: a typed lookup by path and a raw stream.
 */
using System.IO;

namespace BRITEVEX.Machines.Resources
{
    public interface IResourceProvider
    {
        T Get<T>(string path) where T : class;

        Stream OpenStream(string path);
    }
}
