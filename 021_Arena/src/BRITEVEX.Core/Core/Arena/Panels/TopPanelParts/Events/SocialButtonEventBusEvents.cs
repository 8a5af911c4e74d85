/*
 * Holds the event name and topic string used to raise the social-button setup event on the event
 * bus.
 */
namespace BRITEVEX.Arena.Panels.TopPanelParts.Events
{
    public class SocialButtonEventBusEvents
    {
        public const string SetupSocialButtonEvent = "SetupSocialButtonEvent";
    }
    
    public class SocialButtonEventBusTopics
    {
        public const string SocialButton = "SM.Arena.Panels.TopPanelParts";
    }
}
