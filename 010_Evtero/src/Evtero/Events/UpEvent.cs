/*
 * Touch event holding the starting touch as its base touch and the up touch in UpTouch.
 */
using Evtero.Input;

namespace Evtero.Events
{
	public class UpEvent : AbstractTouchEvent
	{
		public UpEvent(Touch begin, Touch up) : base(begin)
		{
			UpTouch = up;
		}

		public Touch UpTouch { get; private set; }
	}
}
