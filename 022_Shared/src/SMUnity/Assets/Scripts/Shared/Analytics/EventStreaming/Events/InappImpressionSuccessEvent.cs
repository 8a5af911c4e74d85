/*
 * Reports a successfully shown in-app message with its id and image URL.
 */
using BRITEVEX.Shared.Analytics.EventStreaming;
using BRITEVEX.Shared.Analytics.EventStreaming.Service;
using BRITEVEX.Shared.API;

namespace BRITEVEX.Shared.Analytics.EventStreaming.Events
{
    public class InAppImpressionSuccessEvent : EventBase
    {
        public string in_app_id;
        public string image_url;
        /// <summary>
        /// Set only by the UserMessage constructor; the object overload leaves it null.
        /// </summary>
        public readonly string tran_funnel_id;

        public InAppImpressionSuccessEvent(object inAppId, object imageUrl) : base("IN_APP_IMPRESSION_SUCCESS")
        {
            this.in_app_id = inAppId != null ? inAppId.ToString() : null;
            this.image_url = imageUrl != null ? imageUrl.ToString() : null;
        }

        public InAppImpressionSuccessEvent(UserMessage message) : this(message.message_id, message.message_url)
        {
            // Runs after the chained constructor, and the readonly field can still be assigned
            // here because this is a constructor.
            this.tran_funnel_id = TranFunnelId.Create();
        }
    }
}
