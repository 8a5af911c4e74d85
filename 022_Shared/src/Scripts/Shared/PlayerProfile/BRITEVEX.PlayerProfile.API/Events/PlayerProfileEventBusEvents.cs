/*
 * Event name constants for the player profile bus; each string equals the name of its constant.
 */
namespace BRITEVEX.PlayerProfile.API.Events
{
    public static class PlayerProfileEventBusEvents
    {
        public const string OpenPlayerProfile = "OpenPlayerProfile";

        /// <summary>
        /// The three arena icon events cover a request, a ready notice and a disposing notice.
        /// </summary>
        public const string PlayerProfileArenaIconReady = "PlayerProfileArenaIconReady";
        public const string PlayerProfileArenaIconRequest = "PlayerProfileArenaIconRequest";
        public const string PlayerProfileArenaIconDisposing = "PlayerProfileArenaIconDisposing";

        public const string OpenInnerCircleBenefits = "OpenInnerCircleBenefits";
    }
}
