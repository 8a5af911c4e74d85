/*
 * Contract with a boolean check and a separate call that applies a result.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.SlideAnimator.Predicates
{
    public interface ISlideAnimationPredicate
    {
        bool Evaluate();

        void SetResult();
    }
}
