namespace Evtero.Scene.Widgets
{
    /// <summary>The states a stacked button or check box shows a component for: AbstractButtonExtension.GetState's numbers.</summary>
    public static class ButtonState
    {
        public const int Disabled = 0;
        public const int PressedDisabled = (int)AbstractButtonExtension.States.Pressed;
        public const int Enabled = (int)AbstractButtonExtension.States.Enable;
        public const int PressedEnabled = (int)(AbstractButtonExtension.States.Enable | AbstractButtonExtension.States.Pressed);
    }
}
