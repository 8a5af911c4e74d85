/*
 * Resolves an error handler from Autofac by its concrete type, as ErrorHandlerCommandDecorator
 * does with the handler type registered for a result type. An object that is not a handler comes
 * back as null.
 */
using System;
using Autofac;
using EventBus.Extensions.Commands;

namespace BRITEVEX.EventBusExtensions.Commands
{
    public class EventBusErrorHandlersFactory : IEventBusErrorHandlersFactory
    {
        private readonly IComponentContext _componentContext;

        public EventBusErrorHandlersFactory(IComponentContext componentContext)
        {
            _componentContext = componentContext;   
        }
        
        public IEventBusErrorHandler Resolve(Type errorType)
        {
            return _componentContext.Resolve(errorType) as IEventBusErrorHandler;
        }
    }
}
