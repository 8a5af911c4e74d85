using Evtero.Input;

namespace Evtero.Events
{
	/// <summary>
	/// A key of the (soft) keyboard going down or up, with the symbol it types (0 for none).
	/// </summary>
	public class KeyEvent : Event
	{
		public KeyEvent(KeyState state, Keys keyCode, char keySymbol)
		{
			State = state;
			KeyCode = keyCode;
			KeySymbol = keySymbol;
		}

		public KeyState State { get; private set; }

		public Keys KeyCode { get; private set; }

		public char KeySymbol { get; private set; }
	}
}
