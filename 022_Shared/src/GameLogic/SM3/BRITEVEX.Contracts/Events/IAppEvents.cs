/*
 * Exposes app paused and resumed event sources; resume uses a HistoricalEventSource while pause
 * uses a plain EventSource.
 */
using Core.Events;

namespace BRITEVEX.Contracts.Events
{
    public interface IAppEvents
    {
         EventSource AppPausedEvent { get; }
         HistoricalEventSource AppResumedEvent { get; }
    }
}
