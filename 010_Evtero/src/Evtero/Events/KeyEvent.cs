/*
 * An immutable key event holding the key state, the key code and the character symbol.
 */
using Evtero.Input;

namespace Evtero.Events
{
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
