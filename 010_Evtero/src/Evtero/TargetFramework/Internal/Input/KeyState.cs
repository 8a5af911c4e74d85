/*
 * Key state; Unknown is the zero default, followed by Down and Up.
 */
namespace Evtero.Input
{
    public enum KeyState
    {
        Unknown,
        Down,
        Up
    }
}
