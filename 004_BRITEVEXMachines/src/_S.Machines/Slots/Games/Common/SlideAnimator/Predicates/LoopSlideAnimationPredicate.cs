/*
 * Counts loop passes. Each Evaluate spends one of the minimum loops, and then, only after
 * SetResult, one extra predeceleration loop. It returns true once both counters are used up.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.SlideAnimator.Predicates
{
    public class LoopSlideAnimationPredicate : ISlideAnimationPredicate
    {
        #region constructors

        public LoopSlideAnimationPredicate(int loopCount, int predecelerateLoopCount)
        {
            _loopCount = loopCount;
            _predecelerateLoopCount = predecelerateLoopCount;
        }

        #endregion constructors

        #region methods

        public bool Evaluate()
        {
            if (_loopCount > 0)
            {
                _loopCount--;
            }
            else if (_isPredeceleratePossible && _predecelerateLoopCount > 0)
            {
                _predecelerateLoopCount--;
            }

            // With 6 minimum and 2 extra loops, the sixth call returns false, and after SetResult
            // the eighth call returns true.
            return _loopCount + _predecelerateLoopCount <= 0;
        }

        public void SetResult()
        {
            _isPredeceleratePossible = true;
        }

        #endregion methods

        #region members

        private int _loopCount;
        private int _predecelerateLoopCount;

        private bool _isPredeceleratePossible;

        #endregion members
    }
}
