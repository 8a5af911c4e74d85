/*
 * Bus event carrying a flag for whether the store bonus indication is shown.
 */
using Core.Controllers.Infra.Events;

namespace BRITEVEX.Shared.StoreBonus.Events
{
	public class StoreBonusIndicationStatusChangedEvent : IEvent
	{
		public bool IndicationShown;
	}
}
