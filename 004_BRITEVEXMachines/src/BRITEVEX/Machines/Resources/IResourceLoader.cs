/*
 * Loads resources by making requests on the builder it is given.
 */
namespace BRITEVEX.Machines.Resources
{
    public interface IResourceLoader
    {
        void Load(IResourceBuilder resourceBuilder);
    }
}
