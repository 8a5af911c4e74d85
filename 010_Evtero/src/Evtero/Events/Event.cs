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

		/// <summary>
		/// Leaves this instance to others (a button's tap that the view under it handles).
		/// </summary>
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

		/// <summary>Makes the widget hold this touch: it keeps getting the touch's events, inside its area or not, until the touch is up or cancelled.</summary>
		public void Capture(Scene.V3.Widgets.WidgetNode widget)
		{
			widget.CaptureTouch();
		}
	}
}
