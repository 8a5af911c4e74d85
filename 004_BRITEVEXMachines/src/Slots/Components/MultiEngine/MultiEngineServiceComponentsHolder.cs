/*
 * Groups the reel config, reel engine, response holder, touch hook factory and feature-manager
 * services of a multi-engine slot into one set of public readonly fields so they can be passed
 * together. The class holds no logic.
 */
using static BRITEVEX.CommonViews.Items.TouchHook;
using BRITEVEX.Machines.Slots.Components.MultiEngine;
using BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.Contracts;
using BRITEVEX.Machines.Slots.Games.Common.FeatureManager.Components;

namespace BRITEVEX.Machines.Slots.Components
{
    public class MultiEngineServiceComponentsHolder
    {
        public readonly MultiEngineReelConfigComponent ConfigComponent;
        public readonly MultiEngineReelEngineComponent ReelEngineComponent;
        /// <summary>
        /// Factory here is the type nested in TouchHook, which the using static directive at the
        /// top brings into scope.
        /// </summary>
        public readonly Factory TouchHookFactory;
        public readonly MultiEngineResponseHolderComponent ResponseHolder;
        public readonly IFeatureAvailabilityByIdProvider FeatureAvailabilityByIdProvider;
        public readonly IFeatureManagersUpdater FeatureManagersUpdater;
        public readonly FeatureManagerComponent FeatureManagerComponent;

        /// <summary>
        /// Each argument is stored exactly as given, with no null checks. The fields cannot be
        /// reassigned after construction.
        /// </summary>
        public MultiEngineServiceComponentsHolder(MultiEngineReelConfigComponent configComponent,
                                                     MultiEngineReelEngineComponent reelEngineComponent,
                                                     Factory touchHookFactory,
                                                     MultiEngineResponseHolderComponent responseHolder,
                                                     IFeatureAvailabilityByIdProvider featureAvailabilityByIdProvider,
                                                     IFeatureManagersUpdater featureManagersUpdater,
                                                     FeatureManagerComponent featureManagerComponent)
        {
            ConfigComponent = configComponent;
            ReelEngineComponent = reelEngineComponent;
            TouchHookFactory = touchHookFactory;
            ResponseHolder = responseHolder;
            FeatureAvailabilityByIdProvider = featureAvailabilityByIdProvider;
            FeatureManagersUpdater = featureManagersUpdater;
            FeatureManagerComponent = featureManagerComponent;
        }
    }
}
