/*
 * Single topic string constant for player profile events.
 */
namespace BRITEVEX.PlayerProfile.API.Events
{
    public static class PlayerProfileEventBusTopics
    {
        public const string PlayerProfile = "SM.PlayerProfile";
    }
}
