/*
 * A BONUS_COLLECTION_FAIL event carrying the bonus type, the funnel id and the error code, each
 * converted to a string with ToString.
 */
using BRITEVEX.Shared.Analytics.EventStreaming.Service;
namespace BRITEVEX.Shared.Analytics.EventStreaming.Events
{
    public class BonusCollectionFailEvent : EventBase
    {
        //<msg_short>BONUS_COLLECTION_FAIL</msg_short>
        //<msg_full>Bonus collection failed</msg_full>

        public string bonus_type_id;//<name>Bonus Type ID</name>

        public string funnel_id;//<name>Funnel id</name>

        public string error_code; //<name>Error code</name>

        /// <summary>
        /// Because the parameters are typed as object, callers can pass numeric or enum codes
        /// directly.
        /// </summary>
        public BonusCollectionFailEvent(object bonusTypeId, object funnelId, object errorCode)
            : base("BONUS_COLLECTION_FAIL")
        {
            // Null arguments stay null, so the event still builds when it has no error code.
            bonus_type_id = bonusTypeId != null ? bonusTypeId.ToString() : null;
            funnel_id = funnelId != null ? funnelId.ToString() : null;
            error_code = errorCode != null ? errorCode.ToString() : null;
        }
    }
}
