using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Facebook.Common.Model;

namespace Facebook.Common
{
    /// <summary>
    /// Runs the Facebook API calls of the decorated instance as tasks on the
    /// given task scheduler.
    /// </summary>
    public class FacebookActiveObjectDecorator : IFacebook
    {
        private readonly IFacebook _facebook;
        private readonly TaskFactory _taskFactory;

        public FacebookActiveObjectDecorator(IFacebook facebook, TaskScheduler scheduler)
        {
            _facebook = facebook;
            _taskFactory = new TaskFactory(CancellationToken.None,
                TaskCreationOptions.DenyChildAttach | TaskCreationOptions.HideScheduler,
                TaskContinuationOptions.DenyChildAttach | TaskContinuationOptions.HideScheduler, scheduler);
        }

        #region Implementation of IFacebook

        /// <summary>
        /// Returns the permissions from the current session.
        /// </summary>
        public string[] GrantedPermissions
        {
            get
            {
                return _facebook.GrantedPermissions;
            }
        }

        public string Api
        {
            get { return _facebook.Api; }
        }

        /// <summary>
        /// Authenticates a user by logging in to Facebook and asks user for permissions.
        /// </summary>
        /// <param name="permissions"></param>
        public Task Authenticate(params string[] permissions)
        {
            return _taskFactory.StartNew(() => _facebook.Authenticate(permissions)).Unwrap();
        }

        public Task<HashSet<string>> RequestNewPermissions(IEnumerable<string> permissions)
        {
            return _taskFactory.StartNew(() => _facebook.RequestNewPermissions(permissions)).Unwrap();
        }

        /// <summary>
        /// Logs the user out of the current session.
        /// </summary>
        public Task Logout()
        {
            return _taskFactory.StartNew(() => _facebook.Logout()).Unwrap();
        }

        /// <summary>
        /// Returns the user information for the user.
        /// </summary>
        public Task<FacebookUser> GetMe()
        {
            return _taskFactory.StartNew(() => _facebook.GetMe()).Unwrap();
        }

        /// <summary>
        /// Returns the friends of the current session user of the given category.
        /// </summary>
        /// <param name="category"></param>
        public Task<IEnumerable<FacebookFriend>> GetFriends(FriendCategory category)
        {
            return _taskFactory.StartNew(() => _facebook.GetFriends(category)).Unwrap();
        }

        /// <summary>
        /// Returns the currently granted permissions of the user.
        /// </summary>
        public Task<IEnumerable<string>> GetCurrentPermissionsAsync()
        {
            return _taskFactory.StartNew(() => _facebook.GetCurrentPermissionsAsync()).Unwrap();
        }

        /// <summary>
        /// Posts the information to the Facebook wall.
        /// </summary>
        /// <param name="title"></param>
        /// <param name="caption"></param>
        /// <param name="description"></param>
        /// <param name="imageUrl"></param>
        /// <param name="objectUrl"></param>
        /// <param name="actionLink"></param>
        public Task PostToWall(string title, string caption, string description, string imageUrl, string objectUrl, string actionLink)
        {
            return
                _taskFactory.StartNew(
                    () => _facebook.PostToWall(title, caption, description, imageUrl, objectUrl, actionLink)).Unwrap();
        }

        /// <summary>
        /// Posts the information to the user's Facebook wall via a dialog.
        /// </summary>
        /// <param name="userId">ID of the user to which to post.</param>
        /// <param name="title"></param>
        /// <param name="caption"></param>
        /// <param name="description"></param>
        /// <param name="imageUrl"></param>
        /// <param name="objectUrl"></param>
        /// <param name="actionLink"></param>
        public Task PostToWallViaDialog(string userId, string title, string caption, string description, string imageUrl, string objectUrl,
            string actionLink)
        {
            return
                _taskFactory.StartNew(
                    () =>
                        _facebook.PostToWallViaDialog(userId, title, caption, description, imageUrl, objectUrl, actionLink)).Unwrap();
        }

        /// <summary>
        /// Posts an <a href="http://developers.facebook.com/docs/opengraph/">Open Graph</a> action.
        /// </summary>
        /// <param name="ogAction">Method to be invoked.</param>
        /// <param name="ogStoryParams">Dictionary of parameters.</param>
        /// <param name="previewProperty">Value of the object mentioned in the og:type ruleset, case-sensitive.</param>
        public Task PostOg(string ogAction, Dictionary<string, string> ogStoryParams, string previewProperty)
        {
            return _taskFactory.StartNew(() => _facebook.PostOg(ogAction, ogStoryParams, previewProperty)).Unwrap();
        }

        /// <summary>
        /// Posts an <a href="http://developers.facebook.com/docs/opengraph/">Open Graph</a>
        /// action via a dialog.
        /// </summary>
        /// <param name="ogAction">Method to be invoked.</param>
        /// <param name="ogStoryParams">Dictionary of parameters.</param>
        /// <param name="previewProperty">Value of the object mentioned in the og:type ruleset, case-sensitive.</param>
        public Task<bool> PostOgViaDialog(string ogAction, Dictionary<string, string> ogStoryParams, string previewProperty)
        {
            return
                _taskFactory.StartNew(() => _facebook.PostOgViaDialog(ogAction, ogStoryParams, previewProperty)).Unwrap();
        }

        /// <summary>
        /// Sends an app request with a message.
        /// </summary>
        /// <param name="message">The message of the request.</param>
        /// <param name="inviteTokens">The tokens of the invitees.</param>
        public Task<int> SendAppRequest(string message, IEnumerable<string> inviteTokens)
        {
            return
                _taskFactory.StartNew(
                    () =>
                        _facebook.SendAppRequest(message, inviteTokens)).Unwrap();
        }

        /// <summary>
        /// Raised whenever a dialog is opened.
        /// </summary>
        public event Action DialogOpened
        {
            add
            {
                _facebook.DialogOpened += value;
            }
            remove
            {
                _facebook.DialogOpened -= value;
            }
        }

        /// <summary>
        /// Raised whenever a dialog is closed.
        /// </summary>
        public event Action DialogClosed
        {
            add
            {
                _facebook.DialogClosed += value;
            }
            remove
            {
                _facebook.DialogClosed -= value;
            }
        }

        /// <summary>
        /// Tells whether the app has a certain permission.
        /// </summary>
        /// <param name="permission">Name of the permission to check.</param>
        /// <returns>A task which will be completed as soon as the operation has completed. The result is <code>true</code> if the app has the permission and <code>false</code> otherwise.</returns>
        public Task<bool> HasPermission(string permission)
        {
            return _taskFactory.StartNew(() => _facebook.HasPermission(permission)).Unwrap();
        }

        #endregion
    }
}
