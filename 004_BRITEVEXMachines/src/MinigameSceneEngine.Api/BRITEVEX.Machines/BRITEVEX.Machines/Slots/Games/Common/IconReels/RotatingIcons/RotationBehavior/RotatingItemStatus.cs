/*
 * Rotating is an alias of Rotation, both equal 3; None is zero and the default.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.IconReels.RotatingIcons.RotationBehavior
{
    public enum RotatingItemStatus
    {
        None,
        Starting,
        Started,
        Rotation,
        Rotating = Rotation,
        Stopping,
        Stopped,
        Swap,
        Stop
    }
}
