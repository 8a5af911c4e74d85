/*
 * Authenticated request for today's gift receivers, carrying session, client type, version and
 * user id fields.
 */
using BRITEVEX.Shared.API.Infra;

namespace BRITEVEX.Shared.API.Model.Gifts
{
    public class GetTodayReceiversRequest : AuthenticatedRequestBase
    {
        public string sessionId;
        public Server.Model.ClientType client_type_id;
        public string version;
        public string userSnId;

        public readonly string cmd = "getTodayRecievers.do";
    }
}
