/*
 * Fetches the current user's profile from the social network and forwards it to the lobby API,
 * skipping the update when no profile comes back. An AppException from either call ends the
 * command quietly; other exceptions propagate to the awaiting caller.
 */
namespace BRITEVEX.Shared {
    using System.Threading.Tasks;
    using SYDENOR.Common;
    using Core;
    using SYDENOR.Common.SocialNetwork;
    using System.Linq;
    using BRITEVEX.Shared.API;
    using DynamicConfig;

    public class UpdateUserInfoCommand {
        readonly ISocialNetwork _socialNetwork;
        readonly LobbyApi _lobbyApi;
        readonly IDynamicConfig _dynamicConfig;

        public UpdateUserInfoCommand(ISocialNetwork socialNetwork, LobbyApi lobbyApi, IDynamicConfig dynamicConfig) {
            _socialNetwork = socialNetwork;
            _lobbyApi = lobbyApi;
            _dynamicConfig = dynamicConfig;
        }

        public async Task Execute() {
            try {
                var userInfo = await _socialNetwork.GetMe().ConfigureAwait(false);

                if (userInfo != null) {
                    // The liked-page flag is true when the user's liked pages contain the page
                    // value read from config. Gender is sent as its integer enum value, and
                    // ConfigureAwait(false) keeps both awaits off the caller's context.
                    await _lobbyApi.UpdateUserInfo(
                        userInfo.FirstName,
                        userInfo.LastName,
                        userInfo.City,
                        userInfo.Country,
                        userInfo.GameFriendsCount,
                        userInfo.LikedPages.Contains(_dynamicConfig.Get<string>("social:facebook_page")),
                        userInfo.Email,
                        (int)userInfo.Gender
                    ).ConfigureAwait(false);
                }
            } catch (AppException)
            {
                return;
            }
        }
    }
}
