/*
 * Exposes an overlay factory through a read-only property.
 */
namespace BRITEVEX.Shared.Common.Views.Overlays
{
    public interface IOverlayFactoryAware
    {
		IOverlayFactory OverlayFactory { get; }
    }
}
