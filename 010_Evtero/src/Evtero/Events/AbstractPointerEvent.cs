namespace Evtero.Events
{
	/// <summary>
	/// An event of a pointer that is not a touch (a mouse moving over the screen with no button down): Touch is where
	/// the pointer is. The touch panel's pressed touches come as TouchEvent, MoveEvent and UpEvent.
	/// </summary>
	public abstract class AbstractPointerEvent : AbstractTouchEvent
	{
		protected AbstractPointerEvent(Input.Touch touch) : base(touch)
		{
		}
	}
}
