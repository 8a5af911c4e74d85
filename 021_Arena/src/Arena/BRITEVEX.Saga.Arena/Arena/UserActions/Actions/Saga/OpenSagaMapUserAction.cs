/*
 * For OpenSagaMap messages, publishes an "OpenSagaScreen" request to "SM.Saga" with navigation
 * type Map. The action waits for the request to complete without reading a response, passing the
 * controller's stop token with the request.
 */
using EventBus;
using EventBus.Extensions;
using BRITEVEX.InApp.API.UserMessages;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.InApp.API.Model;
using BRITEVEX.Arena.Contracts;
using SM.Segmentation.API;
using BRITEVEX.Shared.UserMessages;
using System;
using System.Threading.Tasks;
using EventBus.Events.Data;

namespace BRITEVEX.Arena.Arena.UserActions.Actions.Saga
{
    public class OpenSagaMapUserAction : UserActionBase
    {
        private readonly IEventBusPublisher _eventBusPublisher;
        
        public OpenSagaMapUserAction(IEventBusPublisher eventBusPublisher)
        {
            _eventBusPublisher = eventBusPublisher;
        }

        public override bool CanExecute(UserMessageModel message)
        {
            return message.Data.Action == MessageAction.OpenSagaMap;
        }

        public override async Task<ActionResult> Execute(IControllerBase controller, UserMessageModel message, ActionSource actionSource)
        {
            // The navigation type enum is cast to int because that is the form
            // SagaNavigationParameters takes; message and action source are not used.
            await _eventBusPublisher.PublishRequestWithoutResponseSafe("SM.Saga", "OpenSagaScreen",
                new SagaNavigationParameters
                {
                    NavigationType = (int) SagaNavigationType.Map
                }, controller.StopToken);
            return ActionResult.Default;
        }
    }
}
