/*
 * Aggregator that owns one event source, TogglePanel, and disposes it when the aggregator itself
 * is disposed.
 */
using Core.Events;
using BRITEVEX.Shared;

namespace BRITEVEX.Arena.Arena.Events
{
    public class ScoreboardEventsAggregator : EventAggregatorBase
    {
        public readonly EventSource TogglePanel = new EventSource();
        
        public override void Dispose()
        {
            TogglePanel.Dispose();
        }
    }
}
