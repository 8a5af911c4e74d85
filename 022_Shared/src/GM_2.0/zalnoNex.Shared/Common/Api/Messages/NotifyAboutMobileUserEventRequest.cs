/*
 * Authenticated request carrying one client event type string.
 */
using BRITEVEX.Shared.API.Model;

namespace BRITEVEX.Shared.API
{
    public class NotifyAboutClientEventRequest : AuthenticatedRequestBase
    {
        public string event_type;
    }
}
