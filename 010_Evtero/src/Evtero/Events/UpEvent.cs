using Evtero.Input;

namespace Evtero.Events
{
	/// <summary>
	/// A touch went up: Touch is where it began, UpTouch where it ended.
	/// </summary>
	public class UpEvent : AbstractTouchEvent
	{
		public UpEvent(Touch begin, Touch up) : base(begin)
		{
			UpTouch = up;
		}

		public Touch UpTouch { get; private set; }
	}
}
