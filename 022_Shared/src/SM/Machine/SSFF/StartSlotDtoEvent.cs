using SYDENOR.Common.Screen;

namespace SM.Machine.SSFF
{
    /// <summary>
    /// What a starting slot tells its panels on StartStopSlot (TopPanelSetOrientation): the orientation the machine
    /// plays in, which the top panel takes on.
    /// </summary>
    public class StartSlotDtoEvent
    {
        public StartSlotDtoEvent(GameOrientation orientation)
        {
            Orientation = orientation;
        }

        public GameOrientation Orientation { get; }
    }
}
