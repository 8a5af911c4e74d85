/*
 * Package importance levels with implicit values 0 to 5, Embedded first and Surgical last.
 */
namespace BRITEVEX.RemoteResourcesExtensions.Assets.Model
{
    public enum PackageImportance
    {
        Embedded,
        BeforeLogin,
        BeforeArena,
        External,
        OnDemand,
        Surgical // value chosen
    }
}
