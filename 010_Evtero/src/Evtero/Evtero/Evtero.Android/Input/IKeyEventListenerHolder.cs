/*
 * A slot that holds one key listener, settable and readable.
 */
namespace Evtero.Android.Input
{
	public interface IKeyEventListenerHolder
	{
		IKeyEventListener KeyListener { get; set; }
	}
}
