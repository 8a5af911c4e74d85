/*
 * Immutable pair of session id and session token that a relogin returns.
 */
namespace BRITEVEX.Relogin.Command
{
    public class SessionData
    {
        public readonly string SessionId;
        public readonly string SessionToken;

        public SessionData(string sessionId, string sessionToken)
        {
            SessionId = sessionId;
            SessionToken = sessionToken;
        }
    }
}
