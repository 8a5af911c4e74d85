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
        // The publish permission as the gift-sharing and login code names it.
        Publish = Sharing,
        // The end-of-freespins sharing's name for it.
        PostInFeed = Sharing,
        // The arena's BottomPanelPromotionController's name for it.
        Publishing = Sharing,
        // Facebook's own name of the friends permission (level-up friend requests)
        user_friends = Friends,
        // MiniGame37's players provider's name for it.
        ReadFriendsList = Friends,
        // the likes read permission the friend-permission controller asks for (value chosen: no file of the sources gives it)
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
        UserChanged,
        LoginFail,
        // The share dialog could not be shown (GiftSharingManager then posts through the feed dialog).
        DialogUnavailable,
        // The network's login needs an internet connection the device does not have (the newer login then tells the
        // player to connect rather than that the login failed).
        ConnectionRequired,
        // The newer login's name for the player's cancel.
        UserCanceled = Cancelled,
        // The cancel as FriendsPickerProcessingControllerBase names it.
        OperationCancelled = Cancelled,
        // The friends list's name for a refused friends permission (FriendsPopupController then shows its no-permission mode).
        AuthDisabled = NoPermission,
        // The relogin's names (ReloginExecutor stops relogging into the network after them): the player cancelled the
        // login, and the player could not be authorized.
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
        Task<bool> PostOg(string ogAction, Dictionary<string, string> ogObject, string previewParam, bool forcePermissionlessMode = false);
        Task<bool> AquirePermission(string source, params SocialNetworkPermission[] permission);
        Task<bool> HasPermission(SocialNetworkPermission permission);
    }
}
