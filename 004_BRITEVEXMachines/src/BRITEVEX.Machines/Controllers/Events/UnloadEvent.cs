/*
 * Event with no payload and a shared Default; new instances can also be constructed publicly.
 */
using Core.Controllers.Infra.Events;

namespace BRITEVEX.Machines.Controllers.Events
{
	public class UnloadEvent : IEvent
	{
		public static readonly UnloadEvent Default;

		public UnloadEvent()
		{
		}

		static UnloadEvent()
		{
			Default = new UnloadEvent();
		}
	}
}
