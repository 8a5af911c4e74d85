/*
 * Carries no fields of its own, only the CONNECTION_LOST_POPUP type and msg_short from the base.
 */
using BRITEVEX.Shared.Analytics.EventStreaming;

using BRITEVEX.Shared.Analytics.EventStreaming.Service;
namespace BRITEVEX.Shared.Analytics.EventStreaming.Events
{
    public class ConnectionLostPopupEvent : EventBase
    {
        public ConnectionLostPopupEvent() : base("CONNECTION_LOST_POPUP")
        {
        }
    }
}
