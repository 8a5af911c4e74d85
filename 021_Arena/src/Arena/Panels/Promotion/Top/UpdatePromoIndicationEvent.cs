/*
 * An IEvent with no payload; only its type carries meaning.
 */
using Core.Controllers.Infra.Events;

namespace BRITEVEX.Arena.Panels.Promotion.Top
{
    public class UpdatePromoIndicationEvent : IEvent
    {
    }
}
