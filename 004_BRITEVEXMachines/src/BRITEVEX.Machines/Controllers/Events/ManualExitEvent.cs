/*
 * Event that wraps another event, exposed as InnerEvent. The parameterless constructor wraps the
 * shared OpenArenaEvent default, and FromEvent is a factory shorthand.
 */
using Core.Controllers.Infra.Events;

namespace BRITEVEX.Machines.Controllers.Events
{
	public class ManualExitEvent : IEvent
	{
		private readonly IEvent _event;

		public IEvent InnerEvent => _event;

		public ManualExitEvent(IEvent e)
		{
			_event = e;
		}

		public ManualExitEvent() : this(global::BRITEVEX.EventBusExtensions.Events.OpenArenaEvent.Default)
		{
		}

		public static ManualExitEvent FromEvent(IEvent e)
		{
			return new ManualExitEvent(e);
		}
	}
}
