/*
 * Runs the deeplink processor as a child controller of the given controller and turns its
 * DeeplinkResult into the result this command returns. Results other than OpenGifts pass straight
 * back. OpenGifts is handled here: it either publishes an event that opens the player profile on
 * its inbox page, or runs the gift page command and converts a free-spins outcome into a
 * CollectFreeSpins result. An incomplete run, a stopped parent controller and every other gifts
 * path end in DeeplinkResult.Default.
 */
using System;
using System.Threading.Tasks;
using XLog;
using SYDENOR.Common.Logging;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Controllers;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.AutofacExtensions.Factories;
using SM.Segmentation.API;
using EventBus;
using BRITEVEX.Arena.Arena.Commands;
using BRITEVEX.Arena.Arena.FriendsAndGifts.Gifts;
using BRITEVEX.PlayerProfile.API;

namespace BRITEVEX.Arena.Arena.Deeplink.Commands
{
    public class ProcessDeeplinksCommand
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("ProcessDeeplinksCommand");

        private readonly ControllerFactory _controllerFactory;
        private readonly IOverlayFactory _overlayFactory;
        private readonly CommandFactory _commandFactory;
        private IFeatureProvider _featureProvider;
        private IEventBusPublisher _eventBus;

        public ProcessDeeplinksCommand(
            ControllerFactory controllerFactory,
            IOverlayFactory overlayFactory,
            CommandFactory commandFactory,
            IFeatureProvider featureProvider,
            IEventBusPublisher eventBus)
        {
            _controllerFactory = controllerFactory;
            _overlayFactory = overlayFactory;
            _commandFactory = commandFactory;
            _featureProvider = featureProvider;
            _eventBus = eventBus;
        }

        public virtual async Task<DeeplinkResult> Execute(ControllerBase controller)
        {
            Log.Info(LogCategory.Feature, "Executing command...");

            var result = await controller.CreateAndAddController<DeeplinkingProcessorController, DeeplinkResult>
            (
                _controllerFactory,
                _overlayFactory
            );

            // Both checks return Default before Result is read. Result is therefore used only for
            // a completed run whose parent controller has not been stopped.
            if (!result.IsCompleted)
            {
                return DeeplinkResult.Default;
            }

            if (controller.StopToken.IsCancellationRequested)
            {
                return DeeplinkResult.Default;
            }

            var res = result.Result;
            if (res.Type == DeeplinkResultType.OpenGifts)
            {
                Log.Info(LogCategory.Feature, "Open gifts");
                // Gifts go to the profile inbox only when both the PlayerProfile and Inbox
                // features are on. If either is off, the gift page command runs instead.
                if (_featureProvider.IsFeatureIdEnabled(GameFeatureString.PlayerProfile) && _featureProvider.IsFeatureIdEnabled(GameFeatureString.Inbox))
                {
                    _eventBus.Publish("BRITEVEX.PlayerProfile", "OpenPlayerProfile", PlayerProfilePageType.Inbox);
                }
                else
                {
                    var gifts = await _commandFactory.Get<OpenGiftPageCommand>().Execute(controller, GiftPopupTabs.None);
                    // Only the OpenFreeSpins outcome is forwarded, carrying the amount reported by
                    // the gift page. Any other outcome falls through to Default.
                    if (gifts.Result == OpenGiftPageCommand.Result.OpenFreeSpins)
                    {
                        return new DeeplinkResult
                        {
                            Type = DeeplinkResultType.CollectFreeSpins,
                            FreeSpinsAmount = gifts.FreeSpinsAmount
                        };
                    }
                }
            }
            else
            {
                return res;
            }

            return DeeplinkResult.Default;
        }
    }
}
