using System;
using System.Threading.Tasks;
using BRITEVEX.Shared.Logging;

namespace BRITEVEX.Shared.Deeplinking
{
    /// <summary>
    /// The deferred deep link of a first launch (LegacyLoginController): the link the social network kept for this install
    /// before the app was first opened. Its data, once checked to be a link, is handled as a link the app was opened with.
    /// </summary>
    public partial class DeeplinkingService
    {
        private readonly global::SocialNetwork.ISocialNetwork _socialNetwork;

        // The container's form where the newer social network is registered (it keeps the deferred link).
        public DeeplinkingService(RootEventAggregator rootEventAggregator, global::SocialNetwork.ISocialNetwork socialNetwork)
            : this(rootEventAggregator)
        {
            _socialNetwork = socialNetwork;
        }

        // The deferred link as the network gives it; empty when there is none (or no network to ask).
        public async Task<string> GetDeferredLinkData()
        {
            if (_socialNetwork == null)
                return string.Empty;

            return await _socialNetwork.GetDeferredAppLinkAsync() ?? string.Empty;
        }

        // A deferred link's data that is an absolute link is taken as the link the app was opened with; anything else
        // (nothing kept, or not a link) is left.
        public void ValidateDeeplinkingPostbackData(string postbackDataRaw)
        {
            if (string.IsNullOrWhiteSpace(postbackDataRaw))
                return;

            if (!Uri.TryCreate(postbackDataRaw.Trim(), UriKind.Absolute, out var uri))
            {
                Log.Warn(LogCategory.Feature, $"Deferred deeplink data is not a link: {postbackDataRaw}");
                return;
            }

            AppendLink(uri.OriginalString);
        }
    }
}
