/*
 * Runs the wrapped commands one after another, feeding each command's result to the next as its
 * payload. The last result becomes its own result and published response.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using EventBus;
using EventBus.Extensions.Commands;
using EventBus.Extensions.RemoteApi;

namespace BRITEVEX.EventBusExtensions.Commands
{
    public sealed class SequencedCommandDecorator : IEventBusCommand
    {
        private readonly ResponseWithTopic _responseWithTopic;
        private readonly IEnumerable<IEventBusCommand> _busCommand;
        private readonly IEventBusService _busService;

        public bool RaiseEventOnComplete { get; set; }
        
        public object Result { get; set; }
        
        public string Id { get; set; }
        
        public SequencedCommandDecorator(ResponseWithTopic responseWithTopic, IEnumerable<IEventBusCommand> busCommand
            ,IEventBusService busService)
        {
            _responseWithTopic = responseWithTopic;
            _busCommand = busCommand;
            _busService = busService;
        }
        
        public async Task Execute(object payLoad)
        {
            foreach (var eventBusCommand in _busCommand)
            {
                eventBusCommand.RaiseEventOnComplete = false;
            }

            // Example: commands A then B get payload p; A runs on p, B runs on A's result, and
            // Result is B's result. With no commands, Result is the payload itself.
            var data = payLoad;

            foreach (var busCommand in _busCommand)
            {
                // A failing command stops the chain: later commands are skipped and nothing is
                // published.
                await busCommand.Execute(data);
                data = busCommand.Result;
            }

            Result = data;

            if (RaiseEventOnComplete)
            {
                _busService.Publish(_responseWithTopic.TopicResponseName,
                    _responseWithTopic.ResponseEventName, 
                    new GuidableObject<object>(data, Id));   
            }
        }
    }
}
