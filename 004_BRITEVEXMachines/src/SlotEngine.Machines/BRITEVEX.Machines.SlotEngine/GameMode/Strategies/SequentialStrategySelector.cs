/*
 * Hands out strategies in list order and wraps back to the first after the last, so a list of A
 * and B gives A, B, A, B.
 */
using System.Collections.Generic;

namespace BRITEVEX.Machines.GameMode
{
    public class SequentialStrategySelector : AbstractListStrategySelector
    {
        private IEnumerator<Strategy> _enumerator;

        public SequentialStrategySelector(List<Strategy> strategies) : base(strategies)
        {
            _enumerator = Strategies.GetEnumerator();
        }

        public override Strategy GetNextStrategy()
        {
            // A finished enumerator is replaced by a new one. With an empty list, Current is then
            // null. Changing the list after construction makes MoveNext throw.
            if (!_enumerator.MoveNext())
            {
                _enumerator = Strategies.GetEnumerator();
                _enumerator.MoveNext();
            }

            return _enumerator.Current;
        }
    }
}
