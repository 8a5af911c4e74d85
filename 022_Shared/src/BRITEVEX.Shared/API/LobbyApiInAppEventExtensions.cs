/*
 * Accepts the InApp model's event type and converts it to the shared InAppEventType by integer
 * value, so the two enums must use the same numbering.
 */
using System.Threading.Tasks;
using BRITEVEX.InApp.API.Model;

namespace BRITEVEX.Shared.API
{
    public static class LobbyApiInAppEventExtensions
    {
        public static Task<UserMessageModel[]> GetUserMessages(this ILobbyApi lobbyApi,
            BRITEVEX.InApp.API.Model.InAppEventType inAppEventType, string eventValue)
        {
            return lobbyApi.GetUserMessages((BRITEVEX.Shared.API.InAppEventType)(int)inAppEventType, eventValue);
        }
    }
}
