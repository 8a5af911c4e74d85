using System.Threading.Tasks;
using BRITEVEX.InApp.API.Model;

namespace BRITEVEX.Shared.API
{
    /// <summary>
    /// The in-app requests by the InApp module's event type (BRITEVEX.InApp.API.Model.InAppEventType, which
    /// InAppApiService's callers pass): the lobby's own InAppEventType has the same server ids (0-5, 18, 19) and the
    /// module's further events (20 and up) go to the server by their id.
    /// </summary>
    public static class LobbyApiInAppEventExtensions
    {
        public static Task<UserMessageModel[]> GetUserMessages(this ILobbyApi lobbyApi,
            BRITEVEX.InApp.API.Model.InAppEventType inAppEventType, string eventValue)
        {
            return lobbyApi.GetUserMessages((BRITEVEX.Shared.API.InAppEventType)(int)inAppEventType, eventValue);
        }
    }
}
