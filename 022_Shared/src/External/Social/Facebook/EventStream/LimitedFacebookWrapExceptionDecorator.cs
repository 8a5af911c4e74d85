/*
 * Applies the same exception mapping and retry scheme as FacebookWrapExceptionDecorator, but over
 * the smaller ILimitedFacebook surface. Async calls run through WrapException and
 * WrapExceptionInternal: NoResponseException is retried up to the attempt count, and Facebook
 * failures become SocialNetworkException after aggregator notification and an error event. Events,
 * Api, UpdateDataProcessingOptions and GetAuthenticatedUserPictureUri are forwarded without
 * mapping.
 */
using System;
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
using NoResponseException = SYDENOR.Common.Network.NoResponseException;
using Unit = Evtero.Unit;

namespace BRITEVEX.Social.Facebook
{
    /// <summary>
    /// Facebook wrapper that handles exceptions
    /// </summary>
    public class LimitedFacebookWrapExceptionDecorator : ILimitedFacebook
    {
        /// <summary>
        /// These constants are attempt counts: one attempt for SingleRetry and two for FewRetries.
        /// </summary>
        private const int SingleRetry = 1;
        private const int FewRetries = 2;

        private readonly ILimitedFacebook _facebook;

        private readonly IEventStreaming                _eventStreaming;
        private readonly ISocialNetworkEventAggregator  _eventAggregator;

        private readonly bool   _disableFriendsFunctionality;

        public LimitedFacebookWrapExceptionDecorator(ILimitedFacebook          facebook,
                                                     IDynamicConfig            dynamicConfig,
                                                     IEventStreaming           eventStreaming,
                                                     ISocialNetworkEventAggregator eventAggregator)

        {
            _facebook       = facebook;
            _eventStreaming = eventStreaming;
            _eventAggregator = eventAggregator;

            _disableFriendsFunctionality = dynamicConfig.Get<bool>("facebook:disable_friends_functionality");
        }

        #region IFacebook Implementation

        /// <summary>
        /// Subscriptions are stored directly on the wrapped ILimitedFacebook.
        /// </summary>
        public event Func<Task> DialogOpened
        {
            add { _facebook.DialogOpened  += value; }
            remove { _facebook.DialogOpened  -= value; }
        }

        public event Func<Task> DialogClosed
        {
            add { _facebook.DialogClosed  += value; }
            remove { _facebook.DialogClosed  -= value; }
        }

        public string Api
        {
            get { return _facebook.Api; }
        }

        public Task<FacebookUser> Authenticate(string[] permissions = null, bool ignoreCachedToken = false)
        {
            return WrapException(() => _facebook.Authenticate(null, ignoreCachedToken), "login screen", FewRetries);
        }

        /// <summary>
        /// This call is forwarded without WrapException, so its exceptions are not mapped.
        /// </summary>
        public void UpdateDataProcessingOptions(DataProcessingOptions options)
        {
            _facebook.UpdateDataProcessingOptions(options);
        }

        public Task Logout()
        {
            return WrapException(() => _facebook.Logout(), "logout", FewRetries);
        }

        public Task<FacebookUser> GetMe(string[] userFields = null)
        {
            // "user_info" and "login screen" are mandatory sources, so a no-internet failure in
            // these calls raises SocialNetworkLoginException and is not retried.
            return WrapException(() => _facebook.GetMe(userFields), "user_info", FewRetries);
        }

        public Task<System.Collections.Generic.IEnumerable<FacebookFriend>> GetInvitableFriends(System.Collections.Generic.IEnumerable<string> excludedIds)
        {
            return System.Threading.Tasks.Task.FromResult(
                System.Linq.Enumerable.Empty<FacebookFriend>());
        }

        /// <summary>
        /// This call makes a single attempt; a lost connection surfaces at once as
        /// NoResponseException.
        /// </summary>
        public Task<string> FetchDeferredAppLinkData()
        {
            return WrapException(() => _facebook.FetchDeferredAppLinkData(), "apprequests", SingleRetry);
        }
        //https://developers.facebook.com/docs/graph-api/reference/user/picture
        public string GetAuthenticatedUserPictureUri(string userId, int width, int height)
        {
            return _facebook.GetAuthenticatedUserPictureUri(userId, width, height);
        }

        #endregion

        private static readonly XLog.Logger Log = LogManager.Default.GetLogger($"{nameof(LimitedFacebookWrapExceptionDecorator)}");
        
        /// <summary>
        /// Exact, case-sensitive labels whose no-internet failure turns into
        /// SocialNetworkLoginException instead of a retryable NoResponseException.
        /// </summary>
        private readonly string[] _mandatoryCallSources = { "login screen", "user_info" };

        /// <summary>
        /// Example with FewRetries: the first NoResponseException sets trialNo to 1, logs and loops
        /// immediately; the second sets it to 2 and is rethrown. Other exceptions leave on the
        /// first attempt.
        /// </summary>
        private async Task<T> WrapException<T>(Func<Task<T>> taskFunc, string source, int maxNumOfRetries)
        {
            if(maxNumOfRetries == SingleRetry)
            {
               return await WrapExceptionInternal(taskFunc, source);
            }

            int trialNo = 0;

            while (true)
            {
                try
                {
                    trialNo++;
                    return await WrapExceptionInternal(taskFunc, source);
                }
                catch (NoResponseException ex)
                {
                    if (trialNo == maxNumOfRetries)
                    {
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
        /// Exceptions that are neither FacebookNoInternetException nor FacebookException pass
        /// through unchanged.
        /// </summary>
        private async Task<T> WrapExceptionInternal<T>(Func<Task<T>> taskFunc, string source)
        {
            try
            {
                return await taskFunc();
            }
            catch (FacebookNoInternetException fbex)
            {
                if(_mandatoryCallSources.Contains(source))
                {
                    throw new SocialNetworkLoginException(fbex);
                }

                Log.Info("FacebookNoInternetException passed! Source = " + source, fbex);
                throw new NoResponseException(fbex.Message, fbex);
            }
            catch (FacebookException fbException)
            {
                Log.Error(LogCategory.Social | LogCategory.Network, "Facebook call failed", fbException);

                // The mapped type drives the aggregator event, the error event's error_code and
                // the SocialErrorType carried by the thrown exception.
                var errorType = GetErrorTypeFromException(fbException);

                // Only NoAuth and UserChanged notify the aggregator; every FacebookException is
                // still logged, streamed and rethrown.
                if (errorType == NoAuth)
                {
                    _eventAggregator.UserUnauthorized.Raise();
                }
                else if (errorType == UserChanged)
                {
                    _eventAggregator.UserChanged.Raise();
                }

                _eventStreaming.SendEvent(
                    new FacebookInternalErrorEvent(errorType.ToString(), fbException.ToString(), source, string.Empty)
                );

                throw new SocialNetworkException("Social network call failed", fbException, errorType);
            }
        }

        /// <summary>
        /// The first matching case wins, and unlisted FacebookException types map to Unknown.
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
        /// Wraps a void-like Task as Task&lt;Unit&gt; so it shares the generic retry and mapping
        /// path.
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
