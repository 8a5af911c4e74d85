using BRITEVEX.Shared.Analytics.EventStreaming.Service;
namespace BRITEVEX.Shared.Analytics.EventStreaming.Events
{
    public class TimesUpDialogUserActionEvent : EventBase
    {
        //<msg_short>TIMES_UP_DIALOG_USER_ACTION</msg_short>
        //<msg_full>UserActionType:0 = user cancels the action without purchase. UserActionType:1 = user clicks ‘my first HC box’, HC purchase flow is intiiated</msg_full>

        public string user_action; //<name>User action</name>

        public string sku_id; //<name>SKU id</name>

        public string page_id; //<name>Page id</name>

        public TimesUpDialogUserActionEvent(object userAction, object skuId, object pageId)
            : base("TIMES_UP_DIALOG_USER_ACTION")
        {
            user_action = userAction != null ? userAction.ToString() : null;
            sku_id = skuId != null ? skuId.ToString() : null;
            page_id = pageId != null ? pageId.ToString() : null;
        }
    }
}
