/*
 * Combines the data and resource initialize contexts into one interface.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent
{
    public interface IFeatureInitializeContext : IFeatureInitializeDataContext, IFeatureInitializeResourceContext
    {
    }
}
