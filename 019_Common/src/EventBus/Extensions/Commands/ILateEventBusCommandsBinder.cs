/*
 * Marker interface that adds no members; it tells binders apart by type alone.
 */
namespace EventBus.Extensions.Commands
{
    public interface ILateEventBusCommandsBinder : IEventBusCommandsBinder
    {
    }
}
