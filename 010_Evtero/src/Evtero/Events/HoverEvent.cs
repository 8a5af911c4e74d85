/*
 * An immutable event carrying a Hover flag.
 */
namespace Evtero.Events
{
	public class HoverEvent : Event
	{
		public HoverEvent(bool hover)
		{
			Hover = hover;
		}

		public bool Hover { get; private set; }
	}
}
