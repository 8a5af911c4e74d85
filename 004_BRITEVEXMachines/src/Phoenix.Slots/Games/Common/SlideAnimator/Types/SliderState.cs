namespace BRITEVEX.Machines.Slots.Games.Common.SlideAnimator.Types
{
    /// <summary>
    /// The phases a SlideAnimator goes through: idle, acceleration, loop, then deceleration back to idle.
    /// </summary>
    public enum SliderState
    {
        Idle,
        Acceleration,
        Loop,
        Deacceleration
    }
}
