using BRITEVEX.Shared.Analytics.EventStreaming.Service;
namespace BRITEVEX.Shared.Analytics.EventStreaming.Events
{
    public class BonusCollectionClickEvent : EventBase
    {
        //<msg_short>BONUS_COLLECTION_CLICK</msg_short>
        //<msg_full>Collect button of the bonus control was clicked</msg_full>

        public string bonus_type_id;//<name>Bonus Type ID</name>

        public string funnel_id;//<name>Funnel id</name>

        public BonusCollectionClickEvent(object bonusTypeId, object funnelId)
            : base("BONUS_COLLECTION_CLICK")
        {
            bonus_type_id = bonusTypeId != null ? bonusTypeId.ToString() : null;
            funnel_id = funnelId != null ? funnelId.ToString() : null;
        }
    }
}
