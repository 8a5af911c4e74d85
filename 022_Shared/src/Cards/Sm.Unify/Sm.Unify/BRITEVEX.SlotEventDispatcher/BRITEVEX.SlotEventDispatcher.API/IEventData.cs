/*
 * Marker interface that constrains the data types of simple events.
 */
namespace BRITEVEX.SlotEventDispatcher
{
    public interface IEventData
    {
    }
}
