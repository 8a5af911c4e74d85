/*
 * Wraps another IFacebook and forwards every call to it, adding one behaviour: when a wrapped
 * asynchronous call fails with FacebookUnauthorizedCallException, the facade logs the inner
 * instance out and throws a new exception of that type. The asynchronous methods go through the
 * shared Execute helper. Methods without a result return Unit.Nothing so they fit its generic
 * signature. Properties and events are forwarded directly, without that handling.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Facebook.Common.Exceptions;
using Facebook.Common.Model;

namespace Facebook.Common
{
    /// <summary>
    /// Decorator based FacebookFacade.
    /// Logs out and rethrows if a call to Facebook API failed because of closed session.
    /// </summary>
    public class FacebookFacade : IFacebook
    {
        /// <summary>
        /// The wrapped instance that does the real work; every member delegates to it.
        /// </summary>
        private readonly IFacebook _facebook;

        public FacebookFacade(IFacebook facebook)
        {
            _facebook = facebook;
        }

        /// <summary>
        /// Read straight through, so a failure here does not trigger the logout handling.
        /// </summary>
        public string[] GrantedPermissions
        {
            get { return _facebook.GrantedPermissions; }
        }

        public string Api
        {
            get { return _facebook.Api; }
        }

        public async Task Authenticate(params string[] permissions)
        {
            await Execute(async () =>
            {
                await _facebook.Authenticate(permissions);

                // Unit.Nothing lets a result-less call use Execute<T>, which needs a value to
                // return.
                return Unit.Nothing;
            });
        }

        public async Task<HashSet<string>> RequestNewPermissions(IEnumerable<string> permissions)
        {
            return await Execute(() => _facebook.RequestNewPermissions(permissions));
        }

        public event Action DialogOpened
        {
            // Handlers are attached to the wrapped instance itself, so it raises them directly and
            // the facade adds no handling.
            add { _facebook.DialogOpened += value; }
            remove { _facebook.DialogOpened -= value; }
        }

        public event Action DialogClosed
        {
            add { _facebook.DialogClosed += value; }
            remove { _facebook.DialogClosed -= value; }
        }

        public async Task Logout()
        {
            // Logout also goes through Execute, so if the inner Logout throws an unauthorized
            // exception, Logout is called a second time before the new exception is thrown.
            await Execute(InternalLogout);
        }

        public Task<bool> HasPermission(string permission)
        {
            return Execute(() => _facebook.HasPermission(permission));
        }

        public async Task<FacebookUser> GetMe()
        {
            return await Execute(InternalGetMe);
        }

        public async Task<IEnumerable<FacebookFriend>> GetFriends(FriendCategory category)
        {
            return await Execute(() => _facebook.GetFriends(category));
        }

        public async Task<IEnumerable<string>> GetCurrentPermissionsAsync()
        {
            return await Execute(InternalGetCurrentPermissions);
        }

        public async Task PostToWall(string title, string caption, string description, string imageUrl, string objectUrl, string actionLink)
        {
            await Execute(async () =>
            {
                await _facebook.PostToWall(title, caption, description, imageUrl, objectUrl, actionLink);

                return Unit.Nothing;
            });
        }

        public async Task PostToWallViaDialog(string userId, string title, string caption, string description, string imageUrl, string objectUrl, string actionLink)
        {
            await Execute(async () =>
            {
                await _facebook.PostToWallViaDialog(userId, title, caption, description, imageUrl, objectUrl, actionLink);

                return Unit.Nothing;
            });
        }

        public async Task PostOg(string ogAction, Dictionary<string, string> ogStoryParams, string previewProperty)
        {
            await Execute(async () =>
            {
                await _facebook.PostOg(ogAction, ogStoryParams, previewProperty);

                return Unit.Nothing;
            });
        }

        public async Task<bool> PostOgViaDialog(string ogAction, Dictionary<string, string> ogStoryParams, string previewProperty)
        {
            return await Execute(async () => await _facebook.PostOgViaDialog(ogAction, ogStoryParams, previewProperty));
        }

        public async Task<int> SendAppRequest(string message, IEnumerable<string> inviteTokens)
        {
            return await Execute(() => _facebook.SendAppRequest(message, inviteTokens));
        }

        /// <summary>
        /// Runs func and returns its result. Only FacebookUnauthorizedCallException is caught; any
        /// other exception passes to the caller unchanged, with no logout.
        /// </summary>
        private async Task<T> Execute<T>(Func<Task<T>> func)
        {
            try
            {
                return await func();
            }
            catch (FacebookUnauthorizedCallException)
            {
            }

            // Reached only after the catch, because a successful call has already returned.
            await _facebook.Logout();

            // A new instance is thrown, so any details carried by the caught exception do not
            // reach the caller.
            throw new FacebookUnauthorizedCallException();
        }

        private async Task<Unit> InternalLogout()
        {
            await _facebook.Logout();

            return Unit.Nothing;
        }

        /// <summary>
        /// Passes the inner task back unchanged; Execute awaits it, so failures still reach its
        /// catch.
        /// </summary>
        private Task<FacebookUser> InternalGetMe()
        {
            return _facebook.GetMe();
        }

        private Task<IEnumerable<string>> InternalGetCurrentPermissions()
        {
            return _facebook.GetCurrentPermissionsAsync();
        }
    }
}
