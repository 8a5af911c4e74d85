using Evtero.Input;

namespace Evtero.Events
{
	/// <summary>
	/// A touch went down.
	/// </summary>
	public class TouchEvent : AbstractTouchEvent
	{
		public TouchEvent(Touch touch) : base(touch)
		{
		}
	}
}
