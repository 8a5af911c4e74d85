/*
 * Contract that hands callers an event bus publisher instance.
 */
using EventBus;

namespace BRITEVEX.Machines.EventBus.SlotSyncPoints.Contract
{
    public interface IEventBusPublisherAccessor
    {
        IEventBusPublisher GetPublisher();
    }
}
