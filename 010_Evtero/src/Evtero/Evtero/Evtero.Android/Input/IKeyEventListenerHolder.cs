namespace Evtero.Android.Input
{
	/// <summary>
	/// Whatever hands its key events to one listener (the activity).
	/// </summary>
	public interface IKeyEventListenerHolder
	{
		IKeyEventListener KeyListener { get; set; }
	}
}
