/*
 * Adds deferred deep-link handling to DeeplinkingService. The extra constructor chains to the
 * root-event-aggregator constructor and stores the social network. GetDeferredLinkData returns an
 * empty string instead of null when there is no social network or no deferred link.
 * ValidateDeeplinkingPostbackData ignores blank input, logs and drops text that is not an absolute
 * URI, and passes a valid link on to AppendLink.
 */
using System;
using System.Threading.Tasks;
using BRITEVEX.Shared.Logging;

namespace BRITEVEX.Shared.Deeplinking
{
    public partial class DeeplinkingService
    {
        private readonly global::SocialNetwork.ISocialNetwork _socialNetwork;

        public DeeplinkingService(RootEventAggregator rootEventAggregator, global::SocialNetwork.ISocialNetwork socialNetwork)
            : this(rootEventAggregator)
        {
            _socialNetwork = socialNetwork;
        }

        public async Task<string> GetDeferredLinkData()
        {
            if (_socialNetwork == null)
                return string.Empty;

            // The ?? applies to the awaited result, so a null deferred link becomes an empty
            // string.
            return await _socialNetwork.GetDeferredAppLinkAsync() ?? string.Empty;
        }

        public void ValidateDeeplinkingPostbackData(string postbackDataRaw)
        {
            if (string.IsNullOrWhiteSpace(postbackDataRaw))
                return;

            // The input is trimmed before parsing, so surrounding spaces do not make a valid
            // absolute link fail.
            if (!Uri.TryCreate(postbackDataRaw.Trim(), UriKind.Absolute, out var uri))
            {
                Log.Warn(LogCategory.Feature, $"Deferred deeplink data is not a link: {postbackDataRaw}");
                return;
            }

            // OriginalString is the trimmed text that was parsed, so the link is appended without
            // its padding.
            AppendLink(uri.OriginalString);
        }
    }
}
