/*
 * Events start unaccepted, and handlers mark them accepted or ignored. The touch variant carries a
 * touch and lets a handler make a widget capture it.
 */
namespace Evtero.Events
{
	public abstract class Event
	{
		bool accept = false;

		public bool IsAccepted {
			get { return accept; }
		}

		/// <summary>
		/// Accept this instance.
		/// </summary>
		public void Accept()
		{
			accept = true;
		}

		public void Ignore()
		{
			accept = false;
		}
	}

	public class AbstractTouchEvent : Event
	{
		private Input.Touch touch;
		
		public AbstractTouchEvent(Input.Touch touch)
		{
			this.touch = touch;
		}
		
		public Input.Touch Touch { get { return touch; } }

		/// <summary>
		/// This only forwards to the widget and leaves the accepted flag unchanged.
		/// </summary>
		public void Capture(Scene.V3.Widgets.WidgetNode widget)
		{
			widget.CaptureTouch();
		}
	}
}
