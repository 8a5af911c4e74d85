/*
 * Combines slide predicates: Evaluate is true only when every inner predicate is true, and
 * SetResult is forwarded to all of them.
 */
using System.Collections.Generic;
using System.Linq;

namespace BRITEVEX.Machines.Slots.Games.Common.SlideAnimator.Predicates
{
    public class CompositeSlideAnimatorPredicate : ISlideAnimationPredicate
    {
        #region constructors

        public CompositeSlideAnimatorPredicate(IReadOnlyList<ISlideAnimationPredicate> predicates)
        {
            _predicates = predicates;
        }

        #endregion constructors

        #region methods

        public bool Evaluate()
        {
            // All stops at the first false, so later predicates are not evaluated on that call,
            // which matters for predicates that count calls; an empty list yields true.
            return _predicates.All(p => p.Evaluate());
        }

        public void SetResult()
        {
            foreach (var predicate in _predicates)
            {
                predicate.SetResult();
            }
        }

        #endregion methods

        #region members

        private readonly IReadOnlyList<ISlideAnimationPredicate> _predicates;

        #endregion members
    }
}
