/*
 * Answers the CheckUnlockedShinySets bus request with a CheckUnlockedShinySetsResult. The result
 * is false when the UnlockShinySets feature is disabled. Otherwise it is true if the info loader
 * already has loaded sets or has a load still running. The work is synchronous, and the task
 * returned is already complete.
 */
using EventBus;
using EventBus.Extensions.Commands;
using SM.Segmentation.API;
using BRITEVEX.SlotoCardsV2.UnlockShinySets.Api.Result;
using BRITEVEX.SlotoCardsV2.UnlockShinySets.Common.Loader;
using System.Threading.Tasks;

namespace BRITEVEX.SlotoCardsV2.UnlockShinySets.Bootstrap.Command
{
    internal class CheckUnlockedShinySetsEventBusCommand : EventBusCommand<object>
    {
        private readonly IFeatureProvider _featureProvider;
        private readonly IUnlockShinySetsInfoLoader _unlockShinySetsInfoLoader;

        public CheckUnlockedShinySetsEventBusCommand(ResponseWithTopic responseWithTopic, IEventBusService busService,
            IFeatureProvider featureProvider, IUnlockShinySetsInfoLoader unlockShinySetsInfoLoader) :
            base(responseWithTopic, busService)
        {
            _featureProvider = featureProvider;
            _unlockShinySetsInfoLoader = unlockShinySetsInfoLoader;
        }

        protected override Task ProcessCommand(object parameters)
        {
            if (!_featureProvider.IsFeatureIdEnabled(GameFeatureString.UnlockShinySets))
            {
                // With the feature off the loader is never queried, so the answer is always false.
                Result = new CheckUnlockedShinySetsResult(false);
                return Task.CompletedTask;
            }

            var hasUnlockedShinySets = HasUnlockedShinySets();

            Result = new CheckUnlockedShinySetsResult(hasUnlockedShinySets);

            return Task.CompletedTask;
        }

        /// <summary>
        /// A load still in progress counts as having unlocked sets, so the answer can be true
        /// before any set has arrived.
        /// </summary>
        public bool HasUnlockedShinySets()
        {
            return _unlockShinySetsInfoLoader.HasLoadedSets() || _unlockShinySetsInfoLoader.HasLoadingInProgress();
        }
    }
}
