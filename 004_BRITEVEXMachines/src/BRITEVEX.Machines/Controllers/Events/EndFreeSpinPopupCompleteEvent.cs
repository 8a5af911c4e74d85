/*
 * Event with no payload; only Default exists, because the constructor is private, and it is
 * exposed as a plain IEvent.
 */
using Core.Controllers.Infra.Events;

namespace BRITEVEX.Machines.Controllers.Events
{
	public class EndFreeSpinPopupCompleteEvent : IEvent
	{
		public static readonly IEvent Default;

		private EndFreeSpinPopupCompleteEvent()
		{
		}

		static EndFreeSpinPopupCompleteEvent()
		{
			Default = new EndFreeSpinPopupCompleteEvent();
		}
	}
}
