/*
 * Event with no payload and no shared Default; each use constructs a new instance.
 */
using Core.Controllers.Infra.Events;

namespace BRITEVEX.Machines.Controllers.Events
{
	public class RestoreSlotLayoutEvent : IEvent
	{
		public RestoreSlotLayoutEvent()
		{
		}
	}
}
