using Evtero.Input;

namespace Evtero.Events
{
	/// <summary>
	/// A tap gesture.
	/// </summary>
	public class TapEvent : AbstractTouchEvent
	{
		public TapEvent(Touch touch) : base(touch)
		{
		}
	}
}
