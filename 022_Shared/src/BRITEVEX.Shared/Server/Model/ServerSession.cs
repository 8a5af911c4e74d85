/*
 * Holds the identity of a server session. Because the constructor is private, a session can only
 * be built through the two factory methods. The standalone factory leaves UserSnId null, while the
 * social one also records the social network user id.
 */
using SYDENOR.Common.Server;
using SYDENOR.Common.Server.Model;
using BRITEVEX.Shared.Common;

namespace BRITEVEX.Shared.Server.Model
{
    public class ServerSession
    {
        public string UserSnId;
        public string UserId;
        public string SessionId;
        public ClientType ClientType;

        private ServerSession()
            {
            }

        public static ServerSession CreateStandalone(string userId, string sessionId, ClientType standaloneClientType)
        {
            return new ServerSession
                {
                    UserId = userId, SessionId = sessionId, ClientType = standaloneClientType
                };
        }

        /// <summary>
        /// Sets the same fields as CreateStandalone plus UserSnId. Despite the parameter name, any
        /// client type passed in is stored.
        /// </summary>
        public static ServerSession CreateSocial(string userId, string sessionId, string userSnId, ClientType standaloneClientType)
        {
            return new ServerSession
                {
                    UserId = userId,
                    SessionId = sessionId,
                    UserSnId = userSnId,
                    ClientType= standaloneClientType
                };
        }
    }
}
