using System;
using System.Threading.Tasks;
using Facebook.Common.Model;

namespace Facebook.Common
{
    /// <summary>
    /// Facebook with limited login: sign-in, the signed-in user, deferred app links and pictures, without the Graph
    /// friends, sharing and requests of the full IFacebook (LimitedFacebookWrapExceptionDecorator wraps one).
    /// </summary>
    public interface ILimitedFacebook
    {
        event Func<Task> DialogOpened;
        event Func<Task> DialogClosed;

        /// <summary>The (versioned) graph api uri.</summary>
        string Api { get; }

        /// <summary>Signs the user in (or takes the cached token unless told to ignore it) and returns them.</summary>
        Task<FacebookUser> Authenticate(string[] permissions = null, bool ignoreCachedToken = false);

        void UpdateDataProcessingOptions(DataProcessingOptions options);

        Task Logout();

        /// <summary>The signed-in user, with the given fields.</summary>
        Task<FacebookUser> GetMe(string[] userFields = null);

        /// <summary>The app link data of a deferred deep link that installed the app, or null.</summary>
        Task<string> FetchDeferredAppLinkData();

        string GetAuthenticatedUserPictureUri(string userId, int width, int height);
    }
}
