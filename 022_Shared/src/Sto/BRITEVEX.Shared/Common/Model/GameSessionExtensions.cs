/*
 * Returns true only when a social network profile is loaded and snId equals the session's
 * UserSnId, compared as ordinal strings.
 */
using BRITEVEX.Contracts.Session;
using BRITEVEX.Contracts.SocialNetwork;
using BRITEVEX.TextResources;

namespace BRITEVEX.Shared.Common.Model {

public static class GameSessionExtensions {
    public static bool IsMe(this ISocialNetworkProfileProvider profileProvider, IGameSession gameSession, string snId) {
        return profileProvider.NetworkProfile != null && snId == gameSession.UserSnId;
    }
}

}
