/*
 * Single const topic name for the social-login event bus.
 */
namespace BRITEVEX.SocialLogin.API.Event
{
    public class SocialLoginEventBusTopics
    {
        public const string Topic = "SM.SocialLogin";
    }
}
