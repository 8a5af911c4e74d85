namespace BRITEVEX.Machines.Slots.Games.Common.IconReels.RotatingIcons.RotationBehavior
{
    public enum RotatingItemStatus
    {
        None,
        Starting,
        Started,
        Rotation,
        Stopping,
        Stopped,
        Swap,
        Stop
    }
}
