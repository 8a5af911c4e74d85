/*
 * Singleton event with no payload; the private constructor means the IEvent-typed Default is the
 * only instance ever created.
 */
using Core.Controllers.Infra.Events;

namespace BRITEVEX.Machines.Controllers.Events
{
	public class EndRespinPopupCompleteEvent : IEvent
	{
		public static readonly IEvent Default;

		private EndRespinPopupCompleteEvent()
		{
		}

		static EndRespinPopupCompleteEvent()
		{
			Default = new EndRespinPopupCompleteEvent();
		}
	}
}
