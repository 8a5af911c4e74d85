/*
 * A touch event type with no data beyond its touch.
 */
using Evtero.Input;

namespace Evtero.Events
{
	public class TapEvent : AbstractTouchEvent
	{
		public TapEvent(Touch touch) : base(touch)
		{
		}
	}
}
