/*
 * Handles OpenTournamentsScreen messages by publishing "OpenTournamania" on the "SM.Tournamania"
 * channel when the Tournamania segment feature is on and the service is not in maintenance. It is
 * the only action in this set that can report a non-default result. A successful publish returns
 * ClosedPopup, while a disabled feature or maintenance publishes nothing and returns the default
 * result.
 */
using System.Threading.Tasks;
using EventBus;
using EventBus.Extensions;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.InApp.API.Model;
using BRITEVEX.InApp.API.UserMessages;
using SM.Segmentation.API;
using BRITEVEX.Shared.UserMessages;
using BRITEVEX.Tournamania.API.Contracts;

namespace BRITEVEX.Arena.Arena.UserActions.Actions
{
    public class OpenTournamentsUserAction : UserActionBase
    {
        private readonly ITournamaniaService _tournamaniaService;
        private readonly IFeatureProvider _featureProvider;
        private readonly IEventBusPublisher _eventBusPublisher;

        public OpenTournamentsUserAction(ITournamaniaService tournamaniaService, IFeatureProvider featureProvider, IEventBusPublisher eventBusPublisher)
        {
            _tournamaniaService = tournamaniaService;
            _featureProvider = featureProvider;
            _eventBusPublisher = eventBusPublisher;
        }

        public override bool CanExecute(UserMessageModel message)
        {
            return MessageAction.OpenTournamentsScreen == message.Data.Action;
        }
        public override Task<ActionResult> Execute(IControllerBase controller, UserMessageModel message, ActionSource source)
        {
            // Both conditions must hold. For example, with the feature on but IsMaintenance true,
            // no event is sent and the result is Default, so the caller can tell the screen did
            // not open.
            if (_featureProvider.IsSegmentIdEnabled(GameFeature.Tournamania) && !_tournamaniaService.IsMaintenance)
            {
                _eventBusPublisher.PublishSimple("SM.Tournamania", "OpenTournamania");
                // ClosedPopup is returned only here, after the event has been published.
                return Task.FromResult(new ActionResult { Type = ActionResultType.ClosedPopup });
            }
            return Task.FromResult(ActionResult.Default);
        }
    }
}
