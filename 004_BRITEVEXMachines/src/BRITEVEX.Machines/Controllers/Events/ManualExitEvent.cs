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

		public static ManualExitEvent FromEvent(IEvent e)
		{
			return new ManualExitEvent(e);
		}
	}
}
