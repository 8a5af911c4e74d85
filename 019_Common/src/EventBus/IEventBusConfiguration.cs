/*
 * Declares read-only event bus settings: a per-topic log configuration and two boolean switches.
 */
using EventBus.Logs;

namespace EventBus
{
    public interface IEventBusConfiguration
    {
        LogsConfiguration LogsConfiguration { get; }
        bool RaiseIfSubscribersOnDispose { get; }
        bool RethrowHandlersExceptions { get; }
    }
}
