/*
 * Immutable event that carries only the game orientation, set at construction.
 */
using SYDENOR.Common.Screen;

namespace SM.Machine.SSFF
{
    public class StartSlotDtoEvent
    {
        public StartSlotDtoEvent(GameOrientation orientation)
        {
            Orientation = orientation;
        }

        public GameOrientation Orientation { get; }
    }
}
