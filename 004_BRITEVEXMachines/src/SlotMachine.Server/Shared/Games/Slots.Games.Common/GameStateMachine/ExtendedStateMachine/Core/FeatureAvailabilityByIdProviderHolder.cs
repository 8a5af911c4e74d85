/*
 * Mutable holder for an IFeatureAvailabilityByIdProvider. The reference stays null until a caller
 * assigns the public field.
 */
using BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.Contracts;

namespace BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.Core
{
    public class FeatureAvailabilityByIdProviderHolder
    {
        public IFeatureAvailabilityByIdProvider FeatureAvailabilityByIdProvider;
    }
}
