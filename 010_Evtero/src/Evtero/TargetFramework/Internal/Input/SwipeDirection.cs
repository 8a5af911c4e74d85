/*
 * Swipe direction, with Unknown last at 4, so a default-initialized value reads as Left rather
 * than Unknown.
 */
namespace Evtero.Input
{
    public enum SwipeDirection
    {
        Left,
        Right,
        Up,
        Down,
        Unknown
    }
}
