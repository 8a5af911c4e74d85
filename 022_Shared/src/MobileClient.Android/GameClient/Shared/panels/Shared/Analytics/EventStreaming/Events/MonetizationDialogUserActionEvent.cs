/*
 * Two monetization dialog action events that differ only in the code they pass to the shared base:
 * 1 for a completed action and 0 for a cancelled one. dialogName is optional and defaults to null.
 */
using Evtero.Ext;
using BRITEVEX.Shared.Analytics.Events;

namespace BRITEVEX.Shared.Analytics.EventStreaming.Events
{
	public class MonetizationDialogUserActionCompletedEvent : MonetizationDialogUserActionEvent{

        public MonetizationDialogUserActionCompletedEvent(string imageUrl, string skuId, double cost, string dialogName = null)
			: base(1, imageUrl, skuId, cost, dialogName)
		{
				
		}

	}

	public class MonetizationDialogUserActionCancelledEvent : MonetizationDialogUserActionEvent{

        public MonetizationDialogUserActionCancelledEvent(string imageUrl, string skuId, double cost, string dialogName = null)
			: base(0, imageUrl, skuId, cost, dialogName)
		{
		}

	}



}
