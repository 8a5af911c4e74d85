/*
 * Contract for soft keyboard state: whether it is open, its input type and its height, plus events
 * for showing and for height changes.
 */
using System;
using Evtero.Events;

namespace Evtero.Input
{
    public interface ISoftInput
    {
        bool IsOpened { get; }

        SoftInputType InputType { get; }

        void Show(IEventListener listener, SoftInputType type);

        void Hide();

        event Action ShowingKeyboard;

        event Action<int> KeyboardHeightChanged;

        int KeyboardHeight { get; }

        void SetKeyboardHeight(int height);
    }
}
