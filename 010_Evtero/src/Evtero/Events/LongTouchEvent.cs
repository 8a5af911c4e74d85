/*
 * A touch event type with no data beyond its touch.
 */
using Evtero.Input;

namespace Evtero.Events
{
	public class LongTouchEvent : AbstractTouchEvent
	{
		public LongTouchEvent(Touch touch) : base(touch)
		{
		}
	}
}
