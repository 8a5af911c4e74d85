/*
 * A touch event type with no data beyond its touch.
 */
using Evtero.Input;

namespace Evtero.Events
{
	public class TouchEvent : AbstractTouchEvent
	{
		public TouchEvent(Touch touch) : base(touch)
		{
		}
	}
}
