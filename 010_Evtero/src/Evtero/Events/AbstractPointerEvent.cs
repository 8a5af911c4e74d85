/*
 * Base for touch events raised by a pointer; it adds nothing to AbstractTouchEvent.
 */
namespace Evtero.Events
{
	public abstract class AbstractPointerEvent : AbstractTouchEvent
	{
		protected AbstractPointerEvent(Input.Touch touch) : base(touch)
		{
		}
	}
}
