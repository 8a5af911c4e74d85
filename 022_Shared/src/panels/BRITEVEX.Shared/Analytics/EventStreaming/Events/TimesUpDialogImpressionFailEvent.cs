using BRITEVEX.Shared.Analytics.EventStreaming.Service;
namespace BRITEVEX.Shared.Analytics.EventStreaming.Events
{
    public class TimesUpDialogImpressionFailEvent : EventBase
    {
        //<msg_short>TIMES_UP_DIALOG_IMPRESSION_FAIL</msg_short>
        //<msg_full>After calling GetOffer(for times up offer), this event is sent in case of error</msg_full>
        public string sku_id; //<name>SKU id</name>

        public TimesUpDialogImpressionFailEvent(object skuId)
            : base("TIMES_UP_DIALOG_IMPRESSION_FAIL")
        {
            sku_id = skuId != null ? skuId.ToString() : null;
        }
    }
}
