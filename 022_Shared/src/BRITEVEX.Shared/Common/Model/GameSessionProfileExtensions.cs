/*
 * Identity check for social profiles. It returns true only when a network profile is loaded, the
 * game session and its server session exist, and the id equals the session's UserSnId under string
 * ==, which is case-sensitive and treats two nulls as equal.
 */
using BRITEVEX.Contracts.SocialNetwork;

namespace BRITEVEX.Shared.Common.Model
{
    public static class GameSessionProfileExtensions
    {
        public static bool IsMe(this ISocialNetworkProfileProvider profileProvider, GameSession gameSession, string snId)
        {
            return profileProvider.NetworkProfile != null && gameSession != null && gameSession.Session != null &&
                   snId == gameSession.Session.UserSnId;
        }
    }
}
