using System;
using Evtero.Events;

namespace Evtero.Input
{
    /// <summary>The device's on-screen keyboard: shown for a listener (which then gets the typed keys), hidden, and whether it is open.</summary>
    public interface ISoftInput
    {
        bool IsOpened { get; }

        SoftInputType InputType { get; }

        void Show(IEventListener listener, SoftInputType type);

        void Hide();

        /// <summary>The keyboard is being shown.</summary>
        event Action ShowingKeyboard;

        /// <summary>The height (device pixels) the keyboard takes of the screen changed: 0 once it is hidden.</summary>
        event Action<int> KeyboardHeightChanged;

        int KeyboardHeight { get; }

        /// <summary>The platform tells the keyboard's height as it measures it.</summary>
        void SetKeyboardHeight(int height);
    }
}
