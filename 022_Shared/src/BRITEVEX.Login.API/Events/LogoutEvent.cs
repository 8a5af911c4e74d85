/*
 * Immutable event holding the LoginMode given when it is created.
 */
using BRITEVEX.Contracts.Session;

namespace BRITEVEX.Login.API.Events
{
    public class LogoutEvent
    {
        public readonly LoginMode LoginMode;

        public LogoutEvent(LoginMode loginMode)
        {
            LoginMode = loginMode;
        }
    }
}
