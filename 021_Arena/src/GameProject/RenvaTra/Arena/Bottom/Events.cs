/*
 * Empty event type; only its type carries meaning when sent.
 */
using Core.Controllers.Infra.Events;

namespace BRITEVEX.Arena.Panels.Bottom.Events
{
    public class StarDiceBoostMeTooltipCanceledEvent : IEvent
    {
    }
}
