using Evtero.Input;

namespace Evtero.Events
{
	/// <summary>
	/// The touch was taken away from its receiver (by a scroll, a popup...).
	/// </summary>
	public class CancelTouchEvent : AbstractTouchEvent
	{
		public CancelTouchEvent(Touch touch) : base(touch)
		{
		}
	}
}
