using System.Runtime.CompilerServices;
using Evtero.Events;

namespace Evtero.Input
{
    /// <summary>
    /// The on-screen keyboard over a platform's input manager: Show and Hide go to its ShowSoftInput/HideSoftInput,
    /// and IsOpened follows its ShowingSoftInput/HiddingSoftInput events (the activity hides it on its own too).
    /// One per input manager (For).
    /// </summary>
    public sealed class SoftInput : ISoftInput
    {
        private static readonly ConditionalWeakTable<IInputManager, SoftInput> Instances = new ConditionalWeakTable<IInputManager, SoftInput>();

        private readonly IInputManager _inputManager;

        private SoftInput(IInputManager inputManager)
        {
            _inputManager = inputManager;
            _inputManager.ShowingSoftInput += listener => IsOpened = true;
            _inputManager.HiddingSoftInput += () => IsOpened = false;
        }

        public static SoftInput For(IInputManager inputManager)
        {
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
