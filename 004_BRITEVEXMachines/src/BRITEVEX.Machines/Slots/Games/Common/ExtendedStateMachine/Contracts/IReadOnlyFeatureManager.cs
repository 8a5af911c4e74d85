using BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.Core;

namespace BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.Contracts
{
    /// <summary>
    /// Read-only view of one feature manager: the next feature and whether it exists, the last
    /// feature, and whether a feature is running and which one.
    /// </summary>
    public interface IReadOnlyFeatureManager
    {
        bool HasNextFeature { get; }
        /// <summary>
        /// GetNextFeature and GetLastFeature are properties, so they are read without parentheses.
        /// </summary>
        FeatureItem GetNextFeature { get; }
        FeatureItem GetLastFeature { get; }
        bool IsFeatureRunning { get; }
        FeatureItem CurrentlyRunningFeature { get; }
    }
}
