/*
 * Reports whether the feature with the given string id is available.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.Features
{
    public interface IFeatureBuilderAvailable
    {
        bool IsFeatureAvailableById(string featureId);
    }
}
