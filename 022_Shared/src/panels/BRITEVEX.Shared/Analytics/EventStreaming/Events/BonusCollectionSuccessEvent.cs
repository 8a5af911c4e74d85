using BRITEVEX.Shared.Analytics.EventStreaming.Service;
namespace BRITEVEX.Shared.Analytics.EventStreaming.Events
{
    public class BonusCollectionSuccessEvent : EventBase
    {
        //<msg_short>BONUS_COLLECTION_SUCCESS</msg_short>
        //<msg_full>The bonus was successfully collected and won amounts were displayed to the user</msg_full>

        public string bonus_type_id;//<name>Bonus Type ID</name>

        public string funnel_id;//<name>Funnel Id</name>

        public BonusCollectionSuccessEvent(object bonusTypeId, object funnelId)
            : base("BONUS_COLLECTION_SUCCESS")
        {
            bonus_type_id = bonusTypeId != null ? bonusTypeId.ToString() : null;
            funnel_id = funnelId != null ? funnelId.ToString() : null;
        }
    }
}
