/*
 * Supplies a slide animator with state durations, looping and normal text targets, and its
 * state-machine resource.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.SlideAnimator.Contracts
{
    public interface ISliderContainer
    {
        int LoopStateDuration { get; }

        int AccelerationStateDuration { get; }

        ISliderTxt[] LoopSliderTxt { get; }

        ISliderResource SliderResource { get; }

        ISliderTxt[] SliderTxt { get; }
    }
}
