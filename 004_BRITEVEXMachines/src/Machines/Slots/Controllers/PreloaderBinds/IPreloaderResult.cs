/*
 * Marker interface with no members for results produced by preloading.
 */
namespace BRITEVEX.Machines.Bind
{
    public interface IPreloaderResult
    {
    }
}
