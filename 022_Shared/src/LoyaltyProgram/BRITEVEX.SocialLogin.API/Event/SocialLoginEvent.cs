/*
 * Event payload for a social-network login, carrying the login mode and the SocialNetworkUser,
 * both fixed at construction.
 */
using BRITEVEX.Contracts.Session;
using SocialNetwork.Features;

namespace BRITEVEX.SocialLogin.API.Event
{
    public class SocialLoginEvent
    {
        public readonly LoginMode LoginMode;
        public readonly SocialNetworkUser User;

        public SocialLoginEvent(LoginMode loginMode, SocialNetworkUser user)
        {
            LoginMode = loginMode;
            User = user;
        }
    }
}
