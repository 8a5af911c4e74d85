/*
 * An enumeration with a single member, None, whose value is zero.
 */
namespace BRITEVEX.Arena.Load
{
    public enum RemoteResourceManagerLoaded
    {
        None
    }
}
