/*
 * Builds a resource of type T from a path.
 */
namespace BRITEVEX.Machines.Resources
{
    public interface IResourceBuilder
    {
        void Build<T>(string path);
    }
}
