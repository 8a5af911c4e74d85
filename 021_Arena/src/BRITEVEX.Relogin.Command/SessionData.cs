namespace BRITEVEX.Relogin.Command
{
    /// <summary>
    /// The session a relogin brings: the server's new session id and its session token (the login answer's
    /// session_id and session_token).
    /// </summary>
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
