/*
 * Event payload for a standalone login, carrying only the login mode and no user.
 */
using BRITEVEX.Contracts.Session;

namespace BRITEVEX.SocialLogin.API.Event
{
    public class StandaloneLoginEvent
    {
        public readonly LoginMode LoginMode;

        public StandaloneLoginEvent(LoginMode loginMode)
        {
            LoginMode = loginMode;
        }
    }
}
