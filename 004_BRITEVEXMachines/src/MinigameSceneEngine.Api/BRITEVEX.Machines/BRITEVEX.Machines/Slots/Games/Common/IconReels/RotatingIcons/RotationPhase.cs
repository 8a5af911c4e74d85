/*
 * Count is 7, the number of phases before it, Idle through Stop.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.IconReels.RotatingIcons
{
    public enum RotationPhase
    {
        Idle,
        StartRequested,
        Starting,
        Rotating,
        StopRequested,
        Stopping,
        Stop,

        Count
    }
}
