/*
 * Event with no payload, limited to one instance: the constructor is private, and Default is
 * exposed as IEvent for publishing.
 */
using Core.Controllers.Infra.Events;

namespace BRITEVEX.Machines.Controllers.Events
{
	public class EndSpinCustomPopupCompleteEvent : IEvent
	{
		public static readonly IEvent Default;

		private EndSpinCustomPopupCompleteEvent()
		{
		}

		static EndSpinCustomPopupCompleteEvent()
		{
			Default = new EndSpinCustomPopupCompleteEvent();
		}
	}
}
