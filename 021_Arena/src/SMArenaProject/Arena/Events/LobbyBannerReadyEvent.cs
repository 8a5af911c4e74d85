/*
 * Event with no data. Its meaning to handlers comes from its type alone.
 */
using Core.Controllers.Infra.Events;

namespace BRITEVEX.Arena.Arena.Events
{
    public class LobbyBannerReadyEvent : IEvent
    {
        public LobbyBannerReadyEvent() { }
    }
}
