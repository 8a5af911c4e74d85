namespace BRITEVEX.Machines.Slots.Games.Common.SlideAnimator.Contracts
{
    /// <summary>
    /// What a SlideAnimator animates: the acceleration/deceleration texts, the loop texts,
    /// the resource whose states play, and the durations of the timer states.
    /// </summary>
    public interface ISliderContainer
    {
        int LoopStateDuration { get; }

        int AccelerationStateDuration { get; }

        ISliderTxt[] LoopSliderTxt { get; }

        ISliderResource SliderResource { get; }

        ISliderTxt[] SliderTxt { get; }
    }
}
