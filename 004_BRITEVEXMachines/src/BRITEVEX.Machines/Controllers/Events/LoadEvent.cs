/*
 * Event with no payload and a shared Default; the public constructor also allows fresh instances.
 */
using Core.Controllers.Infra.Events;

namespace BRITEVEX.Machines.Controllers.Events
{
	public class LoadEvent : IEvent
	{
		public static readonly LoadEvent Default;

		public LoadEvent()
		{
		}

		static LoadEvent()
		{
			Default = new LoadEvent();
		}
	}
}
