/*
 * Handles user messages whose action is the open-trivia action. It publishes "OpenTriviaShow" on
 * the "SM.Trivia" event bus channel with a null payload and returns the default result at once,
 * without waiting for any subscriber.
 */
using System;
using System.Threading.Tasks;

using BRITEVEX.InApp.API.Model;
using BRITEVEX.Shared.UserMessages;
using BRITEVEX.InApp.API.UserMessages;

using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.Logging;
using EventBus;

namespace BRITEVEX.Arena.Arena.UserActions.Actions
{
    public class OpenTriviaUserAction : UserActionBase
    {
        private readonly IEventBusPublisher _eventBusService;

        public OpenTriviaUserAction(IEventBusPublisher eventBusService)
        {
            _eventBusService = eventBusService;
        }

        public override bool CanExecute(UserMessageModel message)
        {
            return message.Data.Action == MessageAction.ARENA_MESSAGE_2_3_OPEN_TRIVIA;
        }

        public override Task<ActionResult> Execute(ControllerBase controller, UserMessageModel message, ActionSource source)
        {
            // Subscribers receive only the event name and channel; nothing from the message is
            // forwarded.
            _eventBusService.Publish<object>("SM.Trivia", "OpenTriviaShow", null);
            return Task.FromResult(ActionResult.Default);
        }
    }
}
