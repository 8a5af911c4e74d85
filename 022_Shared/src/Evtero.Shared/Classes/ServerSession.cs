/*
 * Holds a user's server session: identity fields fixed at creation, plus a token, a session id and
 * a local timestamp that Refresh can replace. Instances come only from the three static factories
 * because the constructor is private, and each factory sets SessionId through an object
 * initializer after construction.
 */
using System;

namespace SYDENOR.Common.Model
{
    public class ServerSession
    {
        private ServerSession(string userId, ClientType clientType, string sessionToken, string userSnId = null)
        {
            UserId = userId;
            UserSnId = userSnId;
            ClientType = clientType;
            SessionToken = sessionToken;
            // DateTime.Now is local wall-clock time, and Refresh stamps it again, so it marks the
            // latest creation or refresh.
            LocalCreateTime = DateTime.Now;
        }

        public static ServerSession CreateStandalone(string userId, string sessionId,
            ClientType clientType, string sessionToken)
        {
            return new ServerSession(userId, clientType, sessionToken)
            {
                SessionId = sessionId
            };
        }

        /// <summary>
        /// Only this factory sets UserSnId; the other two leave it null.
        /// </summary>
        public static ServerSession CreateSocial(string userId, string sessionId, string userSnId,
            ClientType clientType, string sessionToken)
        {
            return new ServerSession(userId, clientType, sessionToken, userSnId)
            {
                SessionId = sessionId
            };
        }

        /// <summary>
        /// Its body is the same as CreateStandalone's.
        /// </summary>
        public static ServerSession CreateOneConnect(string userId, string sessionId,
            ClientType clientType, string sessionToken)
        {
            return new ServerSession(userId, clientType, sessionToken)
            {
                SessionId = sessionId
            };
        }

        public string UserSnId { get; }
        
        public string UserId { get; }

        public ClientType ClientType { get; }

        public string SessionToken { get; private set; }

        public string SessionId { get; private set; }

        public DateTime LocalCreateTime { get; private set; }

        public void Refresh(string sessionId, string sessionToken)
        {
            LocalCreateTime = DateTime.Now;
            SessionId = sessionId;
            SessionToken = sessionToken;
        }
    }
}
