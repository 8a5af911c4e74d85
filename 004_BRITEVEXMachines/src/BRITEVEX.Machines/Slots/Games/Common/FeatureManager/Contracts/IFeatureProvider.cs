/*
 * Supplies features as an array.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.FeatureManager.Contracts
{
    public interface IFeatureProvider
    {
        IFeature[] GetFeatures();
    }
}
