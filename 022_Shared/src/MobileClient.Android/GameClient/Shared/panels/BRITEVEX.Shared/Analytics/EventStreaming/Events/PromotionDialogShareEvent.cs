/*
 * Records the start of a share from a promotion dialog as a PROMOTION_DIALOG_SHARE event, with the
 * dialog type and funnel identifiers stored as strings.
 */
using BRITEVEX.Shared.Analytics.EventStreaming.Service;

namespace BRITEVEX.Shared.Analytics.EventStreaming.Events
{
    public class PromotionDialogShareEvent : EventBase
    {
        //<msg_short>PROMOTION_DIALOG_SHARE</msg_short>
        //<msg_full>The user initiated the sharing process</msg_full>
        public string promotion_dialog_type_id; //<name>Promotion Dialog Type ID</name>

        public string funnel_id;//<name>Funnel ID</name>
        public PromotionDialogShareEvent(object promotionDialogTypeId, object funnelId)
            : base("PROMOTION_DIALOG_SHARE")
        {
            // The arguments arrive as object, so any id type can be passed, and a null argument
            // stays null instead of becoming an empty string.
            promotion_dialog_type_id = promotionDialogTypeId != null ? promotionDialogTypeId.ToString() : null;
            funnel_id = funnelId != null ? funnelId.ToString() : null;
        }
    }
}
