/*
 * Event with no payload; the private constructor leaves Default as its only instance.
 */
using Core.Controllers.Infra.Events;

namespace BRITEVEX.Machines.Controllers.Events
{
	public class MegaWinShownEvent : IEvent
	{
		public static readonly IEvent Default;

		private MegaWinShownEvent()
		{
		}

		static MegaWinShownEvent()
		{
			Default = new MegaWinShownEvent();
		}
	}
}
