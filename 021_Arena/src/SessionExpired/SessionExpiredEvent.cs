/*
 * Carries the login mode of a session that expired, set once in the constructor and read-only
 * afterwards.
 */
using BRITEVEX.Contracts.Session;

namespace BRITEVEX.Arena.SessionExpired
{
    public class SessionExpiredEvent
    {
        public readonly LoginMode ExpiredLoginMode;

        public SessionExpiredEvent(LoginMode expiredLoginMode)
        {
            ExpiredLoginMode = expiredLoginMode;
        }
    }
}
