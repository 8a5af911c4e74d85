using System;
using Evtero.Events;

namespace Evtero.Input
{
	/// <summary>
	/// The device's soft keyboard: shown for a listener (a text edit) that then receives the typed keys.
	/// </summary>
	public interface IInputManager : IDisposable
	{
		event Action<IEventListener> ShowingSoftInput;

		event Action HiddingSoftInput;

		void ShowSoftInput(IEventListener listener);

		void HideSoftInput();
	}
}
