using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Facebook.Common.Model;

namespace Facebook.Common
{
    public interface IFacebook
    {
        /// <summary>
        /// A set of granted permissions.
        /// </summary>
        string[] GrantedPermissions { get; }

        /// <summary>
        /// Returns the (versioned) graph api uri
        /// </summary>
        string Api { get; }

        /// <summary>
        /// Opens an eMbedded browser.
        /// </summary>
        Task Authenticate(params string[] permissions);

        Task<HashSet<string>> RequestNewPermissions(IEnumerable<string> permissions);

        /// <summary>
        /// Log the user out
        /// </summary>
        Task Logout();

        /// <summary>
        /// Retrieves the currently logged in user.
        /// </summary>
        Task<FacebookUser> GetMe();

        /// <summary>
        /// Get a list of facebook friends.
        /// </summary>
        Task<IEnumerable<FacebookFriend>> GetFriends(FriendCategory category);

        /// <summary>
        /// Gets the granted permissions
        /// </summary>
        Task<IEnumerable<string>> GetCurrentPermissionsAsync();

        /// <summary>
        /// Posts content to the wall.
        /// This method required you to have granted the publish_actions permission.
        /// </summary>
        /// <param name="title">The title of the story.</param>
        /// <param name="caption">The subtitle of the story.</param>
        /// <param name="description">The description of the story.</param>
        /// <param name="imageUrl">The image that will appear with the story.</param>
        /// <param name="objectUrl">A link to the page's open graph meta tags</param>
        /// <param name="actionLink">A link to inside your game.</param>
        Task PostToWall(string title, string caption, string description, string imageUrl, string objectUrl, string actionLink);
        Task PostToWallViaDialog(string userId, string title, string caption, string description, string imageUrl, string objectUrl, string actionLink);

        Task PostOg(string ogAction, Dictionary<string, string> ogStoryParams, string previewProperty);
        Task<bool> PostOgViaDialog(string ogAction, Dictionary<string, string> ogStoryParams, string previewProperty);

        Task<int> SendAppRequest(string message, IEnumerable<string> inviteTokens);

        event Action DialogOpened;
        event Action DialogClosed;

        Task<bool> HasPermission(string permission);
    }
}
