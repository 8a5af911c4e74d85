/*
 * Payload-free event type for a click on SlotoClub progress.
 */
using Core.Controllers.Infra.Events;

namespace BRITEVEX.Shared.SlotoClub.Model.Events
{
    public class SlotoClubProgressClickEvent : IEvent
    {
    }
}
