/*
 * Event with no payload that offers a shared Default, though its public constructor allows other
 * instances.
 */
using Core.Controllers.Infra.Events;

namespace BRITEVEX.Machines.Controllers.Events
{
	public class StartEvent : IEvent
	{
		public static readonly StartEvent Default;

		public StartEvent()
		{
		}

		static StartEvent()
		{
			Default = new StartEvent();
		}
	}
}
