/*
 * Remote resource kinds: Baseline 0 and Patch 1.
 */
namespace BRITEVEX.Shared.Machines.Logic
{
    public enum RemoteResourceType
    {
        Baseline,

        Patch
    }
}
