/*
 * Runs a command for a topic and event name. It publishes a CommandCall to find the binding, gets
 * a command from the factory, and registers it to obtain an id. It then subscribes to the response
 * event, filtered by that id, and runs the command. The result is the published response if one
 * arrived, otherwise command.Result, cast to TResponse.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EventBus.Extensions.Commands;

namespace EventBus.Extensions.RemoteApi
{
    public class EventBusCommandsProxy<TResponse, TRequest>
    {
        private readonly IEventBusService _busService;
        private readonly IEnumerable<IEventBusCommandsBinder> _bindings;
        private readonly IEventBusCommandsFactory _factory;
        private readonly EventBusProxyStorage _storage;

        public EventBusCommandsProxy(IEventBusService busService, IEnumerable<IEventBusCommandsBinder> bindings, IEventBusCommandsFactory factory,
            EventBusProxyStorage storage)
        {
            _busService = busService;
            _bindings = bindings;
            _factory = factory;
            _storage = storage;
        }

        public async Task<TResponse> Execute(string topic, string eventName, TRequest payLoad)
        {
            var call = new CommandCall();
            // The binding must be set by the time Publish returns; with EventBusService, handlers
            // run synchronously inside Publish.
            _busService.Publish(topic, eventName, call);
            CommandBinding binding = call.Binding;
            if (binding == null)
            {
                // "Known" means some binder lists this route, but no subscription for it is
                // active, for example because BindAll has not run.
                bool known = _bindings.SelectMany(b => b.Bindings).Any(b => b.Topic == topic && b.EventName == eventName);
                throw new BindingException(topic, eventName, known
                    ? $"Commands of {topic}/{eventName} are not bound yet"
                    : $"No command is bound to {topic}/{eventName}");
            }

            var responseWithTopic = new ResponseWithTopic(topic, binding.ResponseEventName);
            IEventBusCommand command = _factory.Resolve(binding, responseWithTopic);
            // The id is assigned before execution so that the published response carries it.
            string id = _storage.Add(command);
            command.Id = id;
            var response = new TaskCompletionSource<object>();
            // The subscription is made before the command runs so that an immediate publish is
            // caught. Filtering by id ignores responses from other calls on the same event.
            using (_busService.Subscribe<GuidableObject<object>>(topic, binding.ResponseEventName, r => response.TrySetResult(r.Data), r => r.Id == id))
            {
                try
                {
                    await command.Execute(payLoad);
                }
                finally
                {
                    // The id is removed even if the command throws; the exception then propagates
                    // after the subscription is disposed.
                    _storage.Remove(id);
                }
                // If RaiseEventOnComplete is false, nothing is published, so the result falls back
                // to command.Result.
                object result = response.Task.IsCompleted ? response.Task.Result : command.Result;
                // Null gives default(TResponse); a value of another type makes the cast throw
                // InvalidCastException.
                return result == null ? default(TResponse) : (TResponse)result;
            }
        }
    }
}
