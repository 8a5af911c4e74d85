/*
 * Marker interface with no members for event types.
 */
namespace Core.Controllers.Infra.Events
{
    public interface IEvent
    {
    }
}
