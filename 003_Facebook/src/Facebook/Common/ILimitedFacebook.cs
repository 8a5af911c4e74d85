/*
 * Contract for a Facebook client: login with optional permissions and cache bypass, logout,
 * profile fetch, deferred app link data, picture URIs, data processing settings, and async events
 * raised when a dialog opens or closes.
 */
using System;
using System.Threading.Tasks;
using Facebook.Common.Model;

namespace Facebook.Common
{
    public interface ILimitedFacebook
    {
        event Func<Task> DialogOpened;
        event Func<Task> DialogClosed;

        string Api { get; }

        Task<FacebookUser> Authenticate(string[] permissions = null, bool ignoreCachedToken = false);

        void UpdateDataProcessingOptions(DataProcessingOptions options);

        Task Logout();

        Task<FacebookUser> GetMe(string[] userFields = null);

        Task<string> FetchDeferredAppLinkData();

        string GetAuthenticatedUserPictureUri(string userId, int width, int height);
    }
}
