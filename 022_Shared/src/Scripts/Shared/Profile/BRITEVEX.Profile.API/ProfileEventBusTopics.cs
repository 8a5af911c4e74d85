/*
 * Single topic string constant for profile bus events.
 */
namespace BRITEVEX.Profile.API.Events
{
    public static class ProfileEventBusTopics
    {
        public const string Profile = "SM.Profile";
    }
}
