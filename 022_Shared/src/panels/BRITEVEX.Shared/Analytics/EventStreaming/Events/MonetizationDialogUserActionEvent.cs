/*
 * Provider buy dialog outcome events that pass a string code to the shared base: "1" when the
 * action is completed and "0" when it is canceled.
 */
using Evtero.Ext;
using BRITEVEX.Shared.Analytics.EventStreaming.Service;
namespace BRITEVEX.Shared.Analytics.EventStreaming.Events
{
    public class ProviderBuyDialogUserActionCompletedEvent : ProviderBuyDialogUserActionEvent
    {
        public ProviderBuyDialogUserActionCompletedEvent()
            : base("1")
        {
        }
    }

    public class ProviderBuyDialogUserActionCanceledEvent : ProviderBuyDialogUserActionEvent
    {
        public ProviderBuyDialogUserActionCanceledEvent()
            : base("0")
        {
        }
    }

}
