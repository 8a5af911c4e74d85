namespace BRITEVEX.RemoteResourcesExtensions.Assets.Model
{
    public enum PackageImportance
    {
        Embedded,
        BeforeLogin,
        BeforeArena,
        External,
        OnDemand,
        Surgical // value chosen: no file of the sources gives it
    }
}
