/*
 * Three states a widget reports: up, down (checked), disabled.
 */
namespace Evtero.Scene.V3.Widgets
{
    public enum WidgetState
    {
        Up,
        Down,
        Disabled
    }
}
