/*
 * Decorates an IFacebook so that its async calls fail with social-network exceptions instead of
 * Facebook ones, with a bounded retry when the connection is lost. Most calls go through
 * WrapException, which chooses between one attempt and a retry loop. Each attempt runs in
 * WrapExceptionInternal, which maps Facebook failures, raises aggregator events for lost
 * authorization or a changed user, and streams an error event. Events, properties and a few calls
 * go straight to the wrapped instance without mapping. A config flag, read once in the
 * constructor, can make GetFriends return nothing.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Core;
using DynamicConfig;
using EventStreaming;
using Facebook.Common;
using Facebook.Common.Exceptions;
using Facebook.Common.Model;
using Evtero;
using SYDENOR.Common.Logging;
using SYDENOR.Common.SocialNetwork;
using SYDENOR.Common.Utils;
using BRITEVEX.Social.Facebook.Events;
using XLog;

using static SYDENOR.Common.SocialNetwork.SocialErrorType;

namespace BRITEVEX.Social.Facebook
{
    /// <summary>
    /// Facebook wrapper that handles exceptions
    /// </summary>
    public class FacebookWrapExceptionDecorator : IFacebook
    {
        /// <summary>
        /// These values count attempts, not repeats: SingleRetry means one attempt and FewRetries
        /// means two, as traced in WrapException.
        /// </summary>
        private const int SingleRetry = 1;
        private const int FewRetries = 2;

        private readonly IFacebook _facebook;

        private readonly IEventStreaming                _eventStreaming;
        private readonly ISocialNetworkEventAggregator  _eventAggregator;

        /// <summary>
        /// Read once at construction, so a later change to the config value does not affect an
        /// existing instance.
        /// </summary>
        private readonly bool   _disableFriendsFunctionality;

        public FacebookWrapExceptionDecorator(IFacebook                facebook,
                                              IDynamicConfig           dynamicConfig,
                                              IEventStreaming          eventStreaming,
                                              ISocialNetworkEventAggregator eventAggregator)

        {
            _facebook       = facebook;
            _eventStreaming = eventStreaming;
            _eventAggregator = eventAggregator;

            _disableFriendsFunctionality = dynamicConfig.Get<bool>("facebook:disable_friends_functionality");
        }

        /// <summary>
        /// The source label becomes the source field of the streamed FacebookInternalErrorEvent.
        /// The "apprequests" label is shared by several unrelated calls, so it does not identify
        /// the method on its own.
        /// </summary>
        public Task<AppRequestResult> SendAppRequest(string title, string message, AppRequestFilter filter, string data = null)
        {
            return WrapException(() => _facebook.SendAppRequest(title, message, filter, data), "apprequests", FewRetries);
        }


        #region IFacebook Implementation

        /// <summary>The dialog opening event.</summary>
        public event Func<Task> DialogOpened
        {
            // Handlers are stored on the wrapped instance, so subscribing through the decorator
            // and subscribing to the inner object reach the same event.
            add { _facebook.DialogOpened  += value; }
            remove { _facebook.DialogOpened  -= value; }
        }

        /// <summary>The dialog closing event.</summary>
        public event Func<Task> DialogClosed
        {
            add { _facebook.DialogClosed  += value; }
            remove { _facebook.DialogClosed  -= value; }
        }


        public string[] GrantedPermissions
        {
            get { return _facebook.GrantedPermissions; }
        }

        public string Api
        {
            get { return _facebook.Api; }
        }

        public DateTime TokenExpirationTime
        {
            get { return _facebook.TokenExpirationTime; }
        }

        /// <summary>
        /// "login screen" is listed in _mandatoryCallSources. A no-internet failure here therefore
        /// becomes SocialNetworkLoginException, which the retry loop does not catch, so there is a
        /// single attempt in that case.
        /// </summary>
        public Task<FacebookUser> Authenticate(string[] permissions = null, bool ignoreCachedToken = false)
        {
            return WrapException(() => _facebook.Authenticate(permissions, ignoreCachedToken), "login screen", FewRetries);
        }

        public Task<System.Collections.Generic.HashSet<string>> RequestNewPermissions(System.Collections.Generic.IEnumerable<string> permissions)
        {
            return WrapException(() => _facebook.RequestNewPermissions(permissions), "permissions", FewRetries);
        }

        /// <summary>
        /// Calls forwarded without WrapException, such as this one and GetCurrentPermissionsAsync,
        /// PostPictureToStaging, LogEvent, IsDataAccessExpired and GetAuthenticatedUserPictureUri,
        /// let inner exceptions reach the caller unmapped and stream no error event.
        /// </summary>
        public void UpdateDataProcessingOptions(DataProcessingOptions options)
        {
            _facebook.UpdateDataProcessingOptions(options);
        }

        public Task Logout()
        {
            return WrapException(() => _facebook.Logout(), "logout", FewRetries);
        }

        /// <summary>
        /// "user_info" is also a mandatory source, so lost connectivity here raises
        /// SocialNetworkLoginException instead of being retried.
        /// </summary>
        public Task<FacebookUser> GetMe(string[] userFields = null)
        {
            return WrapException(() => _facebook.GetMe(userFields), "user_info", FewRetries);
        }

        public Task<System.Collections.Generic.IEnumerable<FacebookFriend>> GetFriends()
        {
            // With the flag set, the wrapped instance is not called at all, and the caller gets an
            // already completed task holding an empty sequence.
            if (_disableFriendsFunctionality)
            {
                return System.Threading.Tasks.Task.FromResult(Enumerable.Empty<FacebookFriend>());
            }

            return WrapException(() => _facebook.GetFriends(), "friends", FewRetries);
        }

        public Task<System.Collections.Generic.IEnumerable<FacebookFriend>> GetInvitableFriends(System.Collections.Generic.IEnumerable<string> excludedIds)
        {
            return System.Threading.Tasks.Task.FromResult(
                System.Linq.Enumerable.Empty<FacebookFriend>());
        }

        public Task<System.Collections.Generic.IEnumerable<string>> GetCurrentPermissionsAsync()
        {
            return _facebook.GetCurrentPermissionsAsync();
        }

        public Task<bool> PostToWallViaDialog(string userId, string title, string caption, string description, string imageUrl, string objectUrl, string actionLink)
        {
            return WrapException(
                                 () => _facebook.PostToWallViaDialog(userId, title,
                                                                     caption, description,
                                                                     imageUrl, objectUrl,
                                                                     actionLink),
                                 "share",
                                 FewRetries);
        }

        public Task<string> PostPictureToStaging(Stream imageStream)
        {
            return _facebook.PostPictureToStaging(imageStream);
        }

        public Task<bool> PostOgViaDialog(string ogAction, System.Collections.Generic.Dictionary<string, string> ogStoryParams, string ogObject)
        {
            return WrapException(() => _facebook.PostOgViaDialog(ogAction, ogStoryParams, ogObject), "share", FewRetries);
        }

        public Task<bool> PostOgViaDialog(string ogAction, string ogUrl, string ogObject)
        {
            // Unlike the dictionary overload above, this overload passes SingleRetry, so a
            // NoResponseException surfaces after one attempt.
            return WrapException(() => _facebook.PostOgViaDialog(ogAction, ogUrl, ogObject), "share", SingleRetry);
        }

        public Task<T> PostActivity<T>(string appId, System.Collections.Generic.Dictionary<string, string> parameters)
        {
            return WrapException(() => _facebook.PostActivity<T>(appId, parameters), "apprequests", FewRetries);
        }

        public Task<AppRequestResult> SendAppRequest(string title, string message, System.Collections.Generic.IEnumerable<string> inviteTokens, string data = null)
        {
            return WrapException(() => _facebook.SendAppRequest(title, message, inviteTokens, data), "apprequests", FewRetries);
        }

        private static readonly XLog.Logger Log = LogManager.Default.GetLogger($"{nameof(FacebookWrapExceptionDecorator)}");

        public async Task<bool> HasPermission(string permission)
        {
            const int maxRetries = FewRetries;

            // WrapException turns every FacebookException into SocialNetworkException. A
            // permission check that fails on the Facebook side is therefore logged and answered
            // with false instead of thrown.
            try
            {
                return await WrapException(() => _facebook.HasPermission(permission), "permissions", maxRetries);
            }
            catch (SocialNetworkException fbException)
            {
                Log.Error("HasPermission call failed", fbException);
                return false;
            }
        }

        public Task<string> FetchDeferredAppLinkData()
        {
            return WrapException(() => _facebook.FetchDeferredAppLinkData(), "apprequests", SingleRetry);
        }

        public Task UpdateToken(string accessToken)
        {
            // The "unknown" label is what appears in the error event's source field for token
            // update failures.
            return WrapException(() => _facebook.UpdateToken(accessToken), "unknown", SingleRetry);
        }

        public void LogEvent(string                                       name,
                             System.Collections.Generic.IReadOnlyDictionary<string, string> parameters = null,
                             double                                       valueToSum = 0)
        {
            _facebook.LogEvent(name, parameters, valueToSum);
        }

        public Task ReauthorizeDataAccess()
        {
            return WrapException(() => _facebook.ReauthorizeDataAccess(), "reauthorize data access", SingleRetry);
        }

        public bool IsDataAccessExpired()
        {
            return _facebook.IsDataAccessExpired();
        }

        //https://developers.facebook.com/docs/graph-api/reference/user/picture
        public string GetAuthenticatedUserPictureUri(string userId, int width, int height, bool useUserAccessToken = false)
        {
            return _facebook.GetAuthenticatedUserPictureUri(userId, width, height, useUserAccessToken);
        }

        #endregion

        /// <summary>
        /// These are the sources whose no-internet failure becomes SocialNetworkLoginException
        /// instead of the retryable NoResponseException. Labels are matched by exact,
        /// case-sensitive string equality against the source argument.
        /// </summary>
        private readonly string[] _mandatoryCallSources = { "login screen", "user_info" };

        /// <summary>
        /// Runs taskFunc through WrapExceptionInternal and repeats it only when the failure is
        /// NoResponseException. Any other exception, including SocialNetworkException and
        /// SocialNetworkLoginException, leaves on the first attempt.
        /// </summary>
        private async Task<T> WrapException<T>(Func<Task<T>> taskFunc, string source, int maxNumOfRetries)
        {
            // With one attempt there is no loop, and a NoResponseException goes straight to the
            // caller.
            if(maxNumOfRetries == SingleRetry)
            {
               return await WrapExceptionInternal(taskFunc, source);
            }

            int trialNo = 0;

            while (true)
            {
                try
                {
                    // The counter is incremented before the attempt, so it is 1 after the first
                    // failure. Trace with FewRetries (2): the first NoResponseException logs and
                    // loops, and the second is rethrown. A result from either attempt returns at
                    // once, and there is no delay between attempts.
                    trialNo++;
                    return await WrapExceptionInternal(taskFunc, source);
                }
                catch (NoResponseException ex)
                {
                    if (trialNo == maxNumOfRetries)
                    {
                        // A bare throw keeps the original stack trace of the NoResponseException.
                        throw;
                    }
                    else
                    {
                        Log.Info(LogCategory.Social | LogCategory.Network, $"Retrying Facebook call from source '{source}'", ex);
                    }
                }
            }
        }

        /// <summary>
        /// Awaits one call and translates its failures. Exceptions that are neither
        /// FacebookNoInternetException nor FacebookException pass through unchanged.
        /// </summary>
        private async Task<T> WrapExceptionInternal<T>(Func<Task<T>> taskFunc, string source)
        {
            try
            {
                return await taskFunc();
            }
            catch (FacebookNoInternetException fbex)
            {
                // Contains here is the LINQ extension over the _mandatoryCallSources array.
                if(_mandatoryCallSources.Contains(source))
                {
                    throw new SocialNetworkLoginException(fbex);
                }

                Log.Info("FacebookNoInternetException passed! Source = " + source, fbex);
                // Rethrown as NoResponseException so the loop in WrapException can retry it; the
                // Facebook exception is kept as the inner exception.
                throw new NoResponseException(fbex.Message, fbex);
            }
            catch (FacebookException fbException)
            {
                Log.Error(LogCategory.Social | LogCategory.Network, "Facebook call failed", fbException);

                // Example: a FacebookUserCancelledException maps to Cancelled. That type raises no
                // aggregator event, but it is still logged, streamed and rethrown.
                var errorType = GetErrorTypeFromException(fbException);

                // Only NoAuth and UserChanged notify the aggregator, and this happens before the
                // error event is streamed and the exception is thrown.
                if (errorType == NoAuth)
                {
                    _eventAggregator.UserUnauthorized.Raise();
                }
                else if(errorType == UserChanged)
                {
                    _eventAggregator.UserChanged.Raise();
                }

                // The error_code field carries the enum name, for example "NoAuth". The request
                // field is always empty from this decorator.
                _eventStreaming.SendEvent(
                    new FacebookInternalErrorEvent(errorType.ToString(), fbException.ToString(), source, string.Empty)
                );

                // The mapped SocialErrorType travels with the exception, so callers can branch on
                // it without seeing Facebook types.
                throw new SocialNetworkException("Social network call failed", fbException, errorType);
            }
        }

        /// <summary>
        /// Picks the SocialErrorType from the runtime type of the exception. The switch takes the
        /// first matching case, so case order matters if these exception types inherit from one
        /// another. Any other FacebookException maps to Unknown.
        /// </summary>
        private static SocialErrorType GetErrorTypeFromException(FacebookException facebookException)
        {
            switch (facebookException)
            {
                case FacebookNoPermissionException _:
                    return NoPermission;
                case FacebookUserChangedException _:
                    return UserChanged;
                case FacebookUnauthorizedCallException _:
                    return NoAuth;
                case FacebookUserCancelledException _:
                    return Cancelled;
                default:
                    return Unknown;
            }
        }

        /// <summary>
        /// Adapts a Task-returning call to Task&lt;Unit&gt; by returning Unit.Nothing, so void-like
        /// calls share the same retry and mapping path. The resulting Task&lt;Unit&gt; is returned
        /// as a plain Task.
        /// </summary>
        private Task WrapException(Func<Task> taskFunc, string source, int maxNumOfRetries)
        {
            return WrapException(async () =>
                                       {
                                           await taskFunc();
                                           return Unit.Nothing;
                                       }, 
                                 source, 
                                 maxNumOfRetries);
        }
    }
}
