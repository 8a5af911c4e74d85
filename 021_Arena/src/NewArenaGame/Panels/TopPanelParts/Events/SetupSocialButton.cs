/*
 * Empty event type; sending it signals by type alone, with no data.
 */
using Core.Controllers.Infra.Events;

namespace BRITEVEX.Arena.Panels.TopPanelParts.Events
{
    public class SetupSocialButtonEvent : IEvent
    {
    }
}
