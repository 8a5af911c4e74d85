/*
 * Runs a wrapped command. If the runtime type of its result has a registered error handler type,
 * it resolves that handler through the factory and runs it on the result. The wrapped command's
 * own completion event is switched off, so only this decorator publishes. The published response
 * is the wrapped command's result even when a handler ran.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EventBus;
using EventBus.Extensions.Commands;
using EventBus.Extensions.RemoteApi;

namespace BRITEVEX.EventBusExtensions.Commands
{
    public sealed class ErrorHandlerCommandDecorator : IEventBusCommand
    {
        private readonly IReadOnlyDictionary<Type, Type> _errorHandlers;
        private readonly IEventBusService _busService;
        private readonly ResponseWithTopic _responseWithTopic;
        private readonly IEventBusErrorHandlersFactory _factory;
        private readonly IEventBusCommand _busCommand;
        
        public ErrorHandlerCommandDecorator(ResponseWithTopic responseWithTopic,
            IEventBusErrorHandlersFactory factory, IEventBusCommand busCommand, IReadOnlyDictionary<Type, Type>
                errorHandlers, IEventBusService busService)
        {
            _responseWithTopic = responseWithTopic;
            _factory = factory;
            _busCommand = busCommand;
            _errorHandlers = errorHandlers;
            _busService = busService;
        }

        public bool RaiseEventOnComplete { get; set; }
        public string Id { get; set; }
        
        public object Result { get; set; }

        public async Task Execute(object payLoad)
        {
            // Turned off before running so the inner command does not publish its own response
            // alongside this one.
            _busCommand.RaiseEventOnComplete = false;
            await _busCommand.Execute(payLoad);
            Result = _busCommand.Result;
            
            Type errorType = _busCommand.Result?.GetType();
            
            // The exact runtime type is the lookup key, so a result whose type derives from a
            // registered type finds no handler. A null result skips handlers entirely.
            if (errorType != null && _errorHandlers.ContainsKey(errorType))
            {
                await _factory
                    .Resolve(_errorHandlers[errorType])
                    .Execute(_busCommand.Result);
            }
            
            if (RaiseEventOnComplete)
            {
                _busService.Publish(_responseWithTopic.TopicResponseName,
                    _responseWithTopic.ResponseEventName, new GuidableObject<object>(
                    _busCommand.Result, Id));
            }
        }
    }
}
