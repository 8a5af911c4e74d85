using Evtero.Input;

namespace Evtero.Events
{
	/// <summary>
	/// A touch moved: Touch is where it began, MoveTouch where it is now.
	/// </summary>
	public class MoveEvent : AbstractTouchEvent
	{
		public MoveEvent(Touch begin, Touch move) : base(begin)
		{
			MoveTouch = move;
		}

		public Touch MoveTouch { get; private set; }
	}
}
