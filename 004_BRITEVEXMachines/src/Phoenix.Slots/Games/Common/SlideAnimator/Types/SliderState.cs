/*
 * Slider phases: idle, speeding up, looping, slowing down.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.SlideAnimator.Types
{
    public enum SliderState
    {
        Idle,
        Acceleration,
        Loop,
        Deacceleration
    }
}
