/*
 * Bridges the Android soft keyboard to an engine event listener. ShowSoftInput registers this
 * manager as the activity's key listener and opens the keyboard. Key events then become engine
 * KeyEvents for that listener until HideSoftInput or Dispose detaches it.
 */
using System;
using Android.Content;
using Android.Views;
using Android.Views.InputMethods;
using Evtero.Events;
using Evtero.Input;
using AndroidKeyEvent = Android.Views.KeyEvent;
using KeyEvent = Evtero.Events.KeyEvent;

namespace Evtero.Android.Input
{
	public sealed class InputManager : IInputManager, IKeyEventListener
	{
		private readonly AndroidActivity _activity;
		private readonly GLView _view;
		private IEventListener _listener;

		public InputManager(AndroidActivity activity, GLView view)
		{
			_activity = activity;
			_view = view;
		}

		public event Action<IEventListener> ShowingSoftInput;

		public event Action HiddingSoftInput;

		private InputMethodManager InputMethods
		{
			get { return (InputMethodManager)_activity.GetSystemService(Context.InputMethodService); }
		}

		public void ShowSoftInput(IEventListener listener)
		{
			_listener = listener;
			_activity.KeyListener = this;
			InputMethods.ShowSoftInput(_view, 0);
			ShowingSoftInput?.Invoke(listener);
		}

		public void HideSoftInput()
		{
			if (_listener == null)
				return;

			_listener = null;
			// The slot is cleared only if it still points here, leaving any newer listener in
			// place.
			if (_activity.KeyListener == this)
				_activity.KeyListener = null;
			InputMethods.HideSoftInputFromWindow(_view.WindowToken, 0);
			HiddingSoftInput?.Invoke();
		}

		public bool HandleKeyEvent(AndroidKeyEvent e)
		{
			IEventListener listener = _listener;
			if (listener == null)
				return false;

			// Multi-character input sends a Down and Up pair per character with an unknown key, so
			// "ab" yields four events.
			if (e.Action == KeyEventActions.Multiple && !string.IsNullOrEmpty(e.Characters))
			{
				foreach (char symbol in e.Characters)
				{
					listener.SendEvent(new KeyEvent(KeyState.Down, Keys.Unknown, symbol));
					listener.SendEvent(new KeyEvent(KeyState.Up, Keys.Unknown, symbol));
				}
				return true;
			}

			Keys key;
			switch (e.KeyCode)
			{
			case Keycode.Del:
				key = Keys.BackSpace;
				break;
			case Keycode.Enter:
				key = Keys.Enter;
				break;
			case Keycode.Back:
				// Returning false for Back reports it as unused.
				return false;
			default:
				key = Keys.Unknown;
				break;
			}

			// Every action other than Up counts as a key press.
			KeyState state = e.Action == KeyEventActions.Up ? KeyState.Up : KeyState.Down;
			// Only unmapped keys carry a character; BackSpace and Enter send '\0'.
			char keySymbol = key == Keys.Unknown ? (char)e.UnicodeChar : '\0';
			listener.SendEvent(new KeyEvent(state, key, keySymbol));
			return true;
		}

		public void Dispose()
		{
			if (_activity.KeyListener == this)
				_activity.KeyListener = null;
			_listener = null;
			ShowingSoftInput = null;
			HiddingSoftInput = null;
		}
	}
}
