/*
 * Touch event holding the starting touch as its base touch and the current touch in MoveTouch.
 */
using Evtero.Input;

namespace Evtero.Events
{
	public class MoveEvent : AbstractTouchEvent
	{
		public MoveEvent(Touch begin, Touch move) : base(begin)
		{
			MoveTouch = move;
		}

		public Touch MoveTouch { get; private set; }
	}
}
