/*
 * Singleton event with no payload: the constructor is private, so Default, typed as IEvent, is the
 * only instance.
 */
using Core.Controllers.Infra.Events;

namespace BRITEVEX.Machines.Controllers.Events
{
	public class EndBonusPopupCompleteEvent : IEvent
	{
		public static readonly IEvent Default;

		private EndBonusPopupCompleteEvent()
		{
		}

		static EndBonusPopupCompleteEvent()
		{
			Default = new EndBonusPopupCompleteEvent();
		}
	}
}
