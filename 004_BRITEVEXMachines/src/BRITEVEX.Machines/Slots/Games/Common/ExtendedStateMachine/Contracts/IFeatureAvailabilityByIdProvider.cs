/*
 * The per-key form of IReadOnlyFeatureManager. For a FeatureKey it reports whether a next feature
 * exists and which one it is, and whether a feature is running and which one.
 */
using BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.Core;

namespace BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.Contracts
{
    public interface IFeatureAvailabilityByIdProvider
    {
        bool HasNextFeature(FeatureKey featureId);
        FeatureItem GetNextFeature(FeatureKey featureId);
        bool IsFeatureRunning(FeatureKey featureId);
        FeatureItem CurrentlyRunningFeature(FeatureKey featureId);
    }
}
