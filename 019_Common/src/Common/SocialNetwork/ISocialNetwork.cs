/*
 * Defines a social network account: authenticate and log out, read the user's profile and friends,
 * build avatar URIs, invite friends, post to the wall or as an open-graph action, and request or
 * check permissions. SocialNetworkPermission names the values accepted by AquirePermission and
 * HasPermission, and SocialErrorType lists failure kinds.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using BRITEVEX.Shared.Logging;

namespace SYDENOR.Common.SocialNetwork
{
    public enum SocialNetworkPermission
    {
        Email,
        Friends,
        Sharing,
        Publish = Sharing,
        PostInFeed = Sharing,
        Publishing = Sharing,
        user_friends = Friends,
        ReadFriendsList = Friends,
        // value chosen
        UserLikes = 3,
    }

    public enum SocialErrorType
    {
        /// <summary>
        /// Most likely user clicked 'Cancel' on popup
        /// </summary>
        Cancelled,

        /// <summary>
        /// User rejected access to requested permissions
        /// </summary>
        NoPermission,

        /// <summary>
        /// User couldn't auth
        /// </summary>
        NoAuth,

        /// <summary>
        /// For all other errors
        /// </summary>
        Unknown,
        /// <summary>
        /// UserChanged through ConnectionRequired take the values 4 to 7, after Unknown. The names
        /// below are aliases of Cancelled, NoPermission and NoAuth.
        /// </summary>
        UserChanged,
        LoginFail,
        DialogUnavailable,
        ConnectionRequired,
        UserCanceled = Cancelled,
        OperationCancelled = Cancelled,
        AuthDisabled = NoPermission,
        AuthenticationCanceled = Cancelled,
        AuthorizationFailed = NoAuth,
    }

    public interface ISocialNetwork
    {
        Task AuthenticateAsync();
        Task LogoutAsync();
		Task<IReadOnlyList<SocialNetworkFriend>> GetFriends(SocialNetworkFriend.Kind kind);
		Task<SocialNetworkUserInfo> GetMe();
		UserAvatarUriDelegate GetUserAvatarUriDelegate { get; }
		string[] GrantedPermissions { get; }
        string Api { get; }
        Task<int> InviteFriendsAsync(string message, IEnumerable<string> requestTokens);
        Task PostToWall(PostToWallMessage message, bool forcePermissionlessMode);
        /// <summary>
        /// forcePermissionlessMode defaults to false here, whereas PostToWall requires it.
        /// </summary>
        Task<bool> PostOg(string ogAction, Dictionary<string, string> ogObject, string previewParam, bool forcePermissionlessMode = false);
        /// <summary>
        /// Accepts any number of permissions through params in one request.
        /// </summary>
        Task<bool> AquirePermission(string source, params SocialNetworkPermission[] permission);
        Task<bool> HasPermission(SocialNetworkPermission permission);
    }
}
