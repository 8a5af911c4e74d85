/*
 * Event payload for a OneConnect login: the login mode plus the user, typed only as object, so
 * receivers must cast it.
 */
using BRITEVEX.Contracts.Session;

namespace BRITEVEX.SocialLogin.API.Event
{
    public class OneConnectLoginEvent
    {
        public readonly LoginMode LoginMode;
        public readonly object User;

        public OneConnectLoginEvent(LoginMode loginMode, object user)
        {
            LoginMode = loginMode;
            User = user;
        }
    }
}
