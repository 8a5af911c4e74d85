/*
 * Soft keyboard state kept as one shared instance per input manager. It follows the manager's show
 * and hide events to keep IsOpened and KeyboardHeight current, and forwards Show and Hide to the
 * manager.
 */
using System;
using System.Runtime.CompilerServices;
using Evtero.Events;

namespace Evtero.Input
{
    public sealed class SoftInput : ISoftInput
    {
        /// <summary>
        /// Keys are weak: an entry lives only while its manager is referenced elsewhere, and the
        /// table does not keep the manager alive.
        /// </summary>
        private static readonly ConditionalWeakTable<IInputManager, SoftInput> Instances = new ConditionalWeakTable<IInputManager, SoftInput>();

        private readonly IInputManager _inputManager;

        private SoftInput(IInputManager inputManager)
        {
            _inputManager = inputManager;
            _inputManager.ShowingSoftInput += listener =>
            {
                IsOpened = true;
                ShowingKeyboard?.Invoke();
            };
            _inputManager.HiddingSoftInput += () =>
            {
                // Hiding resets the height to 0, which raises KeyboardHeightChanged only if the
                // height was non-zero.
                IsOpened = false;
                SetKeyboardHeight(0);
            };
        }

        public event Action ShowingKeyboard;

        public event Action<int> KeyboardHeightChanged;

        public int KeyboardHeight { get; private set; }

        public void SetKeyboardHeight(int height)
        {
            // Negative heights become 0, and setting the current height again raises no event.
            height = Math.Max(0, height);
            if (height == KeyboardHeight)
                return;
            KeyboardHeight = height;
            KeyboardHeightChanged?.Invoke(height);
        }

        public static SoftInput For(IInputManager inputManager)
        {
            // GetValue creates the instance on the first request for a manager and returns the
            // same one afterwards.
            return Instances.GetValue(inputManager, m => new SoftInput(m));
        }

        public bool IsOpened { get; private set; }

        public SoftInputType InputType { get; private set; }

        public void Show(IEventListener listener, SoftInputType type)
        {
            InputType = type;
            _inputManager.ShowSoftInput(listener);
        }

        public void Hide()
        {
            _inputManager.HideSoftInput();
        }
    }
}
