/*
 * Gives the two spin directions of a wheel; Clockwise is 0 and so the default.
 */
namespace BRITEVEX.CommonViews.Rotation
{
    public enum WheelSpinDirection
    {
        Clockwise,
        CounterClockwise
    }
}
