/*
 * Given a listener and an event, FilterEvent returns a bool verdict for that pair.
 */
namespace Evtero.Events {
	public  interface IEventFilter {
		bool FilterEvent(IEventListener listener, Event e);
	}
}
