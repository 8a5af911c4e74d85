/*
 * A text target whose shown string can be replaced.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.SlideAnimator.Contracts
{
    public interface ISliderTxt
    {
        void ChangeText(string value);
    }
}
