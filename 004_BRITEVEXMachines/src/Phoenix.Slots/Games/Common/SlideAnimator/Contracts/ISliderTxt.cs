namespace BRITEVEX.Machines.Slots.Games.Common.SlideAnimator.Contracts
{
    /// <summary>
    /// One text item of a slider: the animator writes its values into it.
    /// </summary>
    public interface ISliderTxt
    {
        void ChangeText(string value);
    }
}
