/*
 * Event carrying no data; only its type tells it apart from other events.
 */
using Core.Controllers.Infra.Events;

namespace BRITEVEX.Shared.Payments.Controller.Events
{
    public class ClosePopupEvent : IEvent
    {
    }
}
