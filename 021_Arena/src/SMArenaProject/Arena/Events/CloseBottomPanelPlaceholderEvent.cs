/*
 * Event with no data. Handlers can only tell it apart by its type.
 */
using Core.Controllers.Infra.Events;

namespace BRITEVEX.Arena.Arena.Events
{
    public class CloseBottomPanelPlaceholderEvent : IEvent
    {
        public CloseBottomPanelPlaceholderEvent()
        {}
    }
}
