namespace Evtero.Events.Filters
{
	/// <summary>
	/// Base of the filters a node or scene object checks an event with before passing it on; true stops the event there.
	/// </summary>
	public abstract class AbstractEventFilter : IEventFilter
	{
		public abstract bool FilterEvent(IEventListener listener, Event e);
	}
}
