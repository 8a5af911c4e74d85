/*
 * Publishes an OpenTriviaShow event with a null payload on the SM.Trivia topic through the event
 * bus. Execute finishes synchronously and returns an already completed task.
 */
using System.Threading.Tasks;
using EventBus;
using SYDENOR.Common.Controllers.Infra;

namespace Trivia.Bootstrap.Command
{
    public class OpenTriviaCommand
    {
        public const string Topic = "SM.Trivia";
        public const string OpenTriviaShowEvent = "OpenTriviaShow";

        private readonly IEventBusPublisher _eventBusPublisher;

        public OpenTriviaCommand(IEventBusPublisher eventBusPublisher)
        {
            _eventBusPublisher = eventBusPublisher;
        }

        public Task Execute(ControllerBase controller)
        {
            _eventBusPublisher.Publish<object>(Topic, OpenTriviaShowEvent, null);
            return Task.CompletedTask;
        }
    }
}
