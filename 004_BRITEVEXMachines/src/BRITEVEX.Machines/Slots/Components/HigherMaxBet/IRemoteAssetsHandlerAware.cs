/*
 * Exposes a component's remote assets handler through a read-only property.
 */
using BRITEVEX.RemoteResourcesExtensions.Assets;

namespace BRITEVEX.Machines.Slots.Components.HigherMaxBet
{
    public interface IRemoteAssetsHandlerAware
    {
        IRemoteAssetsHandler RemoteAssetsHandler { get; }
    }
}
