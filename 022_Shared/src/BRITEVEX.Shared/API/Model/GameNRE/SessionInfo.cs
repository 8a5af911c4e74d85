/*
 * Session identity triple: user id, session id and social-network user id.
 */
using BRITEVEX.Shared.Server.Model;

namespace BRITEVEX.Shared.API.Model.GameNRE
{
    public class SessionInfo
    {
        public string userId;
        public string sessionId;
        public string userSnId;

        /// <summary>
        /// Leaves all three fields null.
        /// </summary>
        public SessionInfo()
        {
        }

        /// <summary>
        /// Copies the three ids from a server session. A null session throws on the first access.
        /// </summary>
        public SessionInfo(ServerSession session)
        {
            userId = session.UserId;
            sessionId = session.SessionId;
            userSnId = session.UserSnId;
        }
    }
}
