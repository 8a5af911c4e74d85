/*
 * Returns a provider of the requested type T, which the class constraint limits to reference
 * types.
 */
namespace Evtero.Content
{
    public interface IResourceProber
    {
        T GetResourceProvider<T>() where T : class;
    }
}
