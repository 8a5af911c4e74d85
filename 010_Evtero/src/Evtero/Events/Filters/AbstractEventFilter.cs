/*
 * Abstract base for IEventFilter; subclasses implement FilterEvent for a listener and an event.
 */
namespace Evtero.Events.Filters
{
	public abstract class AbstractEventFilter : IEventFilter
	{
		public abstract bool FilterEvent(IEventListener listener, Event e);
	}
}
