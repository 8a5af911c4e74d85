/*
 * Raises KeyDown and KeyUp events, each carrying a KeyEvent.
 */
using System;
using Evtero.Events;

namespace Evtero.Input
{
    public interface IKeyboard
    {
        event Action<KeyEvent> KeyDown;
        event Action<KeyEvent> KeyUp;
    }
}
