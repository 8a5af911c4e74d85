/*
 * A touch event type with no data beyond its touch.
 */
using Evtero.Input;

namespace Evtero.Events
{
	public class CancelTouchEvent : AbstractTouchEvent
	{
		public CancelTouchEvent(Touch touch) : base(touch)
		{
		}
	}
}
