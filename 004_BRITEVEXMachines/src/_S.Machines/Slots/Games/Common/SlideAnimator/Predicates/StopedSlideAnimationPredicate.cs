/*
 * Stays false until SetResult is called, then returns true on every later Evaluate; nothing resets
 * it.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.SlideAnimator.Predicates
{
    public class StopedSlideAnimationPredicate : ISlideAnimationPredicate
    {
        #region methods

        public bool Evaluate()
        {
            return _isStopPossible;
        }

        public void SetResult()
        {
            _isStopPossible = true;
        }

        #endregion methods

        #region members

        private bool _isStopPossible;

        #endregion members
    }
}
