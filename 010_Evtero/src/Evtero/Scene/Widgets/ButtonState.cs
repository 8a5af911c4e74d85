/*
 * Integer button states built from AbstractButtonExtension.States flags. Disabled is zero, and
 * PressedEnabled combines Enable and Pressed.
 */
namespace Evtero.Scene.Widgets
{
    public static class ButtonState
    {
        public const int Disabled = 0;
        public const int Enabled = (int)AbstractButtonExtension.States.Enable;
        public const int PressedEnabled = (int)(AbstractButtonExtension.States.Enable | AbstractButtonExtension.States.Pressed);
    }
}
