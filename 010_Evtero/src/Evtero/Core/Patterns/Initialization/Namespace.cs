namespace Evtero.Core.Patterns.Initialization
{
    // Imported by BRITEVEX.RemoteResourcesExtensions.Assets.Logic.RemoteAssetsProvider, which uses no type of it.
}
