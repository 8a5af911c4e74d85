/*
 * Touch event carrying its touch and a swipe direction.
 */
using Evtero.Input;

namespace Evtero.Events
{
	public class SwipeEvent : AbstractTouchEvent
	{
		public SwipeEvent(Touch touch, SwipeDirection direction) : base(touch)
		{
			Direction = direction;
		}

		public SwipeDirection Direction { get; private set; }
	}
}
