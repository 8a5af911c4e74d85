/*
 * Returns the handler registered for a given error type.
 */
using System;

namespace EventBus.Extensions.Commands
{
    public interface IEventBusErrorHandlersFactory
    {
        IEventBusErrorHandler Resolve(Type errorType);
    }
}
