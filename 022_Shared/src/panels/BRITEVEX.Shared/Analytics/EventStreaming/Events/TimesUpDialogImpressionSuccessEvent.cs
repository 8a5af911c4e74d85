using BRITEVEX.Shared.Analytics.EventStreaming.Service;
namespace BRITEVEX.Shared.Analytics.EventStreaming.Events
{
    public class TimesUpDialogImpressionSuccessEvent : EventBase
    {
        //<msg_short>TIMES_UP_DIALOG_IMPRESSION_SUCCESS</msg_short>
        //<msg_full>After calling GetOffer(for times up offer), this event is sent upon a succesfull request</msg_full>
        public string sku_id;//<name>SKU id</name>

        public TimesUpDialogImpressionSuccessEvent(object skuId)
            : base("TIMES_UP_DIALOG_IMPRESSION_SUCCESS")
        {
            sku_id = skuId != null ? skuId.ToString() : null;
        }
    }
}
