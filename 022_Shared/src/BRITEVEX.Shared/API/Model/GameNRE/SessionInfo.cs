using BRITEVEX.Shared.Server.Model;

namespace BRITEVEX.Shared.API.Model.GameNRE
{
    // Who plays, as the NRE game server reads it inside a client_request: the user and his session.
    public class SessionInfo
    {
        public string userId;
        public string sessionId;
        public string userSnId;

        public SessionInfo()
        {
        }

        public SessionInfo(ServerSession session)
        {
            userId = session.UserId;
            sessionId = session.SessionId;
            userSnId = session.UserSnId;
        }
    }
}
