/*
 * A receiver for Android key events; the result reports whether the event was used.
 */
using Android.Views;

namespace Evtero.Android.Input
{
	public interface IKeyEventListener
	{
		bool HandleKeyEvent(KeyEvent e);
	}
}
