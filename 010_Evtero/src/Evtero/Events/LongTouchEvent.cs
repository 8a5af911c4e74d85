using Evtero.Input;

namespace Evtero.Events
{
	/// <summary>
	/// A long tap gesture: the touch is still held.
	/// </summary>
	public class LongTouchEvent : AbstractTouchEvent
	{
		public LongTouchEvent(Touch touch) : base(touch)
		{
		}
	}
}
