/*
 * Payload of a session-killed message; the service reads only sessionId from it.
 */
namespace BRITEVEX.Arena.SessionsKilled.Dto
{
    public class SessionsKilledMessage
    {
        public string userId;
        public string sessionId;
    }
}
