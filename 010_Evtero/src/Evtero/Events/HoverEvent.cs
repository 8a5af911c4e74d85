namespace Evtero.Events
{
	/// <summary>A pointer came over a node (Hover true) or left it (false).</summary>
	public class HoverEvent : Event
	{
		public HoverEvent(bool hover)
		{
			Hover = hover;
		}

		public bool Hover { get; private set; }
	}
}
