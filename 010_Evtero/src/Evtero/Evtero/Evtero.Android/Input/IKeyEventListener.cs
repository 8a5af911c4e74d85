using Android.Views;

namespace Evtero.Android.Input
{
	/// <summary>
	/// Takes the activity's key events before Android does; true when the event was used.
	/// </summary>
	public interface IKeyEventListener
	{
		bool HandleKeyEvent(KeyEvent e);
	}
}
