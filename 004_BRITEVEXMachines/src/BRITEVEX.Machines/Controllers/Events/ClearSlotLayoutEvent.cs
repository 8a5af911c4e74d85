/*
 * Event with no payload and no shared instance; callers construct it directly.
 */
using Core.Controllers.Infra.Events;

namespace BRITEVEX.Machines.Controllers.Events
{
	public class ClearSlotLayoutEvent : IEvent
	{
		public ClearSlotLayoutEvent()
		{
		}
	}
}
