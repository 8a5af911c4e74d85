/*
 * Flips a boolean that starts off, runs the on or off action for the new state, and then raises
 * Toggled.
 */
using System;

namespace SYDENOR.Common.Utils
{
	public class ToggleAction
	{
		private readonly Action _on;

		private readonly Action _off;

		private bool _state;

		public bool IsOn => _state;

		public event Action<ToggleAction> Toggled;

		public ToggleAction(Action on, Action off)
		{
			Toggled = delegate
			{
			};
			_on = on;
			_off = off;
		}

		public void Toggle()
		{
			_state = !_state;
			if (_state)
			{
				_on();
			}
			else
			{
				_off();
			}
			Toggled(this);
		}

		public bool ToggleOff()
		{
			// Returns whether a change was made; an action that is already off is left alone.
			if (_state)
			{
				Toggle();
				return true;
			}
			return false;
		}
	}
}
