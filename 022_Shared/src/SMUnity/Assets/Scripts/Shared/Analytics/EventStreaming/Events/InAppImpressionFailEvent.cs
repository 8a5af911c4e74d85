/*
 * Reports that an in-app message failed to show, recording its id and image URL as strings.
 */
using BRITEVEX.Shared.Analytics.EventStreaming;
using BRITEVEX.Shared.API;

using BRITEVEX.Shared.Analytics.EventStreaming.Service;
namespace BRITEVEX.Shared.Analytics.EventStreaming.Events
{
    public class InAppImpressionFailEvent : EventBase
    {
        public string in_app_id;
        public string image_url;

        public InAppImpressionFailEvent(object inAppId, object imageUrl) : base("IN_APP_IMPRESSION_FAIL")
        {
            this.in_app_id = inAppId != null ? inAppId.ToString() : null;
            this.image_url = imageUrl != null ? imageUrl.ToString() : null;
        }

        /// <summary>
        /// Reads message_id and message_url from the UserMessage, so a null message throws before
        /// the chained constructor runs.
        /// </summary>
        public InAppImpressionFailEvent(UserMessage message) : this(message.message_id, message.message_url)
        {
        }
    }
}
