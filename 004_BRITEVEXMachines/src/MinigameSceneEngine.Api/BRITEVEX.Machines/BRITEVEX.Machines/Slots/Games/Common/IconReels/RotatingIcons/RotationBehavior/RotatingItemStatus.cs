namespace BRITEVEX.Machines.Slots.Games.Common.IconReels.RotatingIcons.RotationBehavior
{
    public enum RotatingItemStatus
    {
        None,
        Starting,
        Started,
        Rotation,
        Rotating = Rotation, // LinearRotationBehavior names the rotating state so
        Stopping,
        Stopped,
        Swap,
        Stop
    }
}
