/*
 * Handles both OpenDashesV2 and DashOfferPopUp messages by sending a single "OpenDashesArena"
 * request to "SM.Dashes". The message action decides the deeplink number in that request, and the
 * request runs while an overlay is shown on a child view context. If the Dashes feature is off,
 * nothing is shown or sent, and Default is returned.
 */
using System.Threading.Tasks;
using EventBus;
using EventBus.Extensions;
using BRITEVEX.Arena.Arena.UserActions.Actions;
using BRITEVEX.Arena.Contracts;
using BRITEVEX.InApp.API.Model;
using BRITEVEX.InApp.API.UserMessages;
using SM.Localization.API;
using SM.Segmentation.API;
using BRITEVEX.Shared.UserMessages;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.View;

namespace BRITEVEX.Arena.Arena.UserActions.Actions.Dashes
{
    public class OpenDashesArenaUserAction : UserActionBase
    {
        private readonly IFeatureProvider _featureProvider;
        private readonly IEventBusPublisher _eventBusPublisher;
        private readonly IOverlayFactory _overlayFactory;
        /// <summary>
        /// The two deeplink values written as integers into OpenDashesArenaDto; they are instance
        /// fields, but nothing in the class changes them.
        /// </summary>
        private int DashesDeeplinkNone = 0;
        private int DashesDeeplinkDashMaxOffer = 1;

        public OpenDashesArenaUserAction(IFeatureProvider featureProvider, IEventBusPublisher eventBusPublisher, IOverlayFactory overlayFactory)
        {
            _featureProvider = featureProvider;
            _eventBusPublisher = eventBusPublisher;
            _overlayFactory = overlayFactory;
        }

        public override bool CanExecute(UserMessageModel message)
        {
            // Two distinct actions share this handler; which one arrived is checked again in
            // OpenDashesArena.
            return message.Data.Action == MessageAction.OpenDashesV2 || message.Data.Action == MessageAction.DashOfferPopUp;
        }

        public override async Task<ActionResult> Execute(IControllerBase controller, UserMessageModel message, ActionSource source)
        {
            // The feature is checked in Execute, not CanExecute, so this action still accepts
            // matching messages while Dashes is disabled.
            if (_featureProvider.IsFeatureIdEnabled(GameFeatureString.Dashes))
            {
                // The overlay and its child context stay up for the whole request and are disposed
                // when the block exits, including when the request throws.
                using (_overlayFactory.Show(controller.ViewContext.CreateChild()))
                {
                    await OpenDashesArena(message);
                }
            }

            return ActionResult.Default;
        }

        private Task OpenDashesArena(UserMessageModel userMessageModel)
        {
            // Example: a DashOfferPopUp message sends DashesDeeplinkDashMaxOffer (1), while
            // OpenDashesV2 sends DashesDeeplinkNone (0).
            int action = userMessageModel.Data.Action == MessageAction.DashOfferPopUp ?
                DashesDeeplinkDashMaxOffer :
                DashesDeeplinkNone;
            var dto = new OpenDashesArenaDto() { Deeplink = action };
            // The publish task is returned directly and awaited by Execute inside the overlay's
            // using block.
            return _eventBusPublisher.PublishRequestWithoutResponseSafe("SM.Dashes", "OpenDashesArena", dto);
        }
    }
}
