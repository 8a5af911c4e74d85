/*
 * Base for commands that take a typed parameter. Execute casts the payload, awaits ProcessCommand,
 * and, if RaiseEventOnComplete is set, publishes Result wrapped with Id on the response topic and
 * event. EventBusCommandsProxy listens on that event and filters by Id.
 */
using System.Threading.Tasks;
using EventBus.Extensions.RemoteApi;

namespace EventBus.Extensions.Commands
{
    public abstract class EventBusCommand<TParam> : IEventBusCommand
    {
        private readonly ResponseWithTopic _responseWithTopic;
        private readonly IEventBusService _busService;

        protected EventBusCommand(ResponseWithTopic responseWithTopic, IEventBusService busService)
        {
            _responseWithTopic = responseWithTopic;
            _busService = busService;
        }

        public bool RaiseEventOnComplete { get; set; }

        public object Result { get; protected set; }

        public string Id { get; set; }

        public async Task Execute(object payLoad)
        {
            // A null payload or one of the wrong type becomes default(TParam) rather than an
            // exception.
            await ProcessCommand(payLoad is TParam param ? param : default(TParam));
            if (RaiseEventOnComplete)
            {
                // Published only after ProcessCommand completes; if it throws, nothing is
                // published.
                _busService.Publish(_responseWithTopic.TopicResponseName, _responseWithTopic.ResponseEventName, new GuidableObject<object>(Result, Id));
            }
        }

        protected abstract Task ProcessCommand(TParam param);
    }
}
