/*
 * String names of social-login event-bus events. Three report a completed login (social,
 * standalone, OneConnect), and the LoginTo... names cover each network. Because these are const,
 * each value is copied into callers at compile time, so changing a string means rebuilding those
 * callers.
 */
namespace BRITEVEX.SocialLogin.API.Event
{
    public class SocialLoginEventBusEvents
    {
        public const string SocialLoginCompleted = "SocialLoginCompleted";
        
        public const string StandaloneLoginCompleted = "StandaloneLoginCompleted";

        public const string OneConnectLoginCompleted = "OneConnectLoginCompleted";
        
        public const string LoginToAppSocialNetwork = "LoginToAppSocialNetwork";
        
        public const string LoginToFacebook = "LoginToFacebook";
        
        public const string LoginToOneConnect = "LoginToOneConnect";
        
        public const string LoginToMailru = "LoginToMailru";

        public const string LoginToOdnoklassniki = "LoginToOdnoklassniki";
        
        public const string LoginToVkontakte = "LoginToVkontakte";
    }
}
