/*
 * Marker event with no data; its type alone is the message.
 */
using Core.Controllers.Infra.Events;

namespace BRITEVEX.Arena.Arena.Features.Events
{
    public class ShowSlotoCardsEvent : IEvent
    {
    }
}
