namespace BRITEVEX.RemoteResourcesExtensions
{
    public enum RemoteResourceType
    {
        Baseline, //always load this package
        Patch     //load like OnDemand
    }
}
