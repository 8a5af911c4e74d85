using BRITEVEX.Contracts.SocialNetwork;

namespace BRITEVEX.Shared.Common.Model
{
    public static class GameSessionProfileExtensions
    {
        /// <summary>
        /// Whether the social user <paramref name="snId"/> is the player logged in (the older GameSession's form of
        /// GameSessionExtensions.IsMe): a social profile is on and the server session is of that user.
        /// </summary>
        public static bool IsMe(this ISocialNetworkProfileProvider profileProvider, GameSession gameSession, string snId)
        {
            return profileProvider.NetworkProfile != null && gameSession != null && gameSession.Session != null &&
                   snId == gameSession.Session.UserSnId;
        }
    }
}
