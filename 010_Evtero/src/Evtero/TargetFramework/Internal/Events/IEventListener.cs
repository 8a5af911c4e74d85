/*
 * Event receiver with a BlockEvents toggle and two entry points, SendEvent and DispatchEvent.
 */
namespace Evtero.Events {
	public interface IEventListener {
		bool BlockEvents { get; set; }
		void SendEvent(Event e);
		void DispatchEvent(Event e);
	}
}
