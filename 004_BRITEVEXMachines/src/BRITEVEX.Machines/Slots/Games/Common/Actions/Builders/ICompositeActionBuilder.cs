/*
 * Single interface that combines the action builder and feature action builder contracts.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.Actions.Builders
{
    public interface ICompositeActionBuilder : IActionBuilder, IFeatureActionBuilder
    {
    }
}
