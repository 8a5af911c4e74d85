/*
 * Platform contract to show or hide the soft keyboard for an event listener, with matching events.
 */
using System;
using Evtero.Events;

namespace Evtero.Input
{
	public interface IInputManager : IDisposable
	{
		event Action<IEventListener> ShowingSoftInput;

		event Action HiddingSoftInput;

		void ShowSoftInput(IEventListener listener);

		void HideSoftInput();
	}
}
