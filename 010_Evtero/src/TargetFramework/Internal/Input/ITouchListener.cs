/*
 * Touch callbacks; Move and End also receive the Touch that began the gesture, and Cancel receives
 * no arguments.
 */
namespace Evtero.Input
{
    public interface ITouchListener
    {
        void Begin(Touch begin);
        void Move(Touch begin, Touch move);
        void End(Touch begin, Touch up);
        void Cancel();
    }
}
