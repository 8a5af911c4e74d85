/*
 * Handles the ShowUnlockedShinySets bus request by building the unlock presentation and returning
 * its Observe task. The command therefore completes only when that task does. A disabled feature,
 * null parameters or a null build result end the command at once with a completed task. In each of
 * those cases nothing is shown.
 */
using EventBus;
using EventBus.Extensions.Commands;
using SM.Segmentation.API;
using BRITEVEX.SlotoCardsV2.UnlockShinySets.Api.Parameters;
using System.Threading.Tasks;

namespace BRITEVEX.SlotoCardsV2.UnlockShinySets.Bootstrap.Command
{
    internal class ShowUnlockedShinySetsEventBusCommand : EventBusCommand<UnlockShinySetsShowParameters>
    {
        private readonly IUnlockShinySetsPlayBuilder _featureBuilder;
        private readonly IFeatureProvider _featureProvider;

        public ShowUnlockedShinySetsEventBusCommand(ResponseWithTopic responseWithTopic, IEventBusService busService,
            IUnlockShinySetsPlayBuilder featureBuilder, IFeatureProvider featureProvider) : base(
            responseWithTopic, busService)
        {
            _featureBuilder = featureBuilder;
            _featureProvider = featureProvider;
        }

        protected override Task ProcessCommand(UnlockShinySetsShowParameters parameters)
        {
            if (!_featureProvider.IsFeatureIdEnabled(GameFeatureString.UnlockShinySets))
            {
                return Task.CompletedTask;
            }

            if (parameters == null)
            {
                return Task.CompletedTask;
            }
            
            // The play builder is given the request parameters; BuildFeature may return null,
            // which is handled below.
            var presentation = _featureBuilder.BuildFeature(parameters, false);
            if (presentation == null)
            {
                return Task.CompletedTask;
            }
            
            return presentation.Observe();
        }
    }
}
